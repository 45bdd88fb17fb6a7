namespace VeldeVo.Common.CloudLink.CloudSync
{
    /// <summary>
    /// 平台交互命令
    /// </summary>
    public enum SyncCommond
    {
        /// <summary>
        /// 同步开始，关闭工程
        /// </summary>
        [System.ComponentModel.Description("同步开始，关闭工程")]
        CloseProject = 0,
        /// <summary>
        /// 同步结束，打开工程
        /// </summary>
        [System.ComponentModel.Description("同步结束，打开工程")]
        OpenProject = 1,
        /// <summary>
        /// 同步开始（不用关闭工程）
        /// </summary>
        [System.ComponentModel.Description("同步开始（不用关闭工程）")]
        StartSync = 2,
        /// <summary>
        /// 同步结束（不用关闭工程）
        /// </summary>
        [System.ComponentModel.Description("同步结束（不用关闭工程）")]
        FinishSync = 3,
        /// <summary>
        /// 取消同步
        /// </summary>
        [System.ComponentModel.Description("取消同步")]
        CancleSync = 4,
        /// <summary>
        /// 平台插件对上面几个命令的称呼：准备上传（关闭工程）、上传完成（打开工程）、开始上传
        /// </summary>
        Default = CloseProject,
        UploadAuthority = OpenProject,
        upload = StartSync
    }
}
