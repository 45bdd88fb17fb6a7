namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 软件各状态 
    /// </summary>
    public enum softVersinStaus : int
    {
        /// <summary>
        /// 还没安装
        /// </summary>
        tobeInstalled = 1,
        /// <summary>
        /// 需要更新
        /// </summary>
        toBeUpdated = 2,
        /// <summary>
        /// 已安装
        /// </summary>
        ready = 3,
        /// <summary>
        /// 继续下载
        /// </summary>
        continueDownload = 4,
        /// <summary>
        /// 下载正在安装
        /// </summary>
        installing = 5,
        /// <summary>
        /// 下载中
        /// </summary>
        downloading = 6,
        /// <summary>
        /// 下载完成
        /// </summary>
        downloaded = 7
    }
}
