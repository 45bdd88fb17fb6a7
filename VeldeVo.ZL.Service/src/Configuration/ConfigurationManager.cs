using VeldeVo.ZL.Service.Configuration.UserConfiguration;

namespace VeldeVo.ZL.Service.Configuration
{
    /// <summary>
    /// 配置文件管理
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// <para>Db配置</para>
        /// <para>Db Configuration</para>
        /// </summary>
        public static ISoftInfomation SoftInfomation
        {
            // Each accessor hands back the one shared instance, so the first call triggers that
            // instance's loading.
            get { return DbConfiguration.Instance; }
        }

        /// <summary>
        /// <para>软件环境配置文件</para>
        /// <para>Software Environment Configuration File</para>
        /// </summary>
        public static IEnvironment Environment
        {
            get { return CodeConfiguration.Instance; }
        }

        /// <summary>
        /// <para>字符串资源</para>
        /// <para>String resources</para>
        /// </summary>
        public static IStringResource StringResource
        {
            // Qualified with the namespace because the property's own name would otherwise shadow
            // the class.
            get { return Configuration.StringResource.Instance; }
        }

        /// <summary>
        /// 配置文件信息
        /// </summary>
        public static IConfigInfomation ConfigInfo
        {
            get { return ConfigInfomation.Instance;}
        }
    }
}
