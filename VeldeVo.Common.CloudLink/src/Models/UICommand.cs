namespace VeldeVo.Common.CloudLink.Models
{
    /// <summary>
    /// 界面命令
    /// </summary>
    public enum UICommand
    {
        /// <summary>
        /// 打开文件
        /// </summary>
        OpenFile,
        /// <summary>
        /// 平台插件对打开文件的称呼
        /// </summary>
        Open = OpenFile,
        /// <summary>
        /// 下载完成
        /// </summary>
        DownloadFinish,
        /// <summary>
        /// 开始同步
        /// </summary>
        StartSync,
        /// <summary>
        /// 结束同步
        /// </summary>
        FinishSync
    }
}
