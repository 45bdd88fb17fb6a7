namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// 浏览器类型
    /// </summary>
    public enum BrowserType : short
    {
        /// <summary>
        /// 表格阅读器
        /// </summary>
        PmCellViewer = 0,

        /// <summary>
        /// Pdf阅读器
        /// </summary>
        PmPdfViewer = 1,

        /// <summary>
        /// Word阅读器
        /// </summary>
        PmWordViewer = 2,

        /// <summary>
        /// 网页
        /// </summary>
        PmWebBrowser = 3,

        /// <summary>
        /// 文件查看器
        /// </summary>
        PmFileViewer = 4,
    }
}
