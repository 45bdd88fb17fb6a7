namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// eProjectLogType gives the level a log entry belongs to. eProjectLogSubType gives the
    /// operation itself.
    /// </summary>
    public enum eProjectLogType
    {
        /// <summary>
        /// 项目级日志
        /// </summary>
        Project=0,
        /// <summary>
        /// 工程级日志
        /// </summary>
        SubProject=1,
        /// <summary>
        /// 文件级日志
        /// </summary>
        ProjectDocument=2
    }
}
