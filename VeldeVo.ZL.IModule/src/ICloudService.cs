using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.IModule.Model;
using System.Collections.Generic;

namespace VeldeVo.ZL.IModule
{
    /// <summary>
    /// 同步进度
    /// </summary>
    public delegate void SyncProgressEvent(string stage, double totalProgress, double currProgress);
    /// <summary>
    /// The reason text is passed to subscribers as the event argument.
    /// </summary>
    public delegate void LogoutEventDelegate(string reason);

    /// <summary>
    /// 项目云服务接口
    /// </summary>
    public interface ICloudService
    {
        #region 账号

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="pwdHasEncode">密码是否已经加密</param>
        bool Login(string userNo, string userPwd, bool pwdHasEncode, out string msg);

        /// <summary>
        /// 退出登录
        /// </summary>
        void Logout();

        /// <summary>
        /// 退出登录事件
        /// </summary>
        event LogoutEventDelegate LogoutEvent;

        /// <summary>
        /// 获取用户空间
        /// </summary>
        UserSpace GetUserSpace();

        /// <summary>
        /// 获取用户信息
        /// </summary>
        UserInfo GetUserInfo();

        /// <summary>
        /// 是否已登陆
        /// </summary>
        bool IsLogined { get; }

        /// <summary>
        /// 是否存在网络
        /// </summary>
        bool HasNet { get; }

        #endregion

        #region 项目

        /// <summary>
        /// 获取项目列表
        /// </summary>
        List<ProjectInfo> GetProjectList();

        /// <summary>
        /// 检测项目变更
        /// </summary>
        CloudUpdateStatus CheckUpdate(IProjectMge project);

        /// <summary>
        /// 检测是否存在网络
        /// </summary>
        bool CheckNet();

        /// <summary>
        /// 开始同步
        /// </summary>
        CloudUpdateStatus StartSync(IProjectMge project, string tmpProjectPath, out string msg);

        /// <summary>
        /// 同步委托事件
        /// </summary>
        event SyncProgressEvent SyncEvent;

        /// <summary>
        /// 下载云项目
        /// </summary>
        bool DownloadProject(string tmpProjectPath, ProjectInfo projectInfo, out string msg);

        #endregion

        /// <summary>
        /// 删除云项目
        /// </summary>
        bool DeleteProject(int pjId);
    }
}
