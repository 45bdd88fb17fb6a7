/*
 * Keeps an in-memory list of project backup records, loaded from an XML file when the shared
 * instance is first created. Adding or removing a record rewrites that file in the background.
 * IsMaxBackupCount and DeleteOldBackupAndFile together cap how many backups a project keeps for
 * the current day. Each save takes a copy of the list, sorted newest first, on the calling thread.
 * A version counter lets a queued write that a newer request has overtaken skip its write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Library.XML;

namespace VeldeVo.ZL.Bussiness
{
    public  class ProjectBackupService
    {
        #region 属性

        /// <summary>
        /// The constructor reads the XML file, so the first access to Current does file I/O.
        /// </summary>
        public static ProjectBackupService Current => 
            _instance ?? (_instance = new ProjectBackupService());

        private string ProjectBackupFilePath => Variable.ProjectBackupFilePath;

        private string SysDefaultBackupDirPath => Variable.SystemBackupFolderPath;

        private readonly XmlHandle _xmlHandle;

        private static ProjectBackupService _instance;

        private static readonly object SaveLock = new object();

        /// <summary>
        /// Every save request increments this counter, and a queued write compares its own number
        /// against it to see whether a newer save was requested.
        /// </summary>
        private static long _saveVersion;

        private int _maxBackupCount;
        public int MaxBackupCount => _maxBackupCount;

        /// <summary>
        /// 检测指定工程的备份文件是否已满
        /// 如果备份文件个数达到最大默认只保留3个之前旧的备份文件的就要删除，注意只判断当天的备份文件
        /// </summary>
        /// <param name="projectPath"></param>
        /// <returns></returns>
        public bool IsMaxBackupCount(string projectPath)
        {
            // Today's records for one project cannot outnumber the whole list, so this shortcut
            // gives the same result as the filter below. For example, with a max of 3 and two
            // records in total, it returns false without filtering.
            if (_projectBackupList == null || _projectBackupList?.Count < _maxBackupCount)
            {
                return false;
            }
            var today = DateTime.Today;
            // Counts this project's records dated today or later. With a max of 3 and three of
            // today's records for the path it returns true, while records from yesterday do not
            // count.
            return _projectBackupList.Where(i =>
                i.CreateDate.Date >= today && i.ProjectPath == projectPath).Count() >= _maxBackupCount;
        }


        /// <summary>
        /// 工程的菜单备份目录文件
        /// </summary>
        private static string _projectBackupDirPath;
        public string ProjectBackupDirPath
        {
            get
            {
                // The constructor sets the default flag to true, so a folder given to
                // SetProjectBackupDirPath is only returned once IsDefultBackupDir is set to false.
                if (!IsDefultBackupDir)
                {
                    return _projectBackupDirPath;
                }
                return SysDefaultBackupDirPath;
            }
            private set => _projectBackupDirPath = value;
        }

        private List<ProjectBackupInfo> _projectBackupList;

        /// <summary>
        /// 是否使用默认的备份文件菜单目录
        /// </summary>
        private bool _isDefultBackupDir;

        public bool IsDefultBackupDir
        {
            get => _isDefultBackupDir;
            set => _isDefultBackupDir = value;
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectBackupService()
        {
            _maxBackupCount = 3;
            _isDefultBackupDir = true;
            // The handle must exist before the next line, because GetAllProjectBackupList reads
            // through it.
            _xmlHandle = new XmlHandle(ProjectBackupFilePath);
            _projectBackupList = GetAllProjectBackupList();
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 设置默认只备份的个数
        /// </summary>
        /// <param name="maxBackupCount"></param>
        /// <returns></returns>
        public ProjectBackupService SetMaxBackupCount(int maxBackupCount)
        {
            // Zero and negative counts are rejected. The method returns the shared Current
            // instance for chaining, not necessarily the instance it was called on.
            if (maxBackupCount <= 0)
            {
                throw new ArgumentException("备份个数必须大于0");
            }
            _maxBackupCount = maxBackupCount;
            return Current;
        }

        /// <summary>
        /// 设置工程的备份保存目录文件夹
        /// </summary>
        /// <param name="projectBackupDirPath"></param>
        /// <returns></returns>
        public ProjectBackupService SetProjectBackupDirPath(string projectBackupDirPath)
        {
            if (string.IsNullOrEmpty(projectBackupDirPath))
            {
                throw new ArgumentException("工程的备份目录文件夹不能为空");
            }
            _projectBackupDirPath = projectBackupDirPath;
            return Current;
        }

        /// <summary>
        /// 得到所有工程的备份文件信息列表
        /// </summary>
        /// <returns></returns>
        public List<ProjectBackupInfo> GetAllProjectBackupList()
        {
            var xmlHandle = _xmlHandle;

            var projectBackupList = xmlHandle.Parse<ProjectBackupList>(ProjectBackupFilePath,false);
            // A missing or empty parse result becomes an empty list, so callers and the
            // constructor never receive null.
            if (projectBackupList == null || projectBackupList.ProjectBackupInfoList == null)
            {
                return new List<ProjectBackupInfo>();
            }
            return projectBackupList?.ProjectBackupInfoList ?? new List<ProjectBackupInfo>();
        }

        /// <summary>
        /// 得到指定工程的备份文件信息列表
        /// </summary>
        /// <param name="projectPath"></param>
        /// <returns></returns>
        public List<ProjectBackupInfo> GetProjectBackupList(string projectPath)
        {
            // Reads the file again instead of using the in-memory list, so records whose
            // background save has not finished yet are left out.
            var bakList = GetAllProjectBackupList()?.Where(i=>i.ProjectPath==projectPath).ToList();
            return bakList ?? new List<ProjectBackupInfo>();
        }

        /// <summary>
        /// 存储工程的备份信息
        /// </summary>
        public void SaveProjectBackup(ProjectBackupInfo projectBackupInfo)
        {
            // Records without a project path are dropped silently.
            if (projectBackupInfo == null || string.IsNullOrEmpty(projectBackupInfo.ProjectPath))
            {
                return;
            }
            if (_projectBackupList == null )
            {
                _projectBackupList = new List<ProjectBackupInfo>();
            }          
            // A backup path already in the list is neither added again nor saved again.
            if (!ExistProjectBackupPath(projectBackupInfo.ProjectBackupPath))
            {
                _projectBackupList.Add(projectBackupInfo);
                // Not awaited: the method returns at once and the file is written later.
                AsyncSaveProjectBackup();
            }
        }

        /// <summary>
        /// 判断备份文件路径是否已存在于备份信息中
        /// </summary>
        public bool ExistProjectBackupPath(string projectBackupPath)
        {
            // Relies on the list being non-null, which the constructor guarantees.
            return _projectBackupList.FirstOrDefault(i => i.ProjectBackupPath == projectBackupPath) != null;
        }

        /// <summary>
        /// 删除工程的备份信息
        /// </summary>
        public void DeleteProjectBackup(string projectBackupPath)
        {
            if (string.IsNullOrEmpty(projectBackupPath))
            {
                return;
            }
            if (_projectBackupList == null)
            {
                return;
            }
            var projectbackup = _projectBackupList.FirstOrDefault(i => i.ProjectBackupPath == projectBackupPath);
            if (projectbackup != null)
            {
                _projectBackupList.Remove(projectbackup);
                AsyncSaveProjectBackup();
            }
        }

        /// <summary>
        /// 删除最旧的备份文件
        /// 考虑到是当前工程当天的备份文件数量达到最大限制时执行这项功能
        /// </summary>
        /// <param name="projectPath"></param>
        public void DeleteOldBackupAndFile(string projectPath)
        {
            // Picks this project's oldest record by CreateDate on any day, not only today.
            var backupInfo = _projectBackupList.Where(i=>i.ProjectPath==projectPath)
                .OrderBy(i => i.CreateDate).FirstOrDefault();

            if (backupInfo != null)             
            {
                _projectBackupList.Remove(backupInfo);
                // The record is removed even when its file is already gone.
                if (File.Exists(backupInfo.ProjectBackupPath))
                {
                    File.Delete(backupInfo.ProjectBackupPath);
                }                               
                AsyncSaveProjectBackup();
            }
        }

        #endregion

        #region 私有
        private async Task<bool> AsyncSaveProjectBackup()
        {
            // The list is copied on the calling thread; the write runs on a thread-pool thread,
            // one at a time, and only the latest copy is written.
            //按时间降序排序之后保存
            var snapshot = _projectBackupList.OrderByDescending(i => i.CreateDate).ToList();
            // For example, two quick saves take versions 5 and 6. If the task for 5 gets the lock
            // after 6 was taken, it returns without writing, and task 6 writes the newer copy.
            var version = Interlocked.Increment(ref _saveVersion);
            return await Task.Run(() =>
            {
                try
                {
                    // The lock keeps writes to the file one at a time, so two snapshots are never
                    // written to it at once.
                    lock (SaveLock)
                    {
                        if (version != Interlocked.Read(ref _saveVersion))
                        {
                            return true;
                        }
                        _xmlHandle.Save(ProjectBackupFilePath, new ProjectBackupList()
                        {
                            ProjectBackupInfoList = snapshot
                        });
                    }
                    PmLogFactory.Instance.Debug($"异步保存工程的备份信息{ProjectBackupFilePath}");
                    return true;
                }
                catch (Exception ex)
                {
                    // Failures are only logged, and false is returned; the callers do not await
                    // this task, so they never see the result.
                    PmLogFactory.Instance.Debug($"异步保存工程的备份信息失败{ProjectBackupFilePath}: {ex}");
                    return false;
                }
            });
        }

        #endregion       


    }

}
