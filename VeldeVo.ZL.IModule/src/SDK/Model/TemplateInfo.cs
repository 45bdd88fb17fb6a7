namespace VeldeVo.ZL.IModule.SDK.Model
{
    /// <summary>
    /// 表示模板的基本信息
    /// </summary>
    public class TemplateInfo
    {
        /// <summary>
        /// 获取或设置模板区域名称
        /// </summary>
        public string areaName { get; set; }
        /// <summary>
        /// 获取或设置模板区域Id
        /// </summary>
        public string areaId { get; set; }
        /// <summary>
        /// 获取或设置模板规范名称
        /// </summary>
        public string specName { get; set; }
        /// <summary>
        /// 获取或设置模板规范Id
        /// </summary>
        public string specId { get; set; }
        /// <summary>
        /// 获取或设置模板Id
        /// </summary>
        public string packId { get; set; }
        /// <summary>
        /// 获取或设置模板名称
        /// </summary>
        public string packName { get; set; }
        /// <summary>
        /// 获取或设置模板Guid
        /// </summary>
        public string packGuid { get; set; }
        /// <summary>
        /// 获取或设置模板版本
        /// </summary>
        public string packVersion { get; set; }
        /// <summary>
        /// 获取或设置题数
        /// </summary>
        public string numberCount { get; set; }
    }
}
