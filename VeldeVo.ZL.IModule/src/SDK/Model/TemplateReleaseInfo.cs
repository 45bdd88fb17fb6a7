namespace VeldeVo.ZL.IModule.SDK.Model
{
    /// <summary>
    /// 表示模板的发布信息
    /// </summary>
    public class TemplateReleaseInfo
    {
        /// <summary>
        /// 获取或设置模板版本
        /// </summary>
        public string packVersion { get; set; }
        /// <summary>
        /// 获取或设置发布日期
        /// </summary>
        public string publishDate { get; set; }
        /// <summary>
        /// 获取或设置发布内容
        /// </summary>
        public string publishContent { get; set; }
    }
}
