/*
 * Builds a new TableConfig, loading it from the user config file when that file exists and from
 * system defaults otherwise. It then copies in the two inspection display settings from the given
 * config, saves it, and hands it to the shared table config service.
 */
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using System.ComponentModel.Composition;
using System.IO;
using VeldeVo.ZL.Entity.Constant;
namespace VeldeVo.ZL.Bussiness
{
    public class OriginalOper
    {
        public void SetOriginalConfig(TableConfig config)
        {
            var ISExistFile = File.Exists(Variable.UserConfigIniFile);

            var tableConfig = new TableConfig();
            if (ISExistFile)
            {             
                tableConfig.SetConfigData();
            }
            else
            {                
                tableConfig.InitSystemConfig();
            }
            // Only these two settings come from the argument; every other value keeps what was
            // loaded or initialised above.
            tableConfig.ProjectInspectDisplay = config.ProjectInspectDisplay;
            tableConfig.InspectPartRow = config.InspectPartRow;
            tableConfig.SaveConfigData();            
            VeldeVo.ZL.Service.Configuration.UserConfigService.TableConfigService.Current.ResetConfig(tableConfig);
        }

    }
}
