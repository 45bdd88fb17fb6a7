/*
 * Runs periodic automatic project backups and on-demand project archiving through one shared
 * instance. The constructor reads backup settings from the user ini file when it exists and pushes
 * them into ProjectBackupService. Fluent setters then set the interval, the project file and the
 * directory mode, each returning Current. Start validates the target directory and disk space,
 * then creates a System.Timers.Timer whose Elapsed handler calls ZipProject with the backup
 * extension; Stop disposes that timer. ZipProject copies the project folder to a temp directory,
 * compresses it on a pool thread and records the backup, with IsZipProjecting keeping timer runs
 * from overlapping.
 */
using System;
using System.IO;
using System.Timers;
using System.Windows;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    /// <summary>
    /// 项目备份操作器
    /// </summary>
    public class ProjectBackupTimerOper : IDisposable
    {
        //定时备份器
        private Timer _timer;

        //定时备份间隔（按分钟计算）
        private int _interval;

        //操作器
        private static ProjectBackupTimerOper _instance;

        //当前项目文件
        private string _currentProjectFile;

        /// <summary>
        /// 操作器
        /// </summary>
        public static ProjectBackupTimerOper Current
        {
            get
            {
                // The first read runs the constructor, which loads the ini settings.
                return _instance ?? (_instance = new ProjectBackupTimerOper());
            }
        }

        //是否正在备份
        private bool _isZipProjecting;

        /// <summary>
        /// 是否正在备份项目
        /// </summary>
        public bool IsZipProjecting
        {
            get
            {
                return _isZipProjecting;
            }
            set
            {
                _isZipProjecting = value;
            }
        }

        public ProjectBackupTimerOper()
        {
            // This stays 30 minutes unless the ini file exists. The timer multiplies it by 60 *
            // 1000, so 30 becomes 1,800,000 ms.
            _interval = 30;    //默认30分钟备份一次
            var iniExisted = File.Exists(Variable.UserConfigIniFile);
            BackUpZipConfig config = new BackUpZipConfig();
            // Without the ini file, ProjectBackupService is left untouched here.
            if (iniExisted)
            {
                config.SetConfigData();
                SetBackupService(config);
                _interval = config.AutoBackUpTimer;
            }
        }

        /// <summary>
        /// 根据配置文件设置备份与自动备份服务
        /// </summary>
        /// <param name="backUpConfig">备份配置信息</param>
        private void SetBackupService(BackUpZipConfig backUpConfig)
        {
            ProjectBackupService.Current.IsDefultBackupDir = backUpConfig.IsDefaultDir;
            ProjectBackupService.Current.SetMaxBackupCount(backUpConfig.MaxBackUpAmount);
            // A custom directory is applied only when the default directory is off.
            if (!backUpConfig.IsDefaultDir)
            {
                ProjectBackupService.Current.SetProjectBackupDirPath(backUpConfig.CustomDir);
            }
        }

        /// <summary>
        /// 设置定时器间隔
        /// </summary>
        /// <param name="interval">间隔（按分钟计算）</param>
        /// <returns>定时器操作器</returns>
        public ProjectBackupTimerOper SetInterval(int interval)
        {
            // Zero or negative minutes throw before anything changes.
            if (interval <= 0)
            {
                throw new ArgumentException(AppLanguage.ListDictionary.Main.AutoBackSetError);
            }
            _interval = interval;
            // A running timer picks up the new period at once; if there is no timer, Start will
            // use _interval.
            if (_timer != null)
            {
                _timer.Interval = _interval * 60 * 1000;
            }
            PmLogFactory.Instance.Debug("设置自动备份时间间隔：" + _interval);
            // Returns the shared Current instance, not necessarily this one, so that calls can be
            // chained.
            return Current;
        }

        /// <summary>
        /// 设置当前项目文件
        /// </summary>
        /// <param name="currentProjectFile">当前项目文件</param>
        /// <returns>定时器操作器</returns>
        public ProjectBackupTimerOper SetCurrentProjectFile(string currentProjectFile)
        {
            // Null or empty paths throw. The stored path is used by DoTimer, by CheckData and for
            // the folder that ZipProject copies.
            if (string.IsNullOrEmpty(currentProjectFile))
            {
                throw new ArgumentException(AppLanguage.ListDictionary.Main.AutoBackProjectPathNull);
            }
            _currentProjectFile = currentProjectFile;
            PmLogFactory.Instance.Debug("设置项目文件路径：" + currentProjectFile);
            return Current;
        }

        /// <summary>
        /// 设置备份文件目录是否默认（还是用户自定义）
        /// </summary>
        /// <param name="isDefultBackupDir">是否默认目录</param>
        /// <returns>定时器操作器</returns>
        public ProjectBackupTimerOper SetIsDefultBackupDir(bool isDefultBackupDir)
        {
            // Only the flag is set; the backup directory path is not changed here.
            ProjectBackupService.Current.IsDefultBackupDir = isDefultBackupDir;
            return Current;
        }

        /// <summary>
        /// Applies the directory and max-count settings, then changes the interval only when it
        /// differs, so an equal value skips SetInterval with its validation and log line; a null
        /// config is ignored.
        /// </summary>
        public ProjectBackupTimerOper SetBackupConfig(BackUpZipConfig backUpConfig)
        {
            if (backUpConfig != null)
            {
                SetBackupService(backUpConfig);
                if (_interval != backUpConfig.AutoBackUpTimer)
                {
                    return SetInterval(backUpConfig.AutoBackUpTimer);
                }
            }
            return Current;
        }

        /// <summary>
        /// 停止定时器
        /// </summary>
        public void Stop()
        {
            // Disposing and nulling the timer lets a later Start build a fresh one with the
            // current interval.
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
            PmLogFactory.Instance.Debug("自动备份 停止 \r\n");
        }

        /// <summary>
        /// 启动定时器
        /// </summary>
        public void Start()
        {
            // CheckData runs first, so a missing project path or low disk space throws before any
            // timer exists.
            CheckData();

            // A second Start while the timer is running keeps the existing timer and only logs.
            if (_timer == null)
            {
                _timer = new Timer(_interval * 60 * 1000);
                _timer.Elapsed += DoTimer;
                _timer.Enabled = true;
                _timer.Start();
            }
            PmLogFactory.Instance.Debug("自动备份 启动 \r\n");
        }

        /// <summary>
        /// 检测数据初始化
        /// </summary>
        public void CheckData()
        {
            //完整性数据检测（目录是否存在，磁盘控件是否存在）
            if (string.IsNullOrEmpty(Path.GetDirectoryName(_currentProjectFile)))
            {
                throw new ArgumentException(AppLanguage.ListDictionary.Main.BackProjectPathTranslationNull); //获取当前项目文件目录为空
            }
            // The target directory is created if missing, so the size and space checks below
            // always have a folder to read.
            var destPath = ProjectBackupService.Current.ProjectBackupDirPath;
            if (Directory.Exists(destPath) == false)
            {
                Directory.CreateDirectory(destPath);
            }
            // The drive part is the text before the first colon, e.g. D from a path starting D:\;
            // a path without a colon makes Substring throw.
            long freeSpace = FileHelper.GetHardDiskSpace(destPath.Substring(0, destPath.IndexOf(':')));
            long destPathUsedSpace = FileHelper.GetDirectorySize(destPath) / 1024 / 1024 / 1024;
            // The threshold is the size above divided by 1024 once more, plus 10. With integer
            // division, any folder whose reported size is under 1024 to the fourth power gives a
            // threshold of exactly 10.
            if (freeSpace < (destPathUsedSpace / 1024 + 10))
            {
                // Low space is reported as an OutOfMemoryException carrying the localized disk
                // warning.
                throw new OutOfMemoryException(AppLanguage.ListDictionary.Main.ThereAreMemoryManagement); //磁盘提醒
            }
        }

        /// <summary>
        /// 定时器事件处理函数
        /// </summary>
        private void DoTimer(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a pool thread, and a tick that comes while a run is still in
            // progress does nothing rather than wait.
            if (!IsZipProjecting)
            {
                bool isExitProject = false;
                // Timer runs use the backup extension, so the archive gets a timestamped name and
                // a backup record, with no callback, no progress view and isSystemAutoBackup set
                // to true; the ref result is discarded.
                ZipProject(ProjectBackupService.Current.ProjectBackupDirPath, Entity.Constant.Variable.BackupProjectExtension, _currentProjectFile, null, ref isExitProject, true);
            }
        }
        /// <summary>
        /// 压缩文件(仅限无密码项目压缩备份||离开工程进行工程的剪切压缩操作)
        /// </summary>
        /// <param name="destPath">压缩文件存放目录路径</param>
        /// <param name="@extension">压缩文件后缀名</param>
        /// <param name="currentProjectFile">当前项目文件全路径</param>
        /// <param name="asyncCallback">异步回调函数</param>
        /// <param name="isExistProject">返回外界是否有该工程备份</param>
        /// <param name="isSystemAutoBackup">设置是否有系统自行备份</param>
        /// <param name="isProcessView">是否有进度条界面显示</param>
        public void ZipProject(string destPath, string @extension, string currentProjectFile, AsyncCallback asyncCallback, ref bool isExistProject, bool isSystemAutoBackup = false, bool isProcessView = false)
        {

            //是否正在备份
            IsZipProjecting = true;

            string message = string.Empty;
            if (Directory.Exists(destPath) == false)
            {
                Directory.CreateDirectory(destPath);
            }
            // Only the backup extension makes a backup. The archive name becomes the project name,
            // a dash and a yyyyMMdd_HHmmss stamp, and a record is saved. Any other extension uses
            // the bare project name and saves no record.
            bool isBackup = @extension == Variable.BackupProjectExtension;

            //当前项目操作名称
            string projectName = Path.GetFileNameWithoutExtension(currentProjectFile);
            //临时目录存放路径
            string tempDir = Variable.TempFloder + "/" + projectName;
            //查询当前时间为压缩文件命名
            DateTime currentTime = DateTime.Now;
            //目标文件存放目录
            string destFileName = isBackup ? string.Format("{0}-{1}", projectName, currentTime.ToString("yyyyMMdd_HHmmss")) : projectName;
            //目标文件全路径
            string destFilePath = Path.Combine(destPath, string.Format("{0}{1}", destFileName, @extension));
            // If the service reports that the target path exists, the run ends here with the flag
            // released and isExistProject set. isExistProject is never set back to false, so
            // callers must set it before the call.
            if (ProjectBackupService.Current.ExistProjectBackupPath(destFilePath))
            {
                //有了同名的备份工程   结束
                IsZipProjecting = false;
                isExistProject = true;
                message = AppLanguage.ListDictionary.Main.BackProjectExist;
                if (isProcessView)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warn, message);
                }
                return;
            }

            //查询是否已树达到最大备份数量
            if (ProjectBackupService.Current.IsMaxBackupCount(currentProjectFile))
            {
                // At the limit, older backups are removed before the new archive is written.
                ProjectBackupService.Current.DeleteOldBackupAndFile(currentProjectFile);
                PmLogFactory.Instance.Debug(string.Format("参照系统配置自动备份数量（{0}个）,自动删除超出备份的工程,工程：{1}", ProjectBackupService.Current.MaxBackupCount, currentProjectFile));
                System.Threading.Thread.Sleep(50);
            }

            // The copied folder comes from the file stored by SetCurrentProjectFile.
            // currentProjectFile only feeds the archive name, the count check, the messages and
            // the record.
            string projectRootPath = Path.GetDirectoryName(_currentProjectFile);
            SharpCompressHelper zipHelper = new SharpCompressHelper();
            ZipProgressView processView = null;
            try
            {
                //项目文件总数
                int total = FileHelper.GetFilesCount(new DirectoryInfo(projectRootPath));

                // A leftover temp copy from an earlier run is removed, so the archive holds only
                // the current files.
                if (Directory.Exists(tempDir))
                {
                    //如果临时目录存在,将临时目录的内容删除掉
                    ProjectOper.DeleteDir(tempDir);
                }

                //压缩解压进度条窗口
                if (isProcessView)
                {
                    // Progress is counted in files, with the maximum set to the project folder's
                    // file count.
                    processView = WindowsLoadManager.CreateWindow<ZipProgressView>();
                    //打开进度条
                    processView.ViewModel.MaxProgress = total;
                    processView.ViewModel.CurProgress = 0;
                    processView.ViewModel.TitleContent = AppLanguage.ListDictionary.Main.ZipTitleConten;
                    processView.ViewModel.MessageContent = AppLanguage.ListDictionary.Main.ZipMessageHead + Path.GetFileNameWithoutExtension(currentProjectFile);
                    processView.IsInProgress = true;
                    // Show does not block, so the copy and compression start while the window is
                    // open.
                    processView.Show();//这里不会阻塞
                }

                //请求压缩文件复制临时工程文件
                FileHelper.CopyDir(projectRootPath, tempDir);

                //请求
                if (isProcessView)
                {
                    // Progress events come from the pool thread and are marshalled to the UI. The
                    // window closes and the success box appears only when the reported progress
                    // equals the file count exactly.
                    zipHelper.ProcessEvent += new SharpCompressHelper.ZipProcess((obj, e) =>
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            processView.ViewModel.CurProgress = e.Process;
                            if (processView.ViewModel.CurProgress == processView.ViewModel.MaxProgress)
                            {
                                processView.IsInProgress = false;
                                processView.Close();
                                PmShowBox.ShowConfirmBox(MessageBoxType.Warn, AppLanguage.ListDictionary.Main.BackProjectSucess);
                            }
                        }));
                    });
                }
                // Compression runs through a delegate's BeginInvoke on a pool thread, so this
                // method returns before the archive is written and asyncCallback fires after. A
                // failure there is logged and closes a still open progress view; the flag is
                // released either way.
                new Action<string>(t =>
                {
                    try
                    {
                        var result = zipHelper.CompressDirectory(tempDir, destFilePath);
                        PmLogFactory.Instance.Debug("备份成功:" + destFilePath);

                        //记录到信息文件中
                        if (result > 0 & isBackup)
                        {
                            // A record is written only when CompressDirectory returns a positive
                            // value and the extension is the backup one; the & operator evaluates
                            // both sides.
                            ProjectBackupService.Current.SaveProjectBackup(new ProjectBackupInfo()
                            {
                                CreateDate = currentTime,
                                IsSystemAutoCreate = isSystemAutoBackup,
                                ProjectPath = currentProjectFile,
                                ProjectBackupName = destFileName,
                                ProjectBackupPath = destFilePath
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        PmLogFactory.Instance.Error("备份失败" + currentProjectFile, ex);
                        // The progress view is closed on the UI thread only if it is still open,
                        // and no box is shown for this failure.
                        if (processView != null && processView.IsInProgress)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                processView.IsInProgress = false;
                                processView.Close();
                            }));
                        }
                    }
                    finally
                    {
                        // The flag is released whatever happened, which lets the next timer tick
                        // proceed.
                        IsZipProjecting = false;
                    }
                }).BeginInvoke(destFilePath, asyncCallback, total);
            }
            catch (Exception ex)
            {
                // Failures before the hand-off, such as in the file count, the temp cleanup or the
                // copy, land here and release the flag at once.
                IsZipProjecting = false;
                PmLogFactory.Instance.Error("备份失败" + currentProjectFile, ex);
                message = string.Format(AppLanguage.ListDictionary.Main.BackProjectFaild);
                if (isProcessView)
                {
                    processView?.Close();
                    // message was just set to the failure text, so this shows an Error box unless
                    // that text is empty.
                    PmShowBox.ShowConfirmBox(string.IsNullOrEmpty(message) ? MessageBoxType.Warn : MessageBoxType.Error,
                        string.IsNullOrEmpty(message) ? AppLanguage.ListDictionary.Main.BackProjectFaild : message);
                }
            }
        }

        /// <summary>
        /// Disposing the timer ends its ticks; the field keeps the disposed instance.
        /// </summary>
        public void Dispose()
        {
            if (_timer != null)
            {
                _timer.Dispose();
            }
        }
    }
}
