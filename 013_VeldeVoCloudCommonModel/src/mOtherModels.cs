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

    [Serializable]
    public class mBimUrl
    {
    }
}
