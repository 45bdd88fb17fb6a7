using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VeldeVo.MepProject.InterferenceResult;
using VeldeVo.MepProject.ResultReport;
using Xunit;

namespace VeldeVo.MepProject.Tests
{
    public class FilterFormTests
    {
        [Fact]
        public void FilterFormFiltersTheLevelList()
        {
            var levels = new List<levelInfo>
            {
                new levelInfo { levelId = 11, Name = "F1", Elevation = 0 },
                new levelInfo { levelId = 12, Name = "F2", Elevation = 3000 },
                new levelInfo { levelId = 13, Name = "F3", Elevation = 6000 },
            };
            using (var report = new ResultReportForm(levels))
            {
                report.Show();
                var filter = report.OpenFilter();
                Assert.False(report.Enabled);

                var list = (ListView)filter.Controls.Find("listView_condition", true)[0];
                Assert.Equal(new[] { "F1", "F2", "F3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                foreach (int i in new[] { 0, 2 })
                {
                    list.Items[i].Focused = true;
                    list.Items[i].Selected = true;
                }
                ((Button)filter.Controls.Find("btn_ok", true)[0]).PerformClick();

                Assert.True(report.Enabled);
                Assert.Equal(new[] { "F1", "F3" }, report.GetFilteredLevels().Select(l => l.Name));
            }
        }
    }
}
