/*
 * Lists the signed-in user's cloud projects and handles downloading, syncing and deleting them.
 * The constructor loads the project list and storage usage from the cloud service. DownloadProject
 * chooses between syncing an existing local project through DoSyncProject and a fresh download
 * through DoDownloadProject, and renames the download when the folder name is held by a different
 * project. Both background paths subscribe CloudService_SyncEvent to drive the progress view, run
 * the cloud call on a worker task, then return to the UI thread to unsubscribe, report the outcome
 * and close the window recorded by Loaded. Projects to open are announced through the MVVM Light
 * messenger.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DeepCopier;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.CodeView;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.Model;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.Math;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Models;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// DevExpress generates a subclass of this POCO view model at run time, so instances come from
    /// Create and the constructor stays protected.
    /// </summary>
    [POCOViewModel]
    public class CloudProjectViewModel : PMBaseViewModel
    {
        /// <summary>
        /// Null until Loaded runs; the success paths of download and sync call Close on it.
        /// </summary>
        private Window _winView;

        ///<summary>
        /// 项目列表
        ///</summary>
        public ObservableCollection<ProjectModel> ProjectList { set; get; }

        ///<summary>
        /// 用户空间信息
        ///</summary>
        public virtual string UserSpace { set; get; }

        protected CloudProjectViewModel()
        {
            ProjectList = new ObservableCollection<ProjectModel>();
            // When no cloud service is available, list is null, so ProjectList stays empty and
            // GetUserSpace leaves UserSpace unset.
            var list = ModuleService.Current.CloudService?.GetProjectList();
            FormatProjectInfo(list);
            GetUserSpace();
        }

        ///<summary>
        /// 获取用户空间信息
        ///</summary>
        private void GetUserSpace()
        {
            var space = ModuleService.Current.CloudService?.GetUserSpace();
            if (space == null) return;
            // Shows used over total space, both passed through FileHelper.FormatFileSize.
            UserSpace = $"存储空间：{FileHelper.FormatFileSize(space.UsedSpace)}/{FileHelper.FormatFileSize(space.TotalSpace)}";
        }

        ///<summary>
        /// 创建ViewModel对象
        ///</summary>
        public new static CloudProjectViewModel Create()
        {
            // Building through ViewModelSource lets the generated subclass override the virtual
            // UserSpace so that assigning it raises change notification.
            return ViewModelSource.Create(() => new CloudProjectViewModel());
        }

        ///<summary>
        /// 界面初始化完成后，记录WIN对象
        ///</summary>
        public void Loaded(RoutedEventArgs e)
        {
            // Assumes the event source is the Window itself; any other source makes the cast
            // throw.
            _winView = (Window) e.Source;
        }

        ///<summary>
        /// 格式化项目列表
        ///</summary>
        private void FormatProjectInfo(System.Collections.Generic.List<ProjectInfo> list)
        {
            ProjectList.Clear();
            if (list == null) return;
            // Newest projects by GmtCreate come first, and the caller's list keeps its order
            // because a sorted copy is enumerated.
            foreach (var id in list.OrderByDescending(x=>x.GmtCreate).ToList())
            {
                // Properties shared by the two types come from Copier, and the display-only fields
                // are filled in afterwards.
                var model = Copier.Copy<ProjectInfo, ProjectModel>(id);
                model.GbSize = FileHelper.FormatFileSize(id.ProjectSize);
                model.LastUploadTime = id.GmtSync.ConvertTimeStampToDateTime().ToString("yyyy-MM-dd HH:mm:ss");
                ProjectList.Add(model);
            }

        }

        ///<summary>
        /// 下载项目
        ///</summary>
        public void DownloadProject(ProjectInfo projectInfo)
        {
            //--离线判断
            SoftService.SensorsFuncCommand("CloudManage", "SyncDownload");
            if (!CheckNetWork()) return;
            if (IsOtherUserLogined()) return;
            
            // ProjectName is trimmed and may be renamed below, so that work is done on the copy
            // and not on the object that was passed in.
            var currProject = Copier.Copy<ProjectInfo, ProjectInfo>(projectInfo);
            var tmpPath = Path.Combine(Variable.TempFloder, Guid.NewGuid().ToString());
            var projectName = FileHelper.FixInvalidFileName(currProject.ProjectName);
            // Caps the name at 80 characters: a 100-character name keeps its first 80, and a
            // 30-character name is kept whole.
            currProject.ProjectName = projectName.Substring(0, projectName.Length > 80 ? 80 : projectName.Length);
            var projectPath = Path.Combine(Variable.ProjectFolder, currProject.ProjectName);
            var packFile = Path.Combine(projectPath, currProject.ProjectName + Constant.Exts.ProjectDataBase);
            // An existing folder means either the same project (sync it) or a different project
            // with the same name (download it under a new name).
            if (Directory.Exists(projectPath))
            {
                // Checks whether this pack file is currently open in the application.
                if (ProjectService.Instance.ProjectOpetation != null && ProjectService.Instance.ProjectOpetation.Opened(packFile))
                {
                    //当前本地同样的项目名称被打开
                    if (currProject.LocalPjId == ProjectService.Instance.ProjectOpetation.ProjectMge.PackInfoMge.GetPackGuid())
                    {
                        // The open project's pack GUID matches the cloud copy, so the sync runs in
                        // place; for any status except Fail, NetError and NoNeed, a
                        // ReloadProjectMessage carrying the temp path asks for the open project to
                        // be reloaded.
                        DoSyncProject(ProjectService.Instance.ProjectOpetation.ProjectMge, tmpPath, ret =>
                        {
                            if (ret != CloudUpdateStatus.Fail && ret != CloudUpdateStatus.NetError && ret != CloudUpdateStatus.NoNeed)
                            {
                                Messenger.Default.Send(new ReloadProjectMessage
                                {
                                    PackFile = packFile,
                                    TempPath = tmpPath,
                                    IsCloudSyncSuccess = true
                                });
                                _winView.Close();
                                PmShowBox.ShowConfirmBox(MessageBoxType.Success, "项目与云端成功同步");
                            }
                        });
                    }
                    else
                    {
                        // A different project with this name is open, so the download goes to a
                        // free "name(n)" folder.
                        currProject.ProjectName = RenameProjectName(currProject.ProjectName);
                        DoDownloadProject(currProject);
                    }
                }
                else
                {
                    //--本地未打开，临时打开项目
                    var projectMge = new ProjectDbContext(packFile);

                    //如果本地存在同样的pjid那么直接下载同步
                    if (currProject.LocalPjId == projectMge.PackInfoMge.GetPackGuid())
                    {
                        // The project is opened here only to sync it. The callback closes it first
                        // so its files can be replaced. On Fail or NetError the local pack is
                        // loaded unchanged, on NoNeed nothing is loaded and the window stays open,
                        // and any other status copies the synced files into place.
                        DoSyncProject(projectMge, tmpPath, ret =>
                        {
                            //--首先关闭打开的文件
                            projectMge.Close();

                            if (ret == CloudUpdateStatus.Fail || ret == CloudUpdateStatus.NetError)
                            {
                                Messenger.Default.Send(new LoadPackMessage { PackFile = packFile, IsCloudSyncSuccess = true },
                                    Constant.MessageTokens.LoadProjectMessageToken);
                                _winView.Close();
                            }
                            else if (ret != CloudUpdateStatus.NoNeed)
                            {
                                try
                                {
                                    // A copy failure is logged and shown, but the window is closed
                                    // afterwards anyway.
                                    ProjectOper.CopyProject(tmpPath, projectPath, packFile);
                                    Messenger.Default.Send(new LoadPackMessage { PackFile = packFile, IsCloudSyncSuccess = true },
                                        Constant.MessageTokens.LoadProjectMessageToken);
                                }
                                catch (Exception ex)
                                {
                                    Core.Log.PmLogFactory.Instance.Error($"移动项目文件失败::{packFile}", ex);
                                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, $"移动项目文件失败::{packFile}");
                                }

                                _winView.Close();
                            }

                        });
                    }
                    else
                    {
                        // The temporary context is released before downloading, because the
                        // existing folder belongs to a different project.
                        projectMge.Close();
                        currProject.ProjectName = RenameProjectName(currProject.ProjectName);
                        DoDownloadProject(currProject);
                    }
                }
            }
            else
            {
                //-本地没有项目 直接拉去下载
                DoDownloadProject(currProject);
            }
        }

        ///<summary>
        /// 重命名项目名称
        ///</summary>
        private string RenameProjectName(string projectName)
        {
            // Returns the first unused suffix: for "A" with folders "A(1)" and "A(2)" already
            // present, the result is "A(3)". The loop has no upper bound.
            for (var i = 1;; i++)
            {
                var pjName = $"{projectName}({i})";
                if (!Directory.Exists(Path.Combine(Variable.ProjectFolder, pjName)))
                    return pjName;
            }
        }

        ///<summary>
        /// 同步到服务器
        ///</summary>
        private void DoSyncProject(IProjectMge projectMge, string tmpPath, Action<CloudUpdateStatus> afterSync)
        {
            // Replaced by the out value from StartSync, and that value is what the continuation
            // shows.
            string msg = "同步失败";
            //--打开执行延时加载任务弹窗
            ProgressView.ShowTitle("正在执行延迟加载任务");
            // Delayed-load tasks run synchronously on the calling thread before any server call.
            // Any result other than Success reports Fail to afterSync without syncing, and only
            // the Exception case closes the progress view and warns the user.
            var taskRet = CellDelayedLoadService.ProcessAll(projectMge);
            if (taskRet != TaskExecuteResult.Success)
            {
                if (taskRet == TaskExecuteResult.Exception)
                {
                    ProgressView.Close();
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, "任务执行发生异常，程序将继续运行，未能正确导出的单元格请忽略");
                }
                afterSync(CloudUpdateStatus.Fail);
                return;
            }
            //--执行同步到服务器
            ProgressView.Show("正在同步到服务器");
            // Subscribed before the worker starts and removed in the continuation, so progress
            // updates cover only this sync.
            ModuleService.Current.CloudService.SyncEvent += CloudService_SyncEvent;
            // The lambda captures msg, so the out write from StartSync is visible when the
            // continuation reads it.
            Task.Factory.StartNew(() => ModuleService.Current.CloudService.StartSync(projectMge, tmpPath, out msg))
                .ContinueWith(task =>
                {
                    var ret = task.Result;
                    // The continuation runs off the UI thread, so the progress view, message boxes
                    // and afterSync are dispatched back to it.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ModuleService.Current.CloudService.SyncEvent -= CloudService_SyncEvent;
                        ProgressView.Close();
                        if (ret == CloudUpdateStatus.Fail)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "项目同步处理失败，请自保存项目至本地");
                        }
                        else if (ret == CloudUpdateStatus.NetError)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, !string.IsNullOrEmpty(msg) ? msg : "网络错误 同步失败");
                        }
                        else if (ret == CloudUpdateStatus.NoNeed)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, !string.IsNullOrEmpty(msg) ? msg : "无需同步 文件已是最新版本");
                        }

                        // afterSync runs for every status, including the ones that have already
                        // shown a message above.
                        afterSync(ret);
                    });
                });
        }

        ///<summary>
        /// 执行文件同步处理
        ///</summary>
        private void CloudService_SyncEvent(string stage, double totalProgress, double currProgress)
        {
            // Sync events arrive from the worker thread, so the progress view is updated through
            // the dispatcher.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ProgressView.SetProgress(currProgress, totalProgress);
                ProgressView.SetCaption(stage);
            });
        }

        ///<summary>
        /// 下载项目
        ///</summary>
        private void DoDownloadProject(ProjectInfo projectInfo)
        {
            // A new GUID gives each download its own temporary folder.
            var tmpPath = Path.Combine(Variable.TempFloder, Guid.NewGuid().ToString());
            var projectPath = Path.Combine(Variable.ProjectFolder, projectInfo.ProjectName);
            var packFile = Path.Combine(projectPath, projectInfo.ProjectName + Constant.Exts.ProjectDataBase);
            string msg = "下载失败";
            //--执行文件下载处理
            ProgressView.ShowTitle("正在下载");
            ProgressView.Show("正在下载到服务器");
            ModuleService.Current.CloudService.SyncEvent += CloudService_SyncEvent;
            Task.Factory.StartNew(() => ModuleService.Current.CloudService.DownloadProject(tmpPath, projectInfo, out msg))
                .ContinueWith(task =>
                {
                    var ret = task.Result;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ModuleService.Current.CloudService.SyncEvent -= CloudService_SyncEvent;
                        ProgressView.Close();
                        // On success the project folder is created (an existing folder is fine),
                        // the files are copied in, and a LoadPackMessage is sent without the
                        // cloud-sync flag.
                        if (ret)
                        {
                            Directory.CreateDirectory(projectPath);

                            try
                            {
                                ProjectOper.CopyProject(tmpPath, projectPath, packFile);
                                Messenger.Default.Send(new LoadPackMessage { PackFile = packFile },
                                    Constant.MessageTokens.LoadProjectMessageToken);
                            }
                            catch (Exception ex)
                            {
                                Core.Log.PmLogFactory.Instance.Error($"移动项目文件失败::{packFile}", ex);
                                PmShowBox.ShowConfirmBox(MessageBoxType.Error, $"移动项目文件失败::{packFile}");
                            }

                            _winView.Close();
                        }
                        else
                        {
                            // On failure the window stays open so the user can retry, and the
                            // service's message is appended.
                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, $"项目下载失败，请重试。\r\n{msg}");
                        }
                    });
                });
        }

        ///<summary>
        /// 从云端删除项目
        ///</summary>
        public void DeleteProject(ProjectInfo projectInfo)
        {
            SoftService.SensorsFuncCommand("CloudManage", "DeleteCloudProject");
            // Nothing is deleted while another user is logged in, and the confirmation dialog
            // comes before any server call.
            if (IsOtherUserLogined()) return;

            var messageBox = WindowsLoadManager.CreateWindow<MessageBoxView>();
            messageBox.ViewModel.BoxType = MessageBoxType.YesOrNo;
            messageBox.ViewModel.Message = $"删除 {projectInfo.ProjectName} ,确认吗？";
            // Only an explicit true from the dialog goes on; false or null (closed without an
            // answer) cancels.
            if (messageBox.ShowDialog() != true) return;

            if (ModuleService.Current.CloudService.DeleteProject(projectInfo.PjId))
            {
                //--同步删除项目列表
                var pjList = ProjectList.Where(x => x.PjId != projectInfo.PjId).ToList();
                // The list is rebuilt without every entry carrying the deleted PjId, then storage
                // usage is fetched again because the deletion changes it.
                ProjectList.Clear();
                ProjectList.AddRange(pjList);

                //--重新获取空间信息
                GetUserSpace();
            }
            else
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, "删除服务器项目失败,请查看是否有网络连接");
        }
    }
}
