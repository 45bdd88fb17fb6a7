/*
 * Lists the backups of the currently open project and lets the user create a new backup or restore
 * an old one. The list is rebuilt from ProjectBackupService for the project's database file,
 * sorted oldest first, and the newest entry becomes current. Backup goes through
 * ProjectBackupTimerOper, whose completion callback switches to the UI thread to reload the list
 * and re-enable the button. Restore does no file work itself: after checks and a confirmation it
 * raises DoProjectBackupHandler with the chosen path and name. The view must assign RecoveryButton
 * and CurDataControl before the commands run, because restore and FocusRow use them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using System.Collections.ObjectModel;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Controls;
using System.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models.Xml;
using System.Windows;
using VeldeVo.ZL.Service;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ProjectBackupRecoveryViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region 字段

        /// <summary>
        /// 备份信息集合
        /// </summary>
        private ObservableCollection<ProjectBackupInfo> _projectBackupInfoList;

        /// <summary>
        /// 目前备份信息
        /// </summary>
        private ProjectBackupInfo _curProjectBackupInfo;

        /// <summary>
        /// 恢复命令
        /// </summary>
        private ICommand _recoveryCommand;

        /// <summary>
        /// 备份命令
        /// </summary>
        private ICommand _backupCommand;

        /// <summary>
        /// 模板操作
        /// </summary>
        private TemplateOperation templateOperation;

        /// <summary>
        /// 工程备份恢复事件
        /// </summary>
        public event ProjectBackupHandler DoProjectBackupHandler;

        /// <summary>
        /// 备份按钮是否可点击
        /// </summary>
        private bool _btnBackupIsEnabled;


        /// <summary>
        /// 恢复按钮
        /// </summary>
        private SimpleButton _recoveryButton;

        /// <summary>
        /// 备份列表的表格视图
        /// </summary>
        private TableView _curDataControl;
        #endregion

        #region 属性

        /// <summary>
        /// 备份信息集合
        /// </summary>
        public ObservableCollection<ProjectBackupInfo> ProjectBackupInfoList
        {
            get { return _projectBackupInfoList; }
            set { Set(() => ProjectBackupInfoList, ref _projectBackupInfoList, value); }
        }

        /// <summary>
        /// 目前备份信息
        /// </summary>
        public ProjectBackupInfo CurProjectBackupInfo
        {
            get { return _curProjectBackupInfo; }
            set { Set(() => CurProjectBackupInfo, ref _curProjectBackupInfo, value); }
        }

        /// <summary>
        /// 恢复命令
        /// </summary>
        public ICommand RecoveryCommand
        {
            get { return _recoveryCommand; }
        }

        /// <summary>
        /// 备份命令
        /// </summary>
        public ICommand BackupCommand
        {
            get { return _backupCommand; }
        }

        /// <summary>
        /// 模板操作
        /// </summary>
        public TemplateOperation TemplateOperation
        {
            get { return templateOperation; }
            set { templateOperation = value; }
        }

        /// <summary>
        /// 备份按钮是否可点击
        /// </summary>
        public bool BtnBackupIsEnabled
        {
            get { return _btnBackupIsEnabled; }
            set { Set(() => BtnBackupIsEnabled, ref _btnBackupIsEnabled, value); }
        }

        /// <summary>
        /// 恢复按钮
        /// </summary>
        public SimpleButton RecoveryButton
        {
            get { return _recoveryButton; }
            set { _recoveryButton = value; }
        }

        /// <summary>
        /// 备份列表的表格视图
        /// </summary>
        public TableView CurDataControl
        {
            get { return _curDataControl; }
            set { _curDataControl = value; }
        }
        #endregion


        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectBackupRecoveryViewModel()
        {
            // Assigned to the field, not the property, so no change notification is raised during
            // construction.
            _btnBackupIsEnabled = true;
            CreateCommands();
            // Loads the list at construction; if no project is open yet, the list starts empty.
            BindData();
        }
        #endregion


        #region 方法

        /// <summary>
        /// 创建命令
        /// </summary>
        private void CreateCommands()
        {
            //恢复命令
            _recoveryCommand = new RelayCommand<ProjectBackupInfo>(OnRecoveryClick);
            //备份命令
            _backupCommand = new RelayCommand(OnBackupClick);
        }

        private void BindData()
        {
            ProjectBackupInfoList = new ObservableCollection<ProjectBackupInfo>();
            // The null-conditional chain yields null when there is no project operation or
            // manager; the list then stays empty and CurProjectBackupInfo becomes null.
            var projectPath = ProjectService.Instance.ProjectOpetation?.ProjectMge?.DbFile;
            if (!string.IsNullOrEmpty(projectPath))
            {
                // Sorted ascending by CreateDate so the newest backup is last, which both
                // LastOrDefault below and FocusRow rely on.
                foreach (var info in ProjectBackupService.Current.GetProjectBackupList(projectPath).OrderBy(i => i.CreateDate))
                {
                    ProjectBackupInfoList.Add(info);
                }
            }
            // Selects the newest backup, or null when there are none.
            CurProjectBackupInfo = ProjectBackupInfoList.LastOrDefault();
        }

        /// <summary>
        /// 恢复点击事件
        /// </summary>
        /// <param name="obj">工程备份信息</param>
        private void OnRecoveryClick(ProjectBackupInfo obj)
        {
            SoftService.SensorsFuncCommand("工程文件备份恢复", "恢复按钮");
            // Rejects a click with nothing selected or an entry lacking a name, before any file is
            // touched.
            if (obj == null || string.IsNullOrEmpty(obj.ProjectBackupName))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, "请先选择备份点");
                return;
            }
            // A backup whose file is gone is dropped from the service and the list, and focus
            // moves to the new last row before the error appears.
            if (!File.Exists(obj.ProjectBackupPath)) //如果备份版本不存在，从列表中移除
            {
                ProjectBackupService.Current.DeleteProjectBackup(obj.ProjectBackupPath);
                ProjectBackupInfoList.Remove(obj);
                FocusRow();
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, $@"{obj.ProjectBackupName}不存在");
                return;
            }

            // Choosing cancel leaves everything unchanged.
            if (!PmShowBox.ShowChooseMessageBox($"提示：{"恢复操作将恢复工程文件至："}{obj.ProjectBackupName} \r\n确定进行恢复操作？"))
            {
                return;
            }
            // The button stays disabled while subscribers run synchronously inside the event call,
            // so it cannot be clicked again mid-restore.
            RecoveryButton.IsEnabled = false;
            OnBeforeAddTemplateEventHandler(new ProjectBackupEventArgs
            {
                BackupFilePath = obj.ProjectBackupPath,
                BackupFileName = obj.ProjectBackupName
            });
            RecoveryButton.IsEnabled = true;

        }

        protected virtual void OnBeforeAddTemplateEventHandler(ProjectBackupEventArgs e)
        {
            // With no subscriber attached, a confirmed restore has no effect beyond the checks
            // above.
            DoProjectBackupHandler?.Invoke(this, e);
        }

        /// <summary>
        /// 备份点击事件
        /// </summary>
        private void OnBackupClick()
        {
            SoftService.SensorsFuncCommand("工程文件备份恢复", "备份按钮");
            // Same lookup as BindData; with no open project the click is ignored.
            var curProjectPath = ProjectService.Instance.ProjectOpetation?.ProjectMge?.DbFile;
            if (string.IsNullOrEmpty(curProjectPath))
            {
                return;
            }
            // A compression already running counts as a backup in progress, so this request is
            // dropped rather than queued.
            if (ProjectBackupTimerOper.Current.IsZipProjecting)//现在在压缩，也当备份到文件处理
            {
                return;
            }
            BtnBackupIsEnabled = false;
            bool ret = false;
            // Zips the project file into the backup directory with the backup extension; the
            // callback switches to the UI thread through Dispatcher.Invoke because it changes the
            // bound collection and the grid focus.
            ProjectBackupTimerOper.Current.ZipProject(ProjectBackupService.Current.ProjectBackupDirPath, Entity.Constant.Variable.BackupProjectExtension, curProjectPath, (IAsyncResult t) =>
            {
                //任务完成时执行的语句
                if (t.IsCompleted)
                {
                    //显示备份成功后工程恢复列表
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Rebuilds the whole list, so the new backup appears as the last row and
                        // becomes current.
                        BindData();
                        FocusRow();
                        BtnBackupIsEnabled = true;
                    });
                }
            }, ref ret);
            //说明此次申请备份失败
            if (ret)
            {
                // The comment above treats true as a failed request, so the button is re-enabled
                // here instead of waiting for the completion callback.
                BtnBackupIsEnabled = true;
            }
        }

        /// <summary>
        /// 将显示的列表行设置到最新一行
        /// </summary>
        private void FocusRow()
        {
            // Row handle set to the last index, the newest backup; with an empty list this is -1.
            CurDataControl.FocusedRowHandle = ProjectBackupInfoList.Count - 1;
        }

        #endregion
    }


    /// <summary>
    /// 工程备份事件参数
    /// </summary>
    public class ProjectBackupEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the chosen backup's path and name to DoProjectBackupHandler subscribers.
        /// </summary>
        private string _backupFilePath;
        private string _backupFileName;

        /// <summary>
        /// 备份文件路径
        /// </summary>
        public string BackupFilePath
        {
            get { return _backupFilePath; }
            set { _backupFilePath = value; }
        }

        /// <summary>
        /// 备份文件名称
        /// </summary>
        public string BackupFileName
        {
            get { return _backupFileName; }
            set { _backupFileName = value; }
        }
    }







}
