/*
 * Gives access to one FunctionLimitConfig through Current, created the first time it is read. When
 * the instance is built, the config is loaded from the user INI file if the file exists, and is
 * initialised with InitSystemConfig otherwise. ResetConfig swaps the object, and SaveConfigData
 * persists it.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System.IO;

namespace VeldeVo.ZL.Service.Configuration.UserConfigService
{
    public class FunctionLimitConfigService
    {
        private static FunctionLimitConfigService _instance;
        public static FunctionLimitConfigService Current
        {
            get { return _instance ?? (_instance = new FunctionLimitConfigService()); }
        }
        private FunctionLimitConfig _config;
        public FunctionLimitConfig Config
        {
            get { return _config; }
        }
        public FunctionLimitConfigService()
        {
            // _config has no initializer, so it is still null here and a new config is always
            // created.
            if (_config == null)
            {
                _config = new FunctionLimitConfig();
            }
            if (File.Exists(Variable.UserConfigIniFile))
            {
                _config.SetConfigData();
            }
            else
                _config.InitSystemConfig();
        }

        public void ResetConfig(FunctionLimitConfig config)
        {
            _config = config;
        }

        public FunctionLimitConfigService SaveConfigData()
        {
            // Skips saving when ResetConfig was given null; the return value is Current even when
            // called on another instance.
            if (_config != null)
                _config.SaveConfigData();
            return Current;
        }
    }
}
