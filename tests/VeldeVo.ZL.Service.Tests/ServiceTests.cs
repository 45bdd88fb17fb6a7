using System.IO;
using System.Linq;
using AutoMapper;
using VeldeVo.ZL.DBSqlite.Tests;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using Xunit;

namespace VeldeVo.ZL.Service.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Each run starts like a first start of the program: no system database and no user ini yet.
        /// </summary>
        static ServiceTests()
        {
            TestDb.NewFile();
            File.Delete(Variable.SystemDbFile);
            File.Delete(Variable.UserConfigIniFile);
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.SystemDbFile));
        }

        [Fact]
        public void SoftInfomation_ReadsTheSeededSystemDatabase_AndWritesBack()
        {
            var soft = ConfigurationManager.SoftInfomation;
            Assert.Equal("1", soft.SoftId);
            Assert.StartsWith("http://127.0.0.1", soft.CloudUrl);

            soft.Telephone = "0571-1234";
            Assert.Equal("0571-1234", SystemDbContextFactory.Instance.SystemSoftInfoMge.Get(x => x.Key == "Telephone").Single().Value);
            Assert.Contains("0571-1234", ConfigurationManager.StringResource.BuyHint);
        }

        [Fact]
        public void ConfigInfo_TakesTheStoredRowsOverItsDefaults()
        {
            var row = SystemDbContextFactory.Instance.SystemConfigMge.Get("AutoFillDate");
            row.Value = "True";
            SystemDbContextFactory.Instance.SystemConfigMge.Update(row);

            Assert.True(ConfigurationManager.ConfigInfo.AutoFillDate);
            Assert.Equal(1, ConfigurationManager.ConfigInfo.OriginalRecordDataType);
        }

        [Fact]
        public void TableConfig_IsSavedToTheUserIniAndReadBack()
        {
            // The program's start registers this map (EntitiesModelProFile) before any config is saved.
            Mapper.Initialize(cfg => cfg.CreateMap<TableConfig, IniTableConfig>());
            var service = TableConfigService.Current;
            Assert.False(File.Exists(Variable.UserConfigIniFile));

            service.Config.InspectPartRow = "7";
            service.Config.AutoFillNumber = false;
            service.SaveConfigData();
            Assert.True(File.Exists(Variable.UserConfigIniFile));

            var again = new TableConfigService();
            Assert.Equal("7", again.Config.InspectPartRow);
            Assert.False(again.Config.AutoFillNumber);
            // Not kept in the ini: the constructor default stays.
            Assert.True(again.Config.AutoFillPart);
        }

        [Fact]
        public void CheckUpdate_AsTheUpdateCommandCallsIt_FindsNoUpdate()
        {
            var soft = ConfigurationManager.SoftInfomation;
            // MainViewModel.CheckAutoupdate reports "初始化配置中间件失败" when this is 0.
            Assert.NotEqual(0, SoftService.CheckUpdate(0, soft.SoftId, soft.AreaId, false));
        }
    }
}
