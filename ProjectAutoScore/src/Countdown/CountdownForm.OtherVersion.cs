/*
 * Shows a small always-on-top window that counts down to a deadline parsed from a string and
 * refreshes once a second. When the remaining time reaches zero, it writes IsRunSoft=0 to an ini
 * file, hides itself and ends the current process. Each tick also reads IsRuning from the same ini
 * file and ends the process when the value is "0". The mouse handlers let the window be dragged
 * with the left button.
 */
using ProjectAutoScore.AutoScore;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProjectAutoScore.Countdown
{
    internal class CountdownForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;
        public DateTime dtEnd = new DateTime(1, 1, 1);//当前倒数到的时间
        Point _formPosition;
        public CountdownForm(string strTime)
        {
            // Convert.ToDateTime parses with the current culture and throws when the string cannot
            // be read.
            dtEnd = Convert.ToDateTime(strTime);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            InitializeComponent();
            _formPosition = new Point();
        }
        private void CountdownForm_Load(object sender, EventArgs e)
        {

            //设置窗体起始高度
            this.Top = 22;

            //设置窗体高度
            this.Height = 100;

            //设置窗体起始坐标
            this.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width;


            this.ShowInTaskbar = false;
            this.TopMost = true;

            timer1.Interval = 1000;
            timer1.Enabled = true;

        }



        private void timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan ts = dtEnd - DateTime.Now;
            // Whole days are folded into hours. For example, 1 day 3 hours gives "27", and more
            // than 99 hours gives three digits.
            string strTemp1 = ((int)ts.Days * 24 + (int)ts.Hours).ToString("");
            if (strTemp1.Length < 2)
            {
                strTemp1 = "0" + strTemp1;
            }
            string strTemp2 = ts.Minutes.ToString("");
            if (strTemp2.Length < 2)
            {
                strTemp2 = "0" + strTemp2;
            }
            string strTemp3 = ts.Seconds.ToString("");
            if (strTemp3.Length < 2)
            {
                strTemp3 = "0" + strTemp3;
            }
            label1.Text = strTemp1 + ":" + strTemp2 + ":" + strTemp3;
            // Fires when the remaining time is within half a second of zero on either side.
            if (Math.Abs(0 - ts.TotalSeconds) <= 0.5)
            {
                ScoreCommonFun.WritePrivateProfileString("AppInfo", "IsRunSoft", "0", "C:\\Temp\\simProjectInfo.ini");
                timer1.Enabled = false;
                this.Hide();
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            string sStudentCheck = "";
            // Runs on every tick, so clearing the flag ends the process within about a second.
            ModelExportUI.GetIniFileValue("C:\\Temp\\simProjectInfo.ini", "AppInfo", "IsRuning", out sStudentCheck);
            if ( "0" == sStudentCheck )
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        private void Form_HoverTree_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores where inside the window the press happened so the move handler can keep that
            // grab point under the cursor.
            _formPosition.X = e.X;
            _formPosition.Y = e.Y;
        }

        private void Form_HoverTree_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point point = Control.MousePosition;
                // Subtracting the grab offset turns the screen cursor position into the window's
                // top-left corner.
                point.Offset(-_formPosition.X, -_formPosition.Y);
                this.Location = point;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 18F);
            this.label1.Location = new System.Drawing.Point(44, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "05:00:00";
            // 
            // CountdownForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(192, 52);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CountdownForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "考试剩余时间";
            this.Load += new System.EventHandler(this.CountdownForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
