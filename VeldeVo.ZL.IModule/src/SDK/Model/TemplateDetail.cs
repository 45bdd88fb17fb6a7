namespace VeldeVo.ZL.IModule.SDK.Model
{
    /// <summary>
    /// 云模板列表中的一行：模板基本信息加上下载与授权状态
    /// </summary>
    public class TemplateDetail : TemplateInfo
    {
        /// <summary>
        /// 下载状态（DownloadStateType 的值）
        /// </summary>
        public int downloadStateType { get; set; }

        /// <summary>
        /// 授权状态（AuthorizeStateType 的值）
        /// </summary>
        public int authorizeStateType { get; set; }

        /// <summary>
        /// 是否选中下载
        /// </summary>
        public bool Selected { get; set; }
    }
}
