namespace VeldeVo.Common.CloudLink.Data
{
    /// <summary>
    /// 下载状态的枚举
    /// </summary>
   public enum DownloadState
    {
        /// <summary>
        /// Success is the first member, so it is the default value.
        /// </summary>
        Success,
        Error,
        /// <summary>
        /// 失败，只有信息补充界面才用到
        /// </summary>
        Failed
    }
}
