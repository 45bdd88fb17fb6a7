using System.Windows.Forms;

namespace VeldeVo.MepProject
{
    public static class PMMessageBox
    {
        public static DialogResult ShowInfomation(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
