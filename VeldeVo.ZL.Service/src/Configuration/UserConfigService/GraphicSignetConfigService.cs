using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using System.IO;

namespace VeldeVo.ZL.Service.Configuration.UserConfigService
{
    public class GraphicSignetConfigService
    {
        private static GraphicSignetConfigService _instance;
        public static GraphicSignetConfigService Current
        {
            get { return _instance ?? (_instance = new GraphicSignetConfigService()); }
        }
        private GraphicSignetConfig _config;
        public GraphicSignetConfig Config
        {
            get { return _config; }
        }
        public GraphicSignetConfigService()
        {
            _config = new GraphicSignetConfig();
            if (File.Exists(Variable.UserConfigIniFile))
            {
                _config.SetConfigData();
            }
            else
                _config.InitSystemConfig();
        }
    }
}
