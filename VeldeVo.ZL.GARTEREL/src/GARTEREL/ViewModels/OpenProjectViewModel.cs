/*
 * Backs the open-project window. It scans the local project folder for package files and splits
 * them into uploaded and local-only lists, by matching each pack GUID against the signed-in user's
 * cloud project list. Sizes are then filled in on a background task. Loaded must run first,
 * because it captures the window that each open or upload path closes and it fills both lists.
 * Opening a project, picking another file or finishing an upload hands the chosen file to the rest
 * of the application through a Messenger message and then closes the window; Unloaded cancels
 * pending size work through the shared token source.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.CodeView;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.Model;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.Math;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Models;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;
using DevExpress.Mvvm.POCO;
using VeldeVo.ZL.Bussiness;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    [POCOViewModel]
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once ClassNeverInstantiated.Global
    public class OpenProjectViewModel : PMBaseViewModel
    {
        /// <summary>
        /// Builds the side menu from network availability. With a network, the recent (cloud) entry
        /// is added first and selected, and IsCloud starts true. Without one, only the local-file
        /// entry exists, selected, and IsCloud starts false.
        /// </summary>
        protected OpenProjectViewModel()
        {
            MenuList = new List<CommonItem>();

            if (ModuleService.Current.CloudService.HasNet)
            {
                MenuList.Add(new CommonItem(Resources.Resource.PM_RecentProject, Constant.Navigation.PMOpenProject_Recent, true));
                MenuList.Add(new CommonItem(Resources.Resource.PM_OpenProjectFile, Constant.Navigation.PMOpenProject_Local, false));
                IsCloud = true;
            }
            else
            {
                MenuList.Add(new CommonItem(Resources.Resource.PM_OpenProjectFile, Constant.Navigation.PMOpenProject_Local, true));
                IsCloud = false;
            }

            CloudProjectList = new System.Collections.ObjectModel.ObservableCollection<ProjectModel>();
            LocalProjectList = new System.Collections.ObjectModel.ObservableCollection<ProjectModel>();
            // The token source is created once per view model and never replaced, so after
            // Unloaded cancels it, any later StartCalc call does no work.
            _taskTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Instances are built through DevExpress ViewModelSource from the protected constructor
        /// rather than by calling it directly.
        /// </summary>
        public static OpenProjectViewModel Create()
        {
            return ViewModelSource.Create(() => new OpenProjectViewModel());
        }

        #region 属性 MenuList

        private List<CommonItem> _menuList;
        /// <summary>
        ///     侧边栏菜单
        /// </summary>
        public List<CommonItem> MenuList
        {
            get { return _menuList; } set { _menuList = value; }
        }

        #endregion 属性 MenuList

        #region CommonProp
        private bool _isCloud;
        /// <summary>
        /// 是否Cloud
        /// </summary>
        public virtual bool IsCloud
        {
            get { return _isCloud; } set { _isCloud = value; }
        }
        #endregion

        #region CloudProjectList

        private System.Collections.ObjectModel.ObservableCollection<ProjectModel> _cloudProjectList;
        public System.Collections.ObjectModel.ObservableCollection<ProjectModel> CloudProjectList
        {
            get { return _cloudProjectList; } set { _cloudProjectList = value; }
        }
        #endregion

        #region LocalProjectList

        private System.Collections.ObjectModel.ObservableCollection<ProjectModel> _localProjectList;
        public System.Collections.ObjectModel.ObservableCollection<ProjectModel> LocalProjectList
        {
            get { return _localProjectList; } set { _localProjectList = value; }
        }
        #endregion

        #region _winView
        /// <summary>
        /// Captured in Loaded; the open and upload actions close it, so they assume Loaded has
        /// already run.
        /// </summary>
        private Window _winView;
        #endregion

        #region Method


        #region View控制
        public void Loaded(RoutedEventArgs e)
        {
            // e.Source is cast directly, so the event must come from the window itself; any other
            // source type throws InvalidCastException.
            _winView = (Window)e.Source;
            InitData();
        }

        public void Unloaded()
        {
            _taskTokenSource.Cancel(); //页面关闭时取消异步计算项目大小
        }

        public void ShowView(CommonItem menu)
        {
            // Only the recent entry switches to the cloud list; any other menu value, including
            // the local-file entry, sets IsCloud false.
            IsCloud = (menu.Value == Constant.Navigation.PMOpenProject_Recent);

            // Every item's IsSelected is rewritten, so only items whose value matches the chosen
            // one stay selected.
            MenuList.ForEach(x => x.IsSelected = x.Value == menu.Value);
        }
        #endregion

        #region 点击操作
        public void OpenProject(ProjectModel projectModel)
        {
            // 判断打开的项目是否是上传过到云端的项目，如果是，则查看当前是否用新的账号，如果是，则把当前账号退出，并弹出登录框让用户登录
            SoftService.SensorsFuncCommand("PMOpenProjectWindow_OpenProject", "打开选择的项目");
            // An empty LastUploadTime marks a local-only project, which opens with no account
            // check. An uploaded one is blocked when IsOtherUserLogined returns true.
            if (!string.IsNullOrEmpty(projectModel.LastUploadTime)) //项目已上传
            {
                if (IsOtherUserLogined(false))
                {
                    return;
                }
            }
            // IsCloudSyncSuccess mirrors whether the project has an upload time. The message goes
            // out on the load-project token before the window closes.
            Messenger.Default.Send(new LoadPackMessage { PackFile = projectModel.ProjectFile, PackGuid = projectModel.LocalPjId.ToString(), IsCloudSyncSuccess = !string.IsNullOrEmpty(projectModel.LastUploadTime) }, Constant.MessageTokens.LoadProjectMessageToken);
            _winView.Close();
        }

        /// <summary>
        /// Upload runs in stages: network check, account check, spatial-data processing on the
        /// calling thread, then the cloud sync on a background task whose continuation updates the
        /// lists on the UI thread.
        /// </summary>
        public void UploadProject(ProjectModel projectModel)
        {
            SoftService.SensorsFuncCommand("PMOpenProjectWindow_UploadProject", "上传项目到云端");
            //1.判断有无网
            if (!CheckNetWork())
            {
                return;
            }

            //2.判断有没有登陆
            if (IsOtherUserLogined(false))
            {
                return;
            }

            // This method owns the context until the sync task is scheduled. After that, the
            // continuation closes it; otherwise the finally block does.
            var projectMge = new ProjectDbContext(projectModel.ProjectFile);
            var syncStarted = false;
            try
            {
                //3. 异步数据处理
                ProgressView.ShowTitle("正在处理空间数据 , 请稍后。");
                var ret = CellDelayedLoadService.ProcessAll(projectMge);
                // Only Fail shows a warning. Any other non-success result returns silently, and
                // the finally block still closes the progress view and the context.
                if (ret != TaskExecuteResult.Success)
                {
                    if (ret == TaskExecuteResult.Fail)
                    {
                        ProgressView.Close();
                        PmShowBox.ShowConfirmBox(MessageBoxType.Warning, Resources.Resource.PM_LoadPackFail);
                    }
                    return;
                }

                ProgressView.Show(Resources.Resource.PM_SendingTasksToCloudService);
                var msg = string.Empty;
                // Each upload gets its own folder under the app's temp folder, named by a new
                // GUID; the path is later passed on in ReloadProjectMessage.
                var tempPath = Path.Combine(FileHelper.GetAppPath(), Constant.Folder.TempFolder, Guid.NewGuid().ToString());
                if (ModuleService.Current.CloudService != null)
                {
                    // The handler is attached before the task starts so progress from StartSync
                    // reaches the progress view. It is detached in the continuation on the UI
                    // thread.
                    ModuleService.Current.CloudService.SyncEvent += CloudService_SyncEvent;
                    Task.Factory.StartNew(() => {

                        ProgressView.Show(Resources.Resource.PM_StartToSendFiles);
                        // msg is a captured local written through the out parameter on the worker
                        // thread; the continuation reads it only after the task has finished.
                        return ModuleService.Current.CloudService.StartSync(projectMge, tempPath,out msg);
                    }).ContinueWith(task => {
                        // The context is closed before any UI work, whatever status the sync
                        // returned.
                        projectMge.Close();

                        // The continuation runs on a pool thread, while the collections and window
                        // are bound to the UI, so the updates are marshalled through the
                        // dispatcher.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            ModuleService.Current.CloudService.SyncEvent -= CloudService_SyncEvent;
                            if (task.Result == CloudUpdateStatus.GetKeyFolderFail)
                            {
                                ProgressView.Close();
                                PmShowBox.ShowConfirmBox(MessageBoxType.Fail, Resources.Resource.PM_GetFileFolderFail);
                            }
                            else if (task.Result == CloudUpdateStatus.Faill)
                            {
                                ProgressView.Close();
                                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, !string.IsNullOrEmpty(msg)? msg : Resources.Resource.PM_UploadFileFail);
                                return;
                            }
                            else
                            {
                                ProgressView.Show(Resources.Resource.PM_FormatPackDetails);    //文件上传完毕，变更下项目状态
                                // The uploaded project moves from the local list to the front of
                                // the cloud list, with today's date as its upload time. Both lists
                                // are then re-sorted, so its final position follows the sort keys
                                // rather than this insert.
                                LocalProjectList.Remove(projectModel);
                                projectModel.LastUploadTime = DateTime.Now.ToString(Constant.Math.YearMonthDayFormat);
                                CloudProjectList.Insert(0, projectModel);
                                SortLocalProjectList(LocalProjectList);
                                SortCloudProjectList(CloudProjectList);
                                ProgressView.Close();
                                Messenger.Default.Send(new ReloadProjectMessage { PackFile = projectModel.ProjectFile, TempPath = tempPath, IsCloudSyncSuccess = true });
                                _winView.Close();
                                PmShowBox.ShowConfirmBox(MessageBoxType.Check, Resources.Resource.PM_SendFilesToCloudServiceSuccess);
                            }
                        });
                    });
                    // Set only after scheduling, so the finally block leaves the context and
                    // progress view to the continuation. If CloudService is null it stays false
                    // and both are closed here.
                    syncStarted = true;
                }
            }
            finally
            {
                if (!syncStarted)
                {
                    ProgressView.Close();
                    projectMge.Close();
                }
            }
        }

        /// <summary>
        /// Raised by the cloud service during StartSync, off the UI thread; each callback is
        /// marshalled to the dispatcher before it touches the progress view.
        /// </summary>
        private void CloudService_SyncEvent(string stage, double totalProgress, double currProgress)
        {
            //更新进度条
            Application.Current.Dispatcher.Invoke(() =>
            {
                ProgressView.SetProgress(currProgress, totalProgress);
                ProgressView.SetCaption(stage);
            });
        }

        public void OpenOtherProject()
        {
            SoftService.SensorsFuncCommand("PMOpenProjectWindow_OpenOtherProject", "打开本地项目文件");
            // The file dialog opens in the project folder, filtered to the package extension, and
            // returns the chosen path.
            var emptyProject = FileHelper.GetFileByExt(Resources.Resource.PM_OpenFileRect, string.Format("{0} ({1})", Resources.Resource.PM_ProjectSet, Constant.Extension.ExpandNamePackageProject), Variable.ProjectFolder);
            if (!string.IsNullOrEmpty(emptyProject) || File.Exists(emptyProject))
            {
                // Unlike OpenProject, only the file path is sent, with no pack GUID or sync flag.
                Messenger.Default.Send(new LoadPackMessage { PackFile = emptyProject }, Constant.MessageTokens.LoadProjectMessageToken);
                _winView.Close();
            }
        }
        #endregion
        #endregion


        #region Calc

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            //获取用户上传到云端的所有项目
            List<ProjectInfo> cloudRetList = null;
            // Three outcomes. No cloud service or not logged in gives an empty list, so every
            // project is local. Logged in as the expected user fetches the cloud list. Logged in
            // as another user leaves the list null, which below also means no cloud matches.
            if (ModuleService.Current.CloudService != null && ModuleService.Current.CloudService.IsLogined == true)
            {
                if (!IsOtherUserLogined(false))
                {
                    cloudRetList = ModuleService.Current.CloudService?.GetProjectList();
                }
            }
            else
            {
                cloudRetList = new List<ProjectInfo>();
            }

            var cloudProjectList = new List<ProjectModel>();
            var localProjectList = new List<ProjectModel>();

            var fileRoot = new DirectoryInfo(Variable.ProjectFolder);
            // Searches the project folder and all its subfolders for package files; each one is
            // opened to read its pack GUID and name.
            foreach (var file in fileRoot.GetFiles(string.Format("*{0}", Constant.Extension.ExpandNamePackageProject), SearchOption.AllDirectories))
            {
                try
                {
                    var dbHelper = new ProjectDbHelper(file.FullName);
                    var packGuid = dbHelper.GetPackGuid();
                    var model = new ProjectModel { LocalPjId = packGuid, ProjectName = dbHelper.GetPackName(), ProjectFile = file.FullName };
                    // A file counts as uploaded only if its pack GUID is in the cloud list. For
                    // example, three files with one GUID present give one cloud entry and two
                    // local entries.
                    var cloudProjectModel = cloudRetList != null ? cloudRetList.FirstOrDefault(x => x.LocalPjId == packGuid) : null;
                    if (cloudProjectModel != null)
                    {
                        // GmtSync is a timestamp, converted to a date and formatted with the app's
                        // year-month-day format.
                        model.LastUploadTime = cloudProjectModel.GmtSync.ConvertTimeStampToDateTime().ToString(Constant.Math.YearMonthDayFormat);
                        cloudProjectList.Add(model);
                    }
                    else
                    {
                        localProjectList.Add(model);
                    }
                }
                catch (Exception)
                {
                    // A file whose database can't be read is skipped, so one broken package
                    // doesn't stop the scan.
                    continue;
                }


            }

            //p排序
            SortLocalProjectList(localProjectList);
            SortCloudProjectList(cloudProjectList);


            //异步计算项目大小
            StartCalc(CloudProjectList);
            // Sizes are computed for the sorted observable collections, not the temporary lists
            // above, so the models updated are the ones bound to the view.
            StartCalc(LocalProjectList);
        }

        /// <summary>
        /// 计算项目大小
        /// </summary>
        /// <param name="sourceList"></param>
        protected void StartCalc(IEnumerable<ProjectModel> sourceList)
        {
            // The list is copied before the task starts, so the background loop never enumerates
            // the observable collection while the UI thread re-sorts or edits it.
            var list = sourceList.ToList();
            Task.Factory.StartNew(() =>
            {
                foreach (var model in list)
                {
                    // Cancellation is checked before each project, so a project already being
                    // measured finishes first. Passing the token to StartNew also skips the task
                    // entirely if it is already cancelled.
                    if (_taskTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    int fileCount;
                    var gbSize = FileHelper.FormatFileSize(FileHelper.CalcProjectSizeAndFileCount(model.ProjectFile, out fileCount));
                    // Invoke blocks the worker until the UI thread has set both values, so results
                    // appear one project at a time, in list order.
                    Application.Current.Dispatcher.Invoke(() =>
                   {
                       model.GbSize = gbSize;
                       model.LocalFileCount = fileCount;
                   });
                }
            }, _taskTokenSource.Token);
        }

        /// <summary>
        /// 对本地文件列表进行排序
        /// </summary>
        /// <param name="sourceList"></param>
        private void SortLocalProjectList(IEnumerable<ProjectModel> sourceList)
        {
            // The ordered copy is materialised before Clear. This matters because callers pass the
            // very collection being cleared; without ToList the query would read an emptied list.
            // Local projects sort by name ascending, so "B", "A" become "A", "B".
            List<ProjectModel> orderLocalProjectList = sourceList.OrderBy(x => x.ProjectName).ToList();
            LocalProjectList.Clear();
            LocalProjectList.AddRange(orderLocalProjectList);
        }

        /// <summary>
        /// 对云端文件列表排序
        /// </summary>
        /// <param name="sourceList"></param>
        private void SortCloudProjectList(IEnumerable<ProjectModel> sourceList)
        {
            // Same materialise-then-clear pattern as the local list; cloud projects sort by
            // GmtCreate, newest first.
            List<ProjectModel> orderCloudProjectList = sourceList.OrderByDescending(x => x.GmtCreate).ToList();
            CloudProjectList.Clear();
            CloudProjectList.AddRange(orderCloudProjectList);
        }
        #endregion

        /// <summary>
        /// Shared by every StartCalc task and cancelled in Unloaded.
        /// </summary>
        private CancellationTokenSource _taskTokenSource;
    }
}
