/*
 * Static process-wide holder for the client's shared state: the active configuration, the login
 * Session, a file operation task manager and sub-project configuration, both created on first use,
 * the dispatcher for UI work, and user and friend list queries. SetClientConfigName must run
 * before CloudClientConfig is read, because the property stays null until then. UserList stays
 * null until ReloadUserList has been called. FriendList requires a logged-in Session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.CloudClient.Model;
using CloudCommon = VeldeVo.CloudCommon;
using System.Threading;
using VeldeVo.Common.Extension;
using System.Windows;
using VeldeVo.Log;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using System.Windows.Threading;

namespace VeldeVo.CloudClient.BLL
{
    public static class GlobalClientObject
    {
        /// <summary>
        /// Chooses which dispatcher TaskDispatcher returns; the caller sets it.
        /// </summary>
        public static bool IsCloudAcessDll = false;//用于判断当前是否为cloudaccess.dll调用

        /// <summary>
        /// Null until ReloadUserList runs; after that the query runs once, on the first read of
        /// Value.
        /// </summary>
        private static Lazy<List<ManagementUser>> _UserList;
        /// <summary>
        /// Overwritten on every FriendList read, so it only mirrors the latest query.
        /// </summary>
        private static List<ManagementUser> _FriendList;
        public static void SetClientConfigName(string strConfigFileName)
        {
            PmLog.Instance.Warn(typeof(GlobalClientObject), "Invoke GlobalClientObject.SetClientConfigName,strConfigFileName:{0}", strConfigFileName);
            // The constructor loads the file and resolves the paths, so the global is only
            // replaced with a finished instance; code that read the old instance keeps it.
            CloudClientConfig cloudClientConfig = new CloudClientConfig(strConfigFileName);
            CloudClientConfig = cloudClientConfig;
        }
        /// <summary>
        /// 客户端全局配置
        /// </summary>
        public static CloudClientConfig CloudClientConfig { get; set; }

        /// <summary>
        /// In the DLL case this returns the calling thread's dispatcher, which WPF creates for that
        /// thread if it has none; otherwise a WPF Application must exist, or Application.Current is
        /// null.
        /// </summary>
        public static Dispatcher TaskDispatcher
        {
            get
            {
                //在CloudAccess.dll中不能直接用Current，因为dll中是EXE新起的线程
                //====这里直接返回调用者的Dispatcher（调用线程必须是STA线程）
                if (IsCloudAcessDll) return Dispatcher.CurrentDispatcher;
                else return Application.Current.Dispatcher;
            }
        }
        static FileOperateTaskMan _fileOperateTaskMan = null;

        /// <summary>
        /// Created on the first access and returned on every later access.
        /// </summary>
        private static FileOperateTaskMan GetPmFileOperateTaskMan()
        {
            if (_fileOperateTaskMan != null) return _fileOperateTaskMan;
            _fileOperateTaskMan = new FileOperateTaskMan();
            return _fileOperateTaskMan;
        }
        
        /// <summary>
        /// 文件操作任务队列管理器
        /// </summary>
        public static FileOperateTaskMan FileOperateTaskMan
        {
            get { return GetPmFileOperateTaskMan(); }
        }
        /// <summary>
        /// 全部上传是否允许开始
        /// </summary>
        static bool _uploadAllBegin=true;
        private static bool GetuploadAllBeginn()
        {
            return _uploadAllBegin;
        }
        /// <summary>
        /// Read-only view of a flag that starts as true.
        /// </summary>
        public static bool ISUploadAllBegin
        {
            get { return GetuploadAllBeginn();}
        }
        /// <summary>
        /// 全部下载是否允许开始
        /// </summary>
        static bool _downloadAllBegin = true;
        private static bool GetdownloadAllBeginn()
        {
            return _downloadAllBegin;
        }
        public static bool ISDownloadAllBegin
        {
            get { return GetdownloadAllBeginn(); }
        }

        #region 子项目相关
        static SubProjectConfig _subProjectConfig = null;
        /// <summary>
        /// The first call builds the config from the DLL path; later calls return that same
        /// instance.
        /// </summary>
        public static SubProjectConfig GetSubProjectConfig()
        {
            var dllPath = CloudCommon.CloudCommonFun.GetDllPath();

            if (_subProjectConfig != null) return _subProjectConfig;
            _subProjectConfig = new SubProjectConfig(dllPath);
            return _subProjectConfig;
        }

        public static SubProjectConfig SubProjectConfig
        {
            get { return GetSubProjectConfig(); }
        }
        #endregion

        #region 管理用户相关
        public static Visibility IsAdmin
        {
            get
            {
                // Gives Collapsed when there is no session or no user, or when IsAdmin is not
                // true, so bindings hide admin UI by default.
                return Session?.CurrentLoginUser?.IsAdmin == true ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 【客户端登录Session】this Session 全局session
        /// </summary>
        public static Session Session = null;
        #endregion
        /// <summary>
        /// 重新初始化魔方客户端
        /// </summary>
        public static void ReinitHttpClient()
        {
            WebApiAgencyBase.InitHttpClient();
        }

        /// <summary>
        /// Handlers are stored on WebApiAgencyBase's Unauthorized event; this only forwards adding
        /// and removing them.
        /// </summary>
        public static event EventHandler UnauthorizedEvent
        {
            add { WebApiAgencyBase.Unauthorized += value; }
            remove { WebApiAgencyBase.Unauthorized -= value; }
        }

        #region
        private static List<ManagementUser> GetUserList()
        {
            int count;
            // An empty query object is passed, and the total count is discarded.
            return UserBll.Instance.GetUserSource(new mCloudUserExt(), out count);
        }

        public static Lazy<List<ManagementUser>> UserList
        {
            get { return _UserList; }
        }

        /// <summary>
        /// Replaces the Lazy, so the next Value read queries the server again; older references to
        /// the previous Lazy still return the old list.
        /// </summary>
        public static Lazy<List<ManagementUser>> ReloadUserList()
        {
            _UserList = null;
            _UserList = new Lazy<List<ManagementUser>>(GetUserList, LazyThreadSafetyMode.ExecutionAndPublication);
            return _UserList;
        }
        public static List<ManagementUser> GetUserList(int coid,string cono)
        {
            // Filters by company id and number with Version 1; the count is discarded as well.
            var userQuery = new mCloudUserExt()
            {
                CoId=coid,
                CoNo=cono,
                Version=1
            };

            int count = 0;
            return UserBll.Instance.GetUserSource(userQuery, out count);
        }

        public static List<ManagementUser> GetFriendApplyList(string[] mids)
        {
            // Returns null when the friend service returns null, rather than an empty list.
            return FriendBLL.Instance.GetFriendApplyList(mids)?.Select(x => x.Cast<ManagementUser>()).ToList();
        }

        public static List<ManagementUser> FriendList
        {
            get
            {
                // Calls the service on every read and throws if Session or CurrentLoginUser is
                // null.
                List<mCloudUserExt> friends= FriendBLL.Instance.GetFriendList(Session.CurrentLoginUser.UserGuid);
                _FriendList= friends?.Select(x => x.Cast<ManagementUser>()).ToList();
               
                return _FriendList;
            }
        }
        #endregion
    }
}
