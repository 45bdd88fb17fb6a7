namespace VeldeVo.ZL.Service.Configuration
{
    /// <summary>
    /// 表格组件的配置
    /// </summary>
    public static class CellConfigService
    {
        private static readonly CellComponentConfig _config = new CellComponentConfig();

        public static CellComponentConfig Config
        {
            get { return _config; }
        }
    }

    public class CellComponentConfig
    {
        /// <summary>
        /// 后台读写表格文件时使用的表格组件（IPMCell 的注册名）
        /// </summary>
        public string CellBaseOper { get; set; } = "Default";
    }
}
