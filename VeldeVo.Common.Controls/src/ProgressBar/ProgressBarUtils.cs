using System.Drawing;
using System.Windows.Forms;

namespace VeldeVo.Common.Controls.ProgressBar
{
    /// <summary>
    /// 长时间操作时的进度提示：一个不带按钮的小窗口显示当前在做什么，CloseProgressInfo 关闭它
    /// </summary>
    public class ProgressBarUtils
    {
        private static readonly ProgressBarUtils instance = new ProgressBarUtils();
        private Form form;
        private Label label;

        public static ProgressBarUtils Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 当前的提示，没有显示时为 null
        /// </summary>
        public string Message
        {
            get { return form == null ? null : label.Text; }
        }

        /// <summary>
        /// 显示（或更新）提示；bTopMost 为真时提示窗口在最上层
        /// </summary>
        public void SetProgressPos(string sMessage, bool bTopMost = true)
        {
            if (form == null || form.IsDisposed)
            {
                label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                form = new Form
                {
                    FormBorderStyle = FormBorderStyle.FixedToolWindow,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    ControlBox = false,
                    ClientSize = new Size(320, 80),
                    Text = "请稍候"
                };
                form.Controls.Add(new System.Windows.Forms.ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee });
                form.Controls.Add(label);
            }
            form.TopMost = bTopMost;
            label.Text = sMessage;
            if (!form.Visible)
            {
                form.Show();
            }
            form.Refresh();
        }

        public void CloseProgressInfo()
        {
            if (form != null)
            {
                form.Close();
                form.Dispose();
                form = null;
            }
        }
    }
}
