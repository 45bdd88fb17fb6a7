/*
 * Provides the single LearnDataConfigService, built lazily by Current, together with its
 * LearnDataConfig. Because the constructor is private, Current is the only way to get an instance.
 * Construction loads the config from the user INI file when it exists, and uses InitSystemConfig
 * otherwise.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System.IO;

namespace VeldeVo.ZL.Service.Configuration.UserConfigService
{
    public class LearnDataConfigService
    {
        #region 单例构造函数

        private static LearnDataConfigService _instance;
        public static LearnDataConfigService Current
        {
            get { return _instance ?? (_instance = new LearnDataConfigService()); }
        }
        private LearnDataConfigService() { 
            // The field is declared below but has no initializer, so it is null at this point and
            // a config is always created.
            if (_config == null)
            {
                _config = new LearnDataConfig();
            }
            if (File.Exists(Variable.UserConfigIniFile))
            {
                _config.SetConfigData();
            }
            else
                _config.InitSystemConfig();
        } 

        #endregion
        private LearnDataConfig _config;
        public LearnDataConfig Config
        {
            get { return _config; }
        }

        /// <summary>
        /// Accepts null, in which case a later SaveConfigData writes nothing.
        /// </summary>
        public void ResetConfig(LearnDataConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// Writes the held config and returns Current so that calls can be chained.
        /// </summary>
        public LearnDataConfigService SaveConfigData()
        {
            if (_config != null)
                _config.SaveConfigData();
            return Current;
        }
    }
}
