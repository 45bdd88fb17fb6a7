/*
 * Modal message window with an optional countdown that closes it when it runs out. Both
 * constructors set the text and call IniTime; the second also makes a native window handle its
 * owner. When tickTime is given, the time left is shown as HH:MM:SS and a DispatcherTimer counts
 * down once per second, closing the window at zero or below; otherwise the countdown label is
 * hidden. IniQuestion swaps the OK button for Yes and No, and Button_Click closes on OK or sets
 * DialogResult on Yes and No. The window can be dragged with the left mouse button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VeldeVo.Common.CloudLink.Logic;
using System.Windows.Interop;
using VeldeVo.Common.CloudLink.Data;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;


namespace VeldeVo.Common.CloudLink.Controls
{
    /// <summary>
    /// PMMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class PMMessageBox : Window
    {
        DispatcherTimer timer;
        /// <summary>
        /// Stays at zero unless IniTime receives a countdown.
        /// </summary>
        TimeSpan _timeSpan = new TimeSpan(0, 0, 0, 0, 0);
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="msg">显示的信息内容</param>
        public PMMessageBox(string msg,int? tickTime=null)
        {
            InitializeComponent();
            this.msg.Text = msg;
            IniTime(tickTime);
        }
        private void IniTime(int? tickTime)
        {
            if (tickTime!=null)
            {
                txtTime.Visibility = System.Windows.Visibility.Visible;
                // tickTime counts seconds; for example, 90 is shown as 00:01:30.
                _timeSpan = new TimeSpan(0, 0, 0, (int)tickTime);
                txtTime.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", _timeSpan.Hours, _timeSpan.Minutes, _timeSpan.Seconds);
                if (timer == null)
                    timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 1);
                // Removing the handler before adding it keeps a single subscription if IniTime
                // runs again on an existing timer.
                timer.Tick -= new EventHandler(timer_Tick);
                timer.Tick += new EventHandler(timer_Tick);
                timer.IsEnabled = true;
                timer.Start();
            }
            else
            {
                txtTime.Visibility = System.Windows.Visibility.Collapsed; ;
            }
        }
        void timer_Tick(object sender, EventArgs e)
        {
            // Example: with 3 seconds the label reads 00:00:02, then 00:00:01, then 00:00:00, and
            // the window closes on the third tick; a start of 0 closes it on the first tick.
            _timeSpan -= new TimeSpan(0, 0, 0, 1);
            txtTime.Dispatcher.Invoke(new Action(() => {
                txtTime.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", _timeSpan.Hours, _timeSpan.Minutes, _timeSpan.Seconds);
            }));
            if (_timeSpan.TotalSeconds <= 0)
            {
                timer.Tick -= new EventHandler(timer_Tick);
                timer.Stop();
                timer = null;
                GC.Collect();
                this.Close();
            }
        }
        /// <summary>
        /// 构造函数 msgbox和底层窗体的句柄，使msgbox永远显示在最顶层
        /// </summary>
        /// <param name="msg">显示的信息内容</param>
        /// <param name="baseWindowHandle">底层窗体的句柄</param>
        public PMMessageBox(string msg, IntPtr baseWindowHandle, int? tickTime = null)
        {
            InitializeComponent();
            WindowInteropHelper interopHelper = new WindowInteropHelper(this);
            // Sets the Win32 owner, which keeps this window above the window behind that handle.
            interopHelper.Owner = baseWindowHandle;
            this.msg.Text = msg;
            IniTime(tickTime);
        }

        /// <summary>
        /// 初始化一个问答类型窗体
        /// </summary>
        public void IniQuestion()
        {
            btnOK.Visibility = System.Windows.Visibility.Collapsed;
            btnYes.Visibility = System.Windows.Visibility.Visible;
            btnNo.Visibility = System.Windows.Visibility.Visible;
        }

        // 事件处理程序
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }// 事件处理程序
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // 事件处理程序
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and hands that value back
            // to the caller.
            if (sender == this.btnOK)
                this.Close();
            if (sender == this.btnYes)
                this.DialogResult = true;
            if (sender == this.btnNo)
                this.DialogResult = false;
        }
    }
}
