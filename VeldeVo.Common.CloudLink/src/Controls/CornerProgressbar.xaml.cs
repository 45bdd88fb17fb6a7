/*
 * A small WPF window that shows sync progress near the bottom-right corner of a parent window and
 * lets the user pause, resume or cancel it. Start runs Synchronous on a background task.
 * Synchronous subscribes UpdateProgressBar and ProjectSyncResultEvent to the CloudOperateClass
 * events and then calls ProjectSynchronous. Both callbacks move onto the window's dispatcher
 * before touching controls. ProjectSyncResultEvent detaches both handlers, shows any error dialog
 * and then raises OnSyncFinished. The most recently built window is kept in a static Instance
 * until Dispose clears it.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
namespace VeldeVo.Common.CloudLink.Controls
{
    /// <summary>
    /// CornerProgressbar.xaml 的交互逻辑
    /// </summary>
    public partial class CornerProgressbar : Window, IDisposable
    {
        /// <summary>
        /// Parent window handle passed to the constructor, reused as the owner of error message
        /// boxes.
        /// </summary>
        IntPtr handle;
        /// <summary>
        /// Backing field for Instance; each constructor overwrites it and Dispose sets it to null.
        /// </summary>
        static CornerProgressbar instance;
        /// <summary>
        /// Raised after each sync result with true only when the result code was 0. It fires on the
        /// thread that delivered the result, not necessarily the UI thread.
        /// </summary>
        public event Action<bool> OnSyncFinished;
        [DllImport("user32.dll", EntryPoint = "FindWindowExA")]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        public CornerProgressbar(IntPtr parentWinHandle, string info = "初始化...")
        {
            handle = parentWinHandle;
            this.InitializeComponent();
            try
            {
                // Setting the Win32 owner ties this window to the parent; any failure here is
                // swallowed so construction still finishes.
                WindowInteropHelper interopHelper = new WindowInteropHelper(this);
                interopHelper.Owner = parentWinHandle;
            }
            catch { }
            this.txtInfo.Text = info;            
            IniWinLocation(parentWinHandle);
            // Registering as Instance last means a constructor that throws earlier leaves the
            // previous Instance in place.
            instance = this;
        }
        public static CornerProgressbar Instance
        {
            get
            {
                return instance;
            }

            set
            {
                instance = value;
            }
        }

        public virtual void IniWinLocation(IntPtr handle)
        {
            // An MDI client child is looked for first so the position is taken from the inner
            // client area; without one the parent window itself is used.
            IntPtr mdi = FindWindowEx(handle, IntPtr.Zero, "MDIClient", null);
            if (mdi == IntPtr.Zero)
                mdi = handle;
            LocationRect lr = new LocationRect();
            // The else branch runs only when the parent handle itself is zero; then the window is
            // placed from the primary screen size and can be dragged by its root.
            if (mdi != IntPtr.Zero)
            {
                GetWindowRect(mdi, ref lr);
                // Example: a client rectangle with Right 1000 and Bottom 800 gives Left 805 and
                // Top 710.
                this.Left = lr.Right - 175 - 20;
                this.Top = lr.Bottom - 70 - 20;
            }
            else
            {
                this.LayoutRoot.MouseDown += delegate { this.DragMove(); };
                this.Left = SystemParameters.PrimaryScreenWidth - 175;
                this.Top = SystemParameters.PrimaryScreenHeight - 70 - 40;
            }
        }
        [DllImport("user32.dll")]
        static extern bool GetWindowRect(IntPtr hWnd, ref LocationRect lpRect);
        /// <summary>
        /// Field order Left, Top, Right, Bottom matches the Win32 RECT layout that GetWindowRect
        /// fills in.
        /// </summary>
        struct LocationRect {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public string Info
        {
            get { return txtInfo.Text; }
            set
            {
                // Invoke is used instead of direct assignment because Synchronous sets Info from a
                // background task.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.txtInfo.Text = value;
                }));
            }
        }

        public SolidColorBrush FontColor
        {
            get { return this.txtInfo.Foreground as SolidColorBrush; }
            set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.txtInfo.Foreground = value;
                    this.txtTimer.Foreground = value;
                    this.txtSpeed.Foreground = value;
                }));
            }
        }
        private void This_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Toggles on the button's current text: the pause label stops the transfer and
                // switches to the other label, and any other text starts it again.
                if (sender == this.txtStartStop)
                {
                    if (this.txtStartStop.Text == "暂停")
                    {
                        CloudOperateClass.CurrentClass().ProgressbarStop();
                        this.txtStartStop.Text = "继续";
                    }
                    else
                    {
                        CloudOperateClass.CurrentClass().ProgressbarStart();
                        this.txtStartStop.Text = "暂停";
                    }
                }
                else if (sender == this.txtCancle)
                {
                    // Cancel asks the operation to stop, then closes the window and clears
                    // Instance through Dispose; every exception in this handler is swallowed.
                    CloudOperateClass.CurrentClass().ProgressbarCancle();
                    this.Close();
                    this.Dispose();
                }
            }
            catch { }
        }
        private void MoveWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch { }
        }
        public void Start()
        {
            // Runs the sync off the UI thread so the window stays responsive, and returns at once.
            new Task(Synchronous).Start();
        }
        private void Synchronous()
        {
            this.Info = "同步中...";
            // Handlers are added on each call and removed again in ProjectSyncResultEvent.
            CloudOperateClass.CurrentClass().SynchronousHandle += UpdateProgressBar;
            try
            {
                CloudOperateClass.CurrentClass().CloudResultHandle += ProjectSyncResultEvent;
                CloudOperateClass.CurrentClass().ProjectSynchronous(true);                
            }
            catch (Exception ex)
            {
                // Errors thrown directly by ProjectSynchronous are logged and shown in a dialog
                // owned by the parent handle; OnSyncFinished is not raised on this path.
                VeldeVo.Log.PmLog.Instance.Error(typeof(CornerProgressbar), "上传发生错误！" + ex.Message);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PMMessageBox pmb = new PMMessageBox("上传发生错误，请稍后重试！" + ex.Message, handle);
                    pmb.ShowDialog();
                }));
            }
        }
        private void UpdateProgressBar(long current, long total, string ExpectedFinishTime, string SpeedToShow)
        {
            // Render priority lets progress redraw promptly. A total of zero skips the update
            // entirely, which also avoids dividing by zero.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new ThreadStart(() =>
            {
                if (total != 0)
                {
                    // Example: current 512 and total 1024 give 50, shown as "50 %"; a current
                    // value above total is capped at 100.
                    double p = ((current * 1.0) / total) * 100;
                    p = p > 100.0 ? 100.0 : p;
                    txtPercentage.Text = p.ToString("F00") + " %";
                    txtTimer.Text = string.IsNullOrEmpty(ExpectedFinishTime) ? "00:00:00": ExpectedFinishTime;
                    txtSpeed.Text = string.IsNullOrEmpty(SpeedToShow) ? "0 kb/s" : SpeedToShow;
                    // Both counts are divided by 1024 twice and shown with two decimals, so
                    // 5242880 shows as 5.00.
                    txtTotal.Text = ((total * 1.0) / 1024 / 1024).ToString("F02");
                    txtCurrent.Text = ((current * 1.0) / 1024 / 1024).ToString("F02");
                }
            }));
        }

        private void ProjectSyncResultEvent(int result, List<SyncFileOperateResultModel> SyncFailedList)
        {
            // ret is captured by the dispatcher lambda. Because Invoke waits for the lambda to
            // finish, ret holds its final value before OnSyncFinished is raised.
            bool ret = true;
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // Marks the operation finished and detaches both handlers so a later Start
                        // does not receive duplicate callbacks.
                        VeldeVo.Common.CloudLink.Logic.CloudOperateClass.IsFinished = true;
                        CloudOperateClass.CurrentClass().SynchronousHandle -= UpdateProgressBar;
                        CloudOperateClass.CurrentClass().CloudResultHandle -= ProjectSyncResultEvent;
                        if (result != 0)
                        {
                            ret = false;
                            // This code gets a fixed message; every other nonzero code is looked
                            // up for a description.
                            if (result == -10000000)
                            {
                                try
                                {
                                    PMMessageBox pmb = new PMMessageBox("上传被取消！", handle);
                                    pmb.ShowDialog();
                                }
                                catch { }
                            }
                            else
                            {
                                string ResultDiscri = VeldeVo.CloudCommon.CloudCommonFun.OperateResultDescription(result);
                                // A per-file failure list takes precedence and is shown in its own
                                // form instead of a message box.
                                if (SyncFailedList != null)
                                {
                                    VeldeVo.Common.CloudLink.CloudSync.SyncFailedFilesForm failedFilesForm = new VeldeVo.Common.CloudLink.CloudSync.SyncFailedFilesForm(SyncFailedList);
                                    failedFilesForm.ShowDialog();
                                }
                                else
                                {
                                    // The size-limit case shows the description alone, with no
                                    // owner handle.
                                    if (result == (int)VeldeVo.CloudCommon.CloudCommonFun.OperateResult.文件大小超限制)
                                    {
                                        PMMessageBox pmb = new PMMessageBox(ResultDiscri);
                                        pmb.ShowDialog();
                                    }
                                    else
                                    {
                                        PMMessageBox pmb = new PMMessageBox("上传错误！错误码：" + result.ToString() + "（" + ResultDiscri + "）", handle);
                                        pmb.ShowDialog();
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }));
            }
            catch (Exception ex)
            {
                // Only failures of Invoke itself reach here; errors inside the lambda are
                // swallowed by its own catch.
                PmLog.Instance.Error(typeof(CornerProgressbar), 
                    "Faild in VeldeVo.Common.CloudLink.CloudAsync.CloudAsyncWindow.ProjectSyncResultEvent Method" + ex.Message);
            }
            if (OnSyncFinished != null)
                OnSyncFinished(ret);
        }
        public void Dispose()
        {
            // Clearing the static reference makes Instance return null until another window is
            // constructed.
            instance = null;
            GC.Collect();
        }
    }
}
