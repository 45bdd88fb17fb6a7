namespace VeldeVo.Common.CloudLink.Controls
{
    /// <summary>
    /// 首次用户登录同步类型
    /// </summary>
    public enum SyncCommandType
    {
        /// <summary>
        /// 云同步
        /// </summary>
        CloudSync = 0,
        /// <summary>
        /// 下载附件
        /// </summary>
        DownloadFile = 1,
        /// <summary>
        /// 下载工程
        /// </summary>
        DownloadProject = 2,
        /// <summary>
        /// 下载工程照片
        /// </summary>
        DownloadProjectPhoto = 3,
        /// <summary>
        /// 信息同步
        /// </summary>
        InfoSynchro = 4,
        /// <summary>
        /// 模型跟随
        /// </summary>
        UploadModelFile = 5
    }
}
