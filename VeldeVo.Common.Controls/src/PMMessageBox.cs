using System.Windows.Forms;

namespace VeldeVo.Common.Controls
{
    /// <summary>
    /// 提示与询问框（所有者为宿主主窗口时总在其上）
    /// </summary>
    public static class PMMessageBox
    {
        public static DialogResult ShowInfomation(string message)
        {
            return MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowInfomation(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 确定 / 取消
        /// </summary>
        public static DialogResult ShowQuestion(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, message, "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
