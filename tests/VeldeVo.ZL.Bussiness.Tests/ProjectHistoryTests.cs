using System;
using System.IO;
using System.Linq;
using System.Threading;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models.Xml;
using Xunit;

namespace VeldeVo.ZL.Bussiness.Tests
{
    public class ProjectHistoryTests
    {
        /// <summary>
        /// After a new start, the first project opened (ProjectPackViewModel's SaveProjectHistory, before
        /// any history list was read) is added to the history in the file, which keeps the earlier entries.
        /// </summary>
        [Fact]
        public void ProjectOpenedAfterAStart_IsAddedToTheEarlierHistory()
        {
            string dir = TestFiles.NewDir(), file = Variable.OpenProjectHistoryFilePath;
            Variable.OpenProjectHistoryFilePath = Path.Combine(dir, "OpenProjectHistory.json");
            try
            {
                string a = Path.Combine(dir, "a.zlp"), b = Path.Combine(dir, "b.zlp");
                File.WriteAllText(a, "");
                File.WriteAllText(b, "");
                Assert.Equal(new[] { a }, Save(a, DateTime.Now.AddDays(-1)));
                Assert.Equal(new[] { b, a }, Save(b, DateTime.Now));
            }
            finally
            {
                Variable.OpenProjectHistoryFilePath = file;
            }
        }

        /// <summary>
        /// Saves with a new service (a new start) and reads the history back once the file holds the entry.
        /// </summary>
        private static string[] Save(string projectPath, DateTime date)
        {
            new ProjectHistoryService().SaveProjectHistory(new ProjectHistoryInfo { ProjectPath = projectPath, CreateUser = "u", CreateHistoryDate = date });
            for (int i = 0; i < 100; i++)
            {
                var paths = new ProjectHistoryService().GetProjectHistoryList().Select(h => h.ProjectPath).ToArray();
                if (paths.Contains(projectPath))
                {
                    return paths;
                }
                Thread.Sleep(50);
            }
            return new string[0];
        }
    }
}
