using System;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudCommon.Model
{
    [Serializable]
    public class mSysLogExt : mSysLog
    {
    }

    /// <summary>
    /// 组织机构（部门）
    /// </summary>
    [Serializable]
    public class mOrg : ICastable
    {
        public int? departmentId { get; set; }
        public string coid { get; set; }
        public string cono { get; set; }
        public ZZDepartmentStatus status { get; set; }
        public int? orderNum { get; set; }
    }

    [Serializable]
    public class mOrgExt : mOrg, ISerizlizeUrl
    {
        public int? PageSize { get; set; }
    }

    /// <summary>
    /// 上传中临时占用的项目空间
    /// </summary>
    [Serializable]
    public class mTempFileExt
    {
        public Guid? OperateID { get; set; }
        public Guid? ProjectID { get; set; }
        public Guid? SubProjectId { get; set; }
        public long? FileSize { get; set; }
        public string FileBucket { get; set; }
        public string FileKey { get; set; }
        public int? TempType { get; set; }
        public int? Source { get; set; }
        public DateTime? AddTime { get; set; }
    }

    /// <summary>
    /// 问题反馈
    /// </summary>
    [Serializable]
    public class mProblem
    {
        public string subName { get; set; }
        public string contact { get; set; }
        public string Email { get; set; }
        public string description { get; set; }
        public string searchValue { get; set; }
        public int? CurPage { get; set; }
        public int? PageSize { get; set; }
        public int? OrderBy { get; set; }
    }

    /// <summary>
    /// 服务端下发的客户端刷新设置
    /// </summary>
    [Serializable]
    public class mServerConfig
    {
        public bool EnablePolling { get; set; }
        public bool EnableHeartCheck { get; set; }
        public int PollingIntervalSec { get; set; }
        public int RefreshIntervalSec { get; set; }
        public int HeartIntervalSec { get; set; }
    }

    /// <summary>
    /// 软件、视频、资讯列表所在的网站及其接口
    /// </summary>
    [Serializable]
    public class mBimUrl
    {
        public string bimVipUrl { get; set; }
        public string softApi { get; set; }
        public string videoApi { get; set; }
        public string newsApi { get; set; }
    }

    /// <summary>
    /// 软件信息（软件列表接口）
    /// </summary>
    [Serializable]
    public class jalveZoImformation
    {
        public string softKey { get; set; }
        public string edition { get; set; }
        public string downUrl { get; set; }
        public string Img { get; set; }
    }

    /// <summary>
    /// 视频信息（视频列表接口）
    /// </summary>
    [Serializable]
    public class jalveZoVideoImformation
    {
        public string Img { get; set; }
    }

    /// <summary>
    /// 资讯信息（资讯列表接口）
    /// </summary>
    [Serializable]
    public class jalveZoNewsImformation
    {
    }
}
