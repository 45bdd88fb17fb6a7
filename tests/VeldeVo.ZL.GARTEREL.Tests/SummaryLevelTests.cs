using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service.TreeListOper;
using Xunit;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class SummaryLevelTests
    {
        static SummaryLevelTests()
        {
            TestApp.Start();
        }

        /// <summary>
        /// The summary dialog's view model, set up for the whole project and then for an attachment
        /// level, offers the attachment level only.
        /// </summary>
        [Fact]
        public void SecondNode_GivesItsOwnSummaryLevel()
        {
            var vm = new SummaryViewModel();
            vm.InitDefaultValue(new ProjectTreeNode { TypeId = 1, NodeName = "主工程" });
            Assert.Equal(SummaryType.XM, vm.GetMyCheckSummaryType());

            vm.InitDefaultValue(new ProjectTreeNode { TypeId = 489, NodeName = "附件" });
            Assert.Equal(SummaryType.FX, vm.GetMyCheckSummaryType());
            Assert.False(vm.XMIsEnabled);
        }
    }
}
