/*
 * Shows a small progress window for one cloud operation (sync or upload, sub-project download,
 * file download, project photo download, info sync or model-file upload) and starts the matching
 * logic object when the window loads. Each constructor stores only the inputs its operation needs
 * and then calls IniData. IniData registers the window in the shared Common.windowsData list,
 * stops if the cloud connection is gone, and sets the title and info labels. Window_Loaded reads
 * the stored syncType and fields to build the logic, handing it this window. The reset button
 * pauses and resumes the shared progress through CloudOperateClass and keeps its state in the
 * button's Tag.
 */
using VeldeVo.Common.CloudLink.CloudSync;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.CloudAccess;
using VeldeVo.CloudClient.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VeldeVo.Common.CloudLink.Controls
{
    public partial class CloudSyncWindow
    {
        public delegate void OnDownloadReultHandle(DownloadState result);

        /// <summary>
        /// Set only by the DownloadProjectInfo constructor; the DownloadProject case in
        /// Window_Loaded reads its properties, so that case needs this constructor or it throws on
        /// the null.
        /// </summary>
        private DownloadProjectInfo projectInfo = null;

        /// <summary>
        /// Set only by the CloudFileModel constructor and used only by the DownloadFile case.
        /// </summary>
        private CloudFileModel cloudFile = null;

        /// <summary>
        /// Local path handed to whichever download, info-sync or upload logic Window_Loaded starts;
        /// stays empty for the plain sync constructors.
        /// </summary>
        private string cloudFilePath = "";

        /// <summary>
        /// Chosen in IniData; it picks the labels there and the logic class in Window_Loaded.
        /// </summary>
        private SyncCommandType syncType;

        /// <summary>
        /// When true, the CloudSync case passes ParentWindow to CloudSyncLogic; otherwise it passes
        /// null.
        /// </summary>
        private bool IsAddEvent;

        /// <summary>
        /// Only the parent-window constructor sets this; btn_Close_Click reports the cancel to it
        /// only when it is set.
        /// </summary>
        private MainWindow ParentWindow;

        /// <summary>
        /// Its current handlers are passed by value when Window_Loaded builds the logic, so
        /// handlers must be attached before the window loads to be seen.
        /// </summary>
        public event OnDownloadReultHandle OnDownloadReult;

        private TimeSpan _timeSpan = new TimeSpan(0, 0, 0, 0, 0);

        /// <summary>
        /// Set by the two photo/upload constructors, either directly or from
        /// VOCloudProject.ParentId, with subProjectId taken from VOCloudProject.Id.
        /// </summary>
        private string projectId;

        private string subProjectId;
        private string projectPath;
        private string fileFullPath;

        /// <summary>
        /// Only the upload constructor sets this; Window_Loaded assigns it to
        /// UploadFileLogic.ResultHandle before Start.
        /// </summary>
        private VeldeVo.Common.CloudLink.Logic.UploadFileLogic.UploadFileResultHandle _uploadResultHandle;

        /// <summary>
        /// 同步
        /// </summary>
        public CloudSyncWindow(SyncCommandType syncType)
        {
            IsAddEvent = false;
            var bInit = IniData(syncType);
            if (!bInit)
                this.Close();
        }

        public CloudSyncWindow(SyncCommandType syncType, MainWindow parentWindow, bool isAddEvent)
        {
            // The parent is stored whatever isAddEvent is, so closing still notifies it even when
            // CloudSyncLogic gets null.
            IsAddEvent = isAddEvent;
            ParentWindow = parentWindow;
            var bInit = IniData(syncType);
            if (!bInit)
                this.Close();
        }

        /// <summary>
        /// 下载子项目
        /// </summary>
        public CloudSyncWindow(SyncCommandType syncType, DownloadProjectInfo downloadProjectInfo)
        {
            IsAddEvent = false;
            projectInfo = downloadProjectInfo;
            var bInit = IniData(syncType);
            if (!bInit)
                this.Close();
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public CloudSyncWindow(SyncCommandType syncType, CloudFileModel file, string filepath)
        {
            IsAddEvent = false;
            cloudFile = file;
            cloudFilePath = filepath;
            var bInit = IniData(syncType);
            if (!bInit)
                this.Close();
        }

        /// <summary>
        /// 加载图片下载
        /// </summary>
        public CloudSyncWindow(SyncCommandType syncType, string projectId, string subProjectId, string downloadFilePath, VeldeVo.Common.CloudLink.Logic.UploadFileLogic.UploadFileResultHandle uploadResultHandle=null)
        {
            IsAddEvent = false;
            this.projectId = projectId;
            this.subProjectId = subProjectId;
            this.cloudFilePath = downloadFilePath;
            this._uploadResultHandle = uploadResultHandle;
            var bInit = IniData(syncType);
            if (!bInit)
                Close();
        }
       
        /// <summary>
        /// 加载图片下载
        /// </summary>
        public CloudSyncWindow(SyncCommandType syncType, VOCloudProject projectInfo, string downloadFilePath)
        {
            IsAddEvent = false;
            this.projectId = projectInfo.ParentId;
            this.subProjectId = projectInfo.Id;
            this.cloudFilePath = downloadFilePath;
            var bInit = IniData(syncType);
            if (!bInit)
                this.Close();
        }

        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private bool IniData(SyncCommandType syncType)
        {
            #region 保证单实例
            // Drops the first registered entry whose title equals this window's Title, if one
            // exists, then registers this window under the sync title, so the list holds one entry
            // for it.
            if (VeldeVo.Common.CloudLink.Logic.Common.windowsData.Where(p => p.title == Title).Count()==0)
                VeldeVo.Common.CloudLink.Logic.Common.windowsData.Add(new windowsData { title = "同步", form = this });
            else
            {
                VeldeVo.Common.CloudLink.Logic.Common.windowsData.Remove(VeldeVo.Common.CloudLink.Logic.Common.windowsData.Where(p => p.title == Title).ToList()[0]);
                VeldeVo.Common.CloudLink.Logic.Common.windowsData.Add(new windowsData { title = "同步", form = this });
            }
             
            #endregion
            this.syncType = syncType;
            // With no cloud connection the window is never built: InitializeComponent below is
            // skipped, the main window is minimized while the message box is up and then restored,
            // and false makes the constructor close too.
            if (!VeldeVo.Common.CloudLink.Logic.CloudOperateClass.IsCloudConnect)
            {
                VeldeVo.Common.CloudLink.Logic.Common.MinimizeWindow();
                new PMMessageBox("当前账号已被其他客户端登录！请重新登录。").ShowDialog();
                VeldeVo.Common.CloudLink.Logic.Common.MaximizeWindow();
                this.Close();
                return false;
            }
            // Controls exist only after this call, so the labels below must be set after it.
            this.InitializeComponent();

            // CloudSync and UploadModelFile show upload text, DownloadFile shows download text,
            // and every other type falls to the loading title.
            switch (syncType)
            {
                case SyncCommandType.CloudSync:
                case SyncCommandType.UploadModelFile:
                    this.lblTitle.Content = "上传"; this.lblInfo.Content = "正在上传，请稍后...";
                    break;
                case SyncCommandType.DownloadFile:
                    this.lblTitle.Content = "下载";
                    this.lblInfo.Content = "正在下载文件，请稍后...";
                    break;
                default:
                    this.lblTitle.Content = "加载"; this.lblInfo.Content = "正在下载文件，请稍后...";
                    break;
            }
            return true;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user drag the window by pressing the left button anywhere on it.
            this.DragMove();
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            // Cancels the shared progress before closing; the parent is then sent CancleSync with
            // paths built from the project file's folder, e.g. C:\p\a.pbim gives
            // C:\p\SubProjectModelData.pbim and C:\p\SubProjectImage.jpg.
            CloudOperateClass.CurrentClass().ProgressbarCancle();
            this.Close();
 
            string protPath = System.IO.Path.GetDirectoryName(CloudOperateClass.ProjectFilePath);
            if (ParentWindow != null) ParentWindow.InvokeUploadPage(SyncCommond.CancleSync, new SyncData(protPath, protPath + "\\SubProjectModelData.pbim", protPath + "\\SubProjectImage.jpg", UploadProjectWindow.ExportReportList, new List<SyncFileOperateResultModel>()));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // A syncType not listed here starts no logic, so the window just shows its labels.
            switch (syncType)
            {
                case SyncCommandType.CloudSync:
                    if (IsAddEvent)
                        new CloudSyncLogic(this, this.ParentWindow).Start();
                    else
                        new CloudSyncLogic(this, null).Start();

                    break;
                case SyncCommandType.DownloadProject:
                    DownloadProjectLogic downloadProject = new DownloadProjectLogic(OnDownloadReult, this, projectInfo.subProjectName, projectInfo.projectId, projectInfo.subProjectId, projectInfo.downloadPath);

                    downloadProject.Start();
                    break;
                case SyncCommandType.DownloadFile:
                    DownloadFileLogic downloadFile = new DownloadFileLogic(OnDownloadReult, this, cloudFile, this.cloudFilePath);
                    downloadFile.Start();

                    break;
                case SyncCommandType.DownloadProjectPhoto:
                    DownloadFileLogic downloadFiles = new DownloadFileLogic(OnDownloadReult, this, this.projectId, this.subProjectId, this.cloudFilePath);
                    downloadFiles.Start();
                    break;
                case SyncCommandType.InfoSynchro:
                    InfoSynchroLogic infoSynchro = new InfoSynchroLogic(OnDownloadReult, this, this.projectId, this.subProjectId, this.cloudFilePath);
                    infoSynchro.Start();
                    break;
                case SyncCommandType.UploadModelFile:
                    VeldeVo.Common.CloudLink.Logic.UploadFileLogic uploadFile=new UploadFileLogic(this.projectId, this.subProjectId,
                           this.cloudFilePath, this);
                    uploadFile.ResultHandle = this._uploadResultHandle;
                    uploadFile.Start();
                    break;
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            Button btn = this.btnReset;
            // A missing or empty Tag counts as "stop", meaning progress is running; pressing
            // pauses it, shows the start icon and stores "start", while pressing again resumes and
            // stores "stop".
            if ("stop" == (this.GetResetButtonState()))
            {
                CloudOperateClass.CurrentClass().ProgressbarStop();
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnReset.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/start_nor.png")));
                }));

                btn.Tag = "start";
            }
            else
            {
                CloudOperateClass.CurrentClass().ProgressbarStart();
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnReset.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/stop_nor.png")));
                }));
                btn.Tag = "stop";
            }

        }

        private void btnReset_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover swaps in the _sel image for the current state and leaving restores the _nor
            // image, so the icon always matches the Tag.
            if ("stop" == (this.GetResetButtonState()))
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnReset.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/stop_sel.png")));
                }));
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnReset.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/start_sel.png")));
                }));
            }
        }

        private void btnReset_MouseLeave(object sender, MouseEventArgs e)
        {
            if ("stop" == (this.GetResetButtonState()))
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnReset.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/stop_nor.png")));
                }));
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnReset.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/start_nor.png")));
                }));
            }
        }

        private string GetResetButtonState()
        {
            Button btn = this.btnReset;
            // Any Tag other than null, empty or "stop" reads as "start".
            string btnType = btn.Tag == null ? "" : btn.Tag.ToString();
            if (string.IsNullOrEmpty(btnType) || btnType == "stop")
            {
                return "stop";
            }
            else
            {
                return "start";
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Removes the first registry entry matching this window's Title, if any, so a later
            // window can register again.
            if (VeldeVo.Common.CloudLink.Logic.Common.windowsData.Where(p => p.title == Title).Count() != 0)
                VeldeVo.Common.CloudLink.Logic.Common.windowsData.Remove(VeldeVo.Common.CloudLink.Logic.Common.windowsData.Where(p => p.title == Title).ToList()[0]);
        }
    }
}
