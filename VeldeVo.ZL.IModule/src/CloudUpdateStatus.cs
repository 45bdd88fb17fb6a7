using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.IModule.Model;
using VeldeVo.ZL.IModule.SDK.Response;
using VeldeVo.ZL.IModule.SDK.Request;

namespace VeldeVo.ZL.IModule
{
    /// <summary>
    /// Fail is zero, so a default or unset status reads as a failure. OtherLoginedFail is a
    /// separate failure reported when another account is already logged in; callers testing only
    /// for Fail will miss it.
    /// </summary>
    public enum CloudUpdateStatus
    {
        /// <summary>
        /// 失败
        /// </summary>
        Fail = 0,
        /// <summary>
        /// 平台有，本地没有
        /// </summary>
        New,
        /// <summary>
        /// 只有上传
        /// </summary>
        OnlyUpload,
        /// <summary>
        /// 只有下载
        /// </summary>
        OnlyDown,
        /// <summary>
        /// 同步
        /// </summary>
        Sync,
        /// <summary>
        /// 不需要更新
        /// </summary>
        NoThing,
        /// <summary>
        /// 其他账户已登录！
        /// </summary>
        OtherLoginedFail,
        // The names the cloud service (028) returns for the same outcomes.
        Not = Fail,
        LocalNew = OnlyUpload,
        RemoteNew = OnlyDown,
        LocalAndRemoteNew = Sync,
        NoNew = NoThing,
        OtherLogin = OtherLoginedFail,
        NoNeed = NoThing,
        NewVersion = New,
        Faill = Fail,
        NetError = 7,
        GetKeyFolderFail = 8,
        SyncException = 9,
        NoLogin = 10,
    }
}
