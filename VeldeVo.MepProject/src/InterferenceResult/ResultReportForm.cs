using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VeldeVo.MepProject.ResultReport;

namespace VeldeVo.MepProject.InterferenceResult
{
    /// <summary>
    /// 碰撞检查结果：按楼层列出，可按名称或ID筛选
    /// </summary>
    public class ResultReportForm : Form
    {
        private readonly List<levelInfo> m_levels;
        private readonly ListView listView_level = new ListView { Dock = DockStyle.Fill, View = View.List };
        private readonly Button btn_filter = new Button { Dock = DockStyle.Bottom, Text = "筛选" };

        public ResultReportForm(List<levelInfo> levels)
        {
            m_levels = levels;
            Text = "碰撞检查结果";
            Controls.Add(listView_level);
            Controls.Add(btn_filter);
            btn_filter.Click += (s, e) => OpenFilter();
            ShowLevels();
        }

        /// <summary>
        /// 打开筛选窗体；它关闭前本窗体不可用
        /// </summary>
        public FilterForm OpenFilter()
        {
            var form = new FilterForm(m_levels.Select(l => l.Name).ToList(), this, m_levels.Select(l => l.levelId.ToString()).ToList());
            Enabled = false;
            form.Show(this);
            return form;
        }

        /// <summary>
        /// 满足筛选条件的楼层：任一条件成立即可，一条件内以 And 相连的各项须都成立
        /// </summary>
        public List<levelInfo> GetFilteredLevels()
        {
            var conditions = Catch.conditionData;
            if (conditions == null || conditions.All(string.IsNullOrEmpty))
            {
                return m_levels;
            }
            bool byId = Catch.SearchType == "ID";
            return m_levels.Where(l => conditions.Any(c => c.Length > 0 &&
                c.Split(new[] { "And" }, StringSplitOptions.None).All(p => p.Trim() == (byId ? l.levelId.ToString() : l.Name)))).ToList();
        }

        private void ShowLevels()
        {
            listView_level.Items.Clear();
            foreach (var level in GetFilteredLevels())
            {
                listView_level.Items.Add(level.Name);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            ShowLevels();
        }
    }
}
