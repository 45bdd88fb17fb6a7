/*
 * Keeps one shared EvaluateSummaryConfig behind the lazily created Current instance. The
 * constructor builds the config, then loads it from the user INI file if that file exists, or
 * calls InitSystemConfig if it does not. ResetConfig replaces the held object, and SaveConfigData
 * writes it back.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System.IO;

namespace VeldeVo.ZL.Service.Configuration.UserConfigService
{
    /// <summary>
    /// 结论总结评定配置图片显示数量
    /// </summary>
    public class EvaluateConfigService
    {
        private static EvaluateConfigService _instance;
        public static EvaluateConfigService Current
        {
            get { return _instance ?? (_instance = new EvaluateConfigService()); }
        }
        private EvaluateSummaryConfig _config;
        public EvaluateSummaryConfig Config
        {
            get { return _config; }
        }
        /// <summary>
        /// The constructor is public, so instances apart from Current can be created.
        /// </summary>
        public EvaluateConfigService()
        {
            if (_config == null)
            {
                _config = new EvaluateSummaryConfig();
            }
            if (File.Exists(Variable.UserConfigIniFile))
            {
                _config.SetConfigData();
            }
            else
                _config.InitSystemConfig();
        }

        /// <summary>
        /// A null argument is accepted, and SaveConfigData then writes nothing.
        /// </summary>
        public void ResetConfig(EvaluateSummaryConfig config)
        {
            _config = config;
        }

        public EvaluateConfigService SaveConfigData()
        {
            if (_config != null)
                _config.SaveConfigData();
            // Returns the shared Current instance, which is a different object when this one was
            // created with new.
            return Current;
        }

    }
    
}
