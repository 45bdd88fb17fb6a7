/*
 * Hosts the cloud-link main window, where a row of buttons switches between upload, download,
 * model reuse and info-sync. Download, model reuse and info-sync navigate frameMain to a page that
 * receives this window, while upload opens a separate owned window. Both constructors go through
 * Ini, which stores the paths and ignore list that MainButton_Click later hands to those pages and
 * windows. Pages report back through the Invoke methods, which raise the matching event and tell
 * the caller whether any handler was subscribed. SetButtonState marks the clicked navigation
 * button as the current one.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VeldeVo.Common.CloudLink.CloudSync;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Common.CloudLink.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace VeldeVo.Common.CloudLink
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private string m_ProjectSavePath;
        private string m_pBimFileSavePath;
        private string m_uploadProjectPath;
        /// <summary>
        /// Files handed to UploadProjectWindow to be left out of the upload.
        /// </summary>
        private List<string> m_IgnoreUploadFiles;
        public static bool IsFinishCommand = false;
        /// <summary>
        /// Project path handed to InfoSynchroPage.
        /// </summary>
        private string _ProjectFullPath;

        public Button BtnUpload { get { return btnUpload; } }
        public Button BtnDownload { get { return btnDownload; } }
        public Button BtnModelReUse { get { return btnModelReUse; } }
        public delegate void OnUploadPageHandle(CloudSync.SyncCommond cmd, SyncData data);
        public event OnUploadPageHandle OnUploadCommand;
        public event Action OnLogout;
        public delegate void OnDownloadPageHandle(OpenCloudProjectEventArgs data);
        public event OnDownloadPageHandle OnDownloadCommand;
        public delegate void OnModelReUsePageHandle(string path, MainWindow mainWindow);
        public event OnModelReUsePageHandle OnModelReUseCommand;
        /// <summary>
        /// Wraps a raw window handle in the Windows Forms IWin32Window interface, so a Windows
        /// Forms dialog can be shown with the host process window as its owner.
        /// </summary>
        class WinHandle : System.Windows.Forms.IWin32Window
        {
            private IntPtr handle;
            public WinHandle(IntPtr winHandle)
            {
                this.Handle = winHandle;
            }
            public IntPtr Handle
            {
                get
                {
                    return handle;
                }

                private set
                {
                    handle = value;
                }
            }
        }
        /// <summary>
        /// Native handle of the hosting application's window, used as the owner of the login dialog
        /// after logout.
        /// </summary>
        public IntPtr MainProcessHandle;
        [Description("ProjectSavePath表示默认的下载工程保存路径，pBimFileSavePath表示模型复用的pbim文件默认保存目录，uploadProjectPath表示上传工程的工程目录（包括文件名），IgnoreUploadFiles表示上传工程的忽略上传的文件列表，projectFullPath当前工程所在路径")]
        public MainWindow(string ProjectSavePath, string pBimFileSavePath, string uploadProjectPath, List<string> IgnoreUploadFiles, IntPtr mainProcessHandle,string projectFullPath)
        {
            Ini(ProjectSavePath, pBimFileSavePath, uploadProjectPath, IgnoreUploadFiles, mainProcessHandle, projectFullPath);
        }

        /// <summary>
        /// Works like the other constructor, but can center the window on screen. It also hides the
        /// info-sync button when CloudOperateClass.SoftId is 294.
        /// </summary>
        public MainWindow(string ProjectSavePath, string pBimFileSavePath, string uploadProjectPath, List<string> IgnoreUploadFiles, IntPtr mainProcessHandle,bool isShowWindowToCenterScreen,string projectFullPath)
        {
            Ini(ProjectSavePath, pBimFileSavePath, uploadProjectPath, IgnoreUploadFiles, mainProcessHandle, projectFullPath);
            if (isShowWindowToCenterScreen) this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            if (CloudOperateClass.SoftId == 294)
            {
                btnInfoSynchro.Visibility = Visibility.Collapsed;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WindowHeader_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        public void MainButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == btnLogout)
            {
                // A subscribed OnLogout handler takes over logout completely, and the built-in
                // flow below runs only when no handler is attached.
                if (this.OnLogout != null)
                    OnLogout();
                else
                {
                    CloudOperateClass.CurrentClass().LogOut(); //退出
                    // The window is hidden rather than closed, so it can be shown again if the
                    // user signs back in through the modal login dialog.
                    this.Visibility = System.Windows.Visibility.Collapsed;
                    Views.LoginForm loginForm = new Views.LoginForm(CloudOperateClass.SoftId, CloudOperateClass.ModuleId, CloudOperateClass.AreaId, CloudOperateClass.CloudFileSavePath, CloudOperateClass.p_LockFilePath, true, MainProcessHandle, "示 例 云", false);
                    loginForm.ShowDialog(new WinHandle(this.MainProcessHandle));
                    // After the dialog returns, the window reappears only if UserTicket reports a
                    // login; otherwise it closes.
                    if (UserTicket.Current.IsLogined)
                        this.Visibility = System.Windows.Visibility.Visible;
                    else
                        this.Close();
                }
            }
            else if (sender == btnUpload)
            {
                try
                {
                    SetButtonState(sender as Button);
                    UploadProjectWindow win = new UploadProjectWindow(m_uploadProjectPath, m_IgnoreUploadFiles, this);
                    // Makes this window the owner of the upload window.
                    // EnableModelessKeyboardInterop lets the modeless WPF window receive keyboard
                    // input while Windows Forms interop is in use.
                    new System.Windows.Interop.WindowInteropHelper(win).Owner = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                    System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(win);

                    // The upload window is shown only when IniUI reports success; otherwise
                    // nothing is displayed.
                    if (win.IniUI())
                        win.Show();
                    // Once this handler is attached, a FinishSync command sent through
                    // InvokeUploadPage closes the main window, and any other command is ignored by
                    // this handler.
                    OnUploadCommand += (a, s) => { if (a == CloudSync.SyncCommond.FinishSync) Close(); };////上传
                }
                catch (Exception ex)
                {
                    // Errors while creating or showing the upload window are shown to the user and
                    // logged with the full exception text.
                    MessageBox.Show(ex.Message);
                    VeldeVo.Log.PmLog.Instance.Error(typeof(MainWindow), "云上传异常：" + ex.ToString());
                }
            }
            else if (sender == btnDownload)
            {
                SetButtonState(sender as Button);
                // Download, model reuse and info-sync replace the content of frameMain, and each
                // page is created with one of the stored paths and this window.
                frameMain.NavigationService.Navigate(new DownloadPage(m_ProjectSavePath,this));
            }
            else if (sender == btnModelReUse)
            {
                SetButtonState(sender as Button);
                frameMain.NavigationService.Navigate(new ModelReUsePage(m_pBimFileSavePath, this));
            }
            else if (sender == btnInfoSynchro)
            {
                SetButtonState(sender as Button);
                frameMain.NavigationService.Navigate(new InfoSynchroPage(_ProjectFullPath, this));
            }
            else if (sender == btnHistory)
            {
            }
            else if (sender == btnSet)
            {
            }
        }

        /// <summary>
        /// Stores the constructor arguments in fields that MainButton_Click reads later, then loads
        /// the XAML-defined controls.
        /// </summary>
        private void Ini(string ProjectSavePath, string pBimFileSavePath, string uploadProjectPath, List<string> IgnoreUploadFiles, IntPtr mainProcessHandle, string projectFullPath)
        {
            this.m_IgnoreUploadFiles = IgnoreUploadFiles;
            this.m_uploadProjectPath = uploadProjectPath;
            m_ProjectSavePath = ProjectSavePath; //下载版本保存目录
            m_pBimFileSavePath = pBimFileSavePath;                //复用模型保存目录
            this.MainProcessHandle = mainProcessHandle;//主线程
            _ProjectFullPath = projectFullPath;
            InitializeComponent();
        }

        /// <summary>
        /// Resets all six navigation buttons to enabled with no background, then disables the given
        /// button and paints it white. The current section therefore stands out and cannot be
        /// clicked again. For example, clicking Download leaves only btnDownload disabled and
        /// white.
        /// </summary>
        private void SetButtonState(Button btn)
        {
            try
            {
                btnUpload.Background = null;
                btnUpload.IsEnabled = true;
                btnDownload.Background = null;
                btnDownload.IsEnabled = true;
                btnModelReUse.Background = null;
                btnModelReUse.IsEnabled = true;
                btnInfoSynchro.Background = null;
                btnInfoSynchro.IsEnabled = true;
                btnHistory.Background = null;
                btnHistory.IsEnabled = true;
                btnSet.Background = null;
                btnSet.IsEnabled = true;


                btn.IsEnabled = false;
                btn.Background = new SolidColorBrush(Colors.White);
            }
            catch { }
        }

        /// <summary>
        /// Raises OnUploadCommand and returns true, or returns false when no handler is attached,
        /// so the caller knows the command had no receiver. InvokeDownloadPage follows the same
        /// pattern.
        /// </summary>
        public bool InvokeUploadPage(CloudSync.SyncCommond cmd, SyncData data)
        {
            if (this.OnUploadCommand != null)
            {
                OnUploadCommand(cmd, data);
                return true;
            }
            else return false;
        }

        public bool InvokeDownloadPage(OpenCloudProjectEventArgs data)
        {
            if (this.OnDownloadCommand != null)
            {
                OnDownloadCommand(data);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Passes this window along with the path, so handlers get the window that raised the
        /// command.
        /// </summary>
        public bool InvokeModelReUsePage(string path)
        {
            if (this.OnModelReUseCommand != null)
            {
                OnModelReUseCommand(path, this);
                return true;
            }
            else return false;
        }
    }
}
