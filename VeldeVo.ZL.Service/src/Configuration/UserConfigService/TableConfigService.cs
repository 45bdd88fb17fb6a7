/*
 * Exposes a shared TableConfig through the lazily created Current instance. The constructor loads
 * it from the user INI file when that file exists, or sets it up with InitSystemConfig when it
 * does not. ResetConfig replaces it, and SaveConfigData saves it.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System.IO;

namespace VeldeVo.ZL.Service.Configuration.UserConfigService
{
    public class TableConfigService
    {
        private static TableConfigService _instance;
        public static TableConfigService Current
        {
            get { return _instance ?? (_instance = new TableConfigService()); }
        }
        private TableConfig _config;
        public TableConfig Config
        {
            get { return _config; }
        }
        public TableConfigService()
        {
            // This check always passes on construction, because _config starts as null.
            if (_config == null)
            {
                _config = new TableConfig();
            }
            if (File.Exists(Variable.UserConfigIniFile))
            {
                _config.SetConfigData();
            }
            else
                _config.InitSystemConfig();
        }

        public void ResetConfig(TableConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// Does nothing when the config was reset to null, and returns Current rather than
        /// necessarily this object.
        /// </summary>
        public TableConfigService SaveConfigData()
        {
            if (_config != null)
                _config.SaveConfigData();
            return Current;
        }
    }
}
