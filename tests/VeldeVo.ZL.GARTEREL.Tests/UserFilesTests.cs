using System.Linq;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Service;
using Xunit;

namespace VeldeVo.ZL.GARTEREL.Tests
{
    public class UserFilesTests
    {
        static UserFilesTests()
        {
            TestApp.Start();
        }

        /// <summary>
        /// On a fresh install, in the folders the start makes, the print settings (PrintPageViewModel)
        /// come from the user config database and the project history, which the first project open
        /// records, opens empty (no project has been opened).
        /// </summary>
        [Fact]
        public void PrintSettingsAndProjectHistory_OpenInTheFoldersTheStartMakes()
        {
            Assert.NotNull(SystemDbContextFactory.UserInstance.PrintOptions.FirstOrDefault());
            Assert.Empty(ProjectHistoryService.Current.GetProjectHistoryList());
        }
    }
}
