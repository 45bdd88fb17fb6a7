using System.IO;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using Xunit;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class UserConfigTests
    {
        static UserConfigTests()
        {
            TestApp.Start();
        }

        /// <summary>
        /// The settings window on a fresh install (no user ini) takes the defaults, and 恢复默认
        /// after a change brings them back.
        /// </summary>
        [Fact]
        public void SettingsWindow_OpensWithTheDefaultsAndRestoresThem()
        {
            File.Delete(Variable.UserConfigIniFile);
            var vm = new UserConfigVIewModel();
            Assert.Equal("大于93%", vm.SelectItem.Name);
            Assert.Equal("不低于上一次", vm.EvaluateRangeSelect.Name);

            vm.SelectItem = vm.LearnDataSelect[2];
            vm.EvaluateRangeSelect = vm.EvaluateRangeSelectList[1];
            vm.LearnConfig.DecimalsCount = 4;
            vm.RestoreDefaultCommand.Execute(null);
            Assert.Equal("大于93%", vm.LearnConfig.DataGenerationRange);
            Assert.Equal("不低于上一次", vm.EvaluateSummConfig.EvaluateResultRange);
            Assert.Equal(1, vm.LearnConfig.DecimalsCount);
        }

        /// <summary>
        /// A saved learning-data range that matches none of the list's labels (an older or edited
        /// ini) opens the settings window on the default entry.
        /// </summary>
        [Fact]
        public void SettingsWindow_OpensOnTheDefaultRangeForAnUnknownSavedOne()
        {
            File.Delete(Variable.UserConfigIniFile);
            new LearnDataConfig { DataGenerationRange = "大于95%" }.SaveConfigData();
            var vm = new UserConfigVIewModel();
            File.Delete(Variable.UserConfigIniFile);
            Assert.Equal("大于93%", vm.SelectItem.Name);
        }
    }
}
