/*
 * Keeps a history of opened project files in an XML file, with an in-memory cache of every entry
 * for all users. GetProjectHistoryList refills the cache from the file. It returns one user's
 * entries newest first, one per project path, only for files that still exist, capped at a maximum
 * count. Save and Delete change the cache and then write the whole cache back on a background
 * task. A lock and a sequence number stop an older snapshot from replacing a newer one. The filter
 * setters return the shared Current instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ZL.Entity.Constant;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Library.XML;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    ///     项目历史记录业务类
    /// </summary>
    public class ProjectHistoryService
    {
        public static readonly string NoUserStatusIcon = "VeldeVo.ZL.Resources.Images.Project.project_no_login.png";
        public static readonly string IsCloudedStatusIcon = "VeldeVo.ZL.Resources.Images.Project.project_has_uploaded.png";
        public static readonly string UnCloudedStatusIcon = "VeldeVo.ZL.Resources.Images.Project.project_not_uploaded.png";
        private readonly XmlHandle _xmlHandle;
        private static ProjectHistoryService _instance;
        /// <summary>
        /// When empty, GetProjectHistoryList does not filter by user.
        /// </summary>
        private string UserNameFilter;
        /// <summary>
        /// Caps how many entries GetProjectHistoryList returns. Starts at 10 and is kept above zero
        /// by SetMaxCountFilter.
        /// </summary>
        private int MaxCountFilter;
        private List<ProjectHistoryInfo> _projectHistoryList;
        private readonly object _saveLock = new object();
        /// <summary>
        /// Numbers each write request in the order its snapshot was taken.
        /// </summary>
        private long _saveSequence;
        /// <summary>
        /// Sequence of the last snapshot written to the file. It is read and written only under
        /// _saveLock.
        /// </summary>
        private long _savedSequence;

        /// <summary>
        ///     项目历史记录业务类初始化
        /// </summary>
        public ProjectHistoryService()
        {
            UserNameFilter = string.Empty;
            MaxCountFilter = 10;
            _xmlHandle = new XmlHandle(OpenProjectHistoryFilePath);

            if (_projectHistoryList == null)
            {
                _projectHistoryList = new List<ProjectHistoryInfo>();
            }
            // Creates an empty file and disposes the returned stream so the handle is closed. A
            // null parse result from it is handled by GetProjectHistoryList.
            if (!File.Exists(OpenProjectHistoryFilePath))
            {
                File.Create(OpenProjectHistoryFilePath).Dispose();
            }
        }

        /// <summary>
        /// 当前系统实例
        /// </summary>
        public static ProjectHistoryService Current
        {
            get
            {
                // Created on first access and reused afterwards.
                return _instance ?? (_instance = new ProjectHistoryService());
            }
        }

        /// <summary>
        /// 打开项目历史记录文件
        /// </summary>
        private static string OpenProjectHistoryFilePath
        {
            get
            {
                return Variable.OpenProjectHistoryFilePath;
            }
        }

        /// <summary>
        /// 打开的方式。true为加载默认的项目，false为点击后继续请求权限
        /// </summary>
        public static bool IsLoadDefaultProject { get; set; }

        #region 设置条件

        /// <summary>
        ///     设置用户名过滤条件
        /// </summary>
        /// <param name="userNameFilter">用户名</param>
        /// <returns></returns>
        public ProjectHistoryService SetUserNameFilter(string userNameFilter)
        {
            UserNameFilter = userNameFilter;
            return Current;
        }
        /// <summary>
        ///     设置最大条数过滤条件
        /// </summary>
        /// <param name="maxCountFilter">最大条数</param>
        /// <returns></returns>
        public ProjectHistoryService SetMaxCountFilter(int maxCountFilter)
        {
            // Zero or negative values throw, and the previous limit stays in place.
            if (maxCountFilter <= 0)
            {
                throw new ArgumentException("最大条数必须是大于0的正整数");
            }
            MaxCountFilter = maxCountFilter;
            return Current;
        }
        #endregion 设置条件

        /// <summary>
        /// 从文件获取项目历史对象集合
        /// </summary>
        /// <returns></returns>
        public List<ProjectHistoryInfo> GetProjectHistoryList()
        {
            // The cache is refilled with every entry in the file, for all users, before filtering.
            // Save and Delete work on this cache; Save fills it through this method when it is
            // empty.
            _projectHistoryList.Clear();
            // Paths already taken. Because entries are sorted newest first, only the newest entry
            // for each path is kept, even across users when no user filter is set.
            var projectPaths = new List<string>();
            var projectHistoryList = _xmlHandle.Parse<ProjectHistoryList>(OpenProjectHistoryFilePath, false);
            if (projectHistoryList == null || projectHistoryList.ProjectHistoryInfoList == null)
            {
                // The cache stays empty here, so the next Save parses the file again.
                return new List<ProjectHistoryInfo>();
            }
            _projectHistoryList.AddRange(projectHistoryList.ProjectHistoryInfoList);
            var entities = projectHistoryList.ProjectHistoryInfoList;
            if (entities != null && !string.IsNullOrEmpty(UserNameFilter))
            {
                entities = entities.Where(i => UserNameFilter.Equals(i.CreateUser)).ToList();
            }
            entities = entities?.OrderByDescending(i => i.CreateHistoryDate).ToList();
            var result = new List<ProjectHistoryInfo>();
            foreach (var item in entities)
            {
                // Entries for missing files are skipped here but stay in the cache and in the
                // file. For example, A(day 3), A(day 1), B(day 2) with both files present gives
                // A(day 3), B(day 2).
                if (!projectPaths.Contains(item.ProjectPath) && File.Exists(item.ProjectPath))
                {
                    result.Add(item);
                    projectPaths.Add(item.ProjectPath);
                }

            }
            // The cap is applied after duplicates and missing files are removed, so up to
            // MaxCountFilter distinct existing projects are returned.
            return result.Take(MaxCountFilter).ToList();
        }

        /// <summary>
        /// 保存项目历史对象集合到文件历史记录
        /// </summary>
        /// <param name="projectHistoryInfo">需要保存的项目历史信息</param>
        public void SaveProjectHistory(ProjectHistoryInfo projectHistoryInfo)
        {
            if (projectHistoryInfo == null)
            {
                return;
            }
            // Loads the cache before the first change so the rewrite does not drop entries already
            // in the file.
            if (_projectHistoryList.Count == 0)
            {
                GetProjectHistoryList();
            }
            // An entry matches on both path and user, so the same project opened by two users
            // keeps two entries.
            var entity = _projectHistoryList.FirstOrDefault(i => i.ProjectPath == projectHistoryInfo.ProjectPath && i.CreateUser == projectHistoryInfo.CreateUser);
            if (entity == null)
            {
                _projectHistoryList.Add(projectHistoryInfo);
            }
            else
            {
                // Status 1 is never downgraded. A stored entry with status 1 keeps its icon and
                // status whatever the incoming status is.
                if (entity.ProjectStatus != 1 && projectHistoryInfo.ProjectStatus == 1)
                {
                    //永久项目覆盖
                    entity.ProjectIcon = projectHistoryInfo.ProjectIcon;
                    entity.ProjectStatus = projectHistoryInfo.ProjectStatus;
                }
                entity.CreateHistoryDate = projectHistoryInfo.CreateHistoryDate;
                // Moves the entry to the end of the list. The order in the file still comes from
                // the date sort in AsyncSaveProjectHistory.
                _projectHistoryList.Remove(entity);
                _projectHistoryList.Add(entity);
            }
            // Not awaited. The caller returns before the file is written.
            AsyncSaveProjectHistory();
        }

        /// <summary>
        /// 删除项目历史对象集合到文件历史记录
        /// </summary>
        /// <param name="projectHistoryInfo">需要删除的项目历史信息</param>
        public void DeleteProjectHistory(ProjectHistoryInfo projectHistoryInfo)
        {
            DeleteProjectHistory(projectHistoryInfo.ProjectPath, projectHistoryInfo.CreateUser);
        }

        /// <summary>
        /// 删除项目历史对象集合到文件历史记录
        /// </summary>
        /// <param name="projectPath">项目文件的路径</param>
        /// <param name="userName">删除项目的用户名</param>
        public void DeleteProjectHistory(string projectPath, string userName)
        {
            if (string.IsNullOrEmpty(projectPath))
            {
                return;
            }
            if (_projectHistoryList == null)
            {
                _projectHistoryList = new List<ProjectHistoryInfo>();
            }
            // The cache is not loaded here, so if it is still empty nothing is removed and the
            // file is left as it is.
            if (_projectHistoryList.RemoveAll(i => i.ProjectPath == projectPath && i.CreateUser == userName) > 0)
            {
                AsyncSaveProjectHistory();
            }
        }

        /// <summary>
        /// 异步保存项目历史记录
        /// </summary>
        /// <returns></returns>
        private async Task<bool> AsyncSaveProjectHistory()
        {
            // The whole cache, for every user, is copied sorted newest first and written back,
            // replacing the file contents. An older copy never overwrites a newer one.
            var list = _projectHistoryList.OrderByDescending(i => i.CreateHistoryDate).ToList();
            // Incremented after the snapshot is taken, on the calling thread, so a higher number
            // always means a later snapshot.
            var sequence = Interlocked.Increment(ref _saveSequence);
            return await Task.Run(() =>
            {
                lock (_saveLock)
                {
                    // If saves 5 and 6 are queued and 6 takes the lock first, _savedSequence
                    // becomes 6 and save 5 is skipped.
                    if (sequence > _savedSequence)
                    {
                        _xmlHandle.Save(OpenProjectHistoryFilePath,
                                new ProjectHistoryList
                                {
                                    ProjectHistoryInfoList = list
                                });
                        _savedSequence = sequence;
                    }
                }
                // Returns true whether the snapshot was written or skipped.
                return true;
            });
        }
    }
}
