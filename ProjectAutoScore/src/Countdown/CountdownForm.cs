/*
 * Shows a small topmost countdown window and ends the whole process when the end time passed to
 * the constructor is reached. After Load starts the one-second timer, each tick redraws the label.
 * Each tick also ends the process if IsRuning in C:\Temp\simProjectInfo.ini reads "0".
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ProjectAutoScore;

namespace ProjectAutoScore.Countdown
{
    internal partial class CountdownForm : Form
    {
        Point _formPosition;
        public DateTime dtEnd = new DateTime(1, 1, 1);  //结束时间
        public CountdownForm(string strTime)
        {
            dtEnd = Convert.ToDateTime(strTime);
            this.StartPosition = FormStartPosition.CenterScreen;
            InitializeComponent();
            _formPosition = new Point();
        }

        private void CountdownForm_Load(object sender, EventArgs e)
        {
            // Overrides the CenterScreen start position: the window sits 22 pixels from the top,
            // flush with the primary screen's right edge.
            this.Top = 22;
            this.Height = 100;
            this.Left = Screen.PrimaryScreen.Bounds.Width - this.Width;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            timer1.Interval = 1000;
            timer1.Enabled = true; //启动计时器
        }
 
        private void timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan span = dtEnd - System.DateTime.Now;

            // Whole days fold into the hour field, so 1 day 2 h 5 min 3 s shows as "26:05:03".
            string sHour = (span.Days * 24 + span.Hours).ToString("");
            if (sHour.Length < 2)
            {
                sHour = "0" + sHour;
            }

            string sMinute = span.Minutes.ToString("");
            if (sMinute.Length < 2)
            {
                sMinute = "0" + sMinute;
            }

            string sSecond = span.Seconds.ToString("");
            if (sSecond.Length < 2)
            {
                sSecond = "0" + sSecond;
            }
            label1.Text = sHour + ":" + sMinute + ":" + sSecond;

            // Fires only when a tick lands within half a second of the end time. IsRunSoft is set
            // to 0 in the ini file before the timer stops and the process is killed.
            if (Math.Abs(0 - span.TotalSeconds) <= 0.500)
            {
                ProjectAutoScore.AutoScore.ScoreCommonFun.WritePrivateProfileString("AppInfo", "IsRunSoft", "0", "C:\\Temp\\simProjectInfo.ini");
				timer1.Enabled = false; //关闭计时器
                this.Hide();
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

            //检测软件是否允许打开有效性
            string sValue="";
            ModelExportUI.GetIniFileValue ("C:\\Temp\\simProjectInfo.ini", "AppInfo", "IsRuning",out  sValue);
            if ("0"  == sValue)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                return;
            }

        }

        /// <summary>
        /// Stores the cursor offset inside the form. MouseMove subtracts it from the screen cursor,
        /// so the grabbed point stays under the pointer while the left button is held.
        /// </summary>
        private void Form_HoverTree_MouseDown(object sender, MouseEventArgs e)
        {
            _formPosition.X = e.X;
            _formPosition.Y = e.Y;
        }

        private void Form_HoverTree_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point newPos = MousePosition;
                newPos.Offset(-_formPosition.X, -_formPosition.Y);
                this.Location = newPos;
            }
        }    
    }
}
