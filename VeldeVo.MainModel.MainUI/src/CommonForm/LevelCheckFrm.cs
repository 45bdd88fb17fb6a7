using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VeldeVo.MainModel.EntData;

namespace VeldeVo.MainModel.MainUI.CommonForm
{
    /// <summary>
    /// 选择要导出的楼层（默认全选）；确定后 Levels 为勾选的楼层
    /// </summary>
    public class LevelCheckFrm : Form
    {
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly List<LevelData> levels;

        public List<LevelData> Levels { get; private set; }

        public LevelCheckFrm(List<LevelData> levelDataArr)
        {
            levels = levelDataArr;
            Levels = new List<LevelData>();
            Text = "楼层选择";
            ClientSize = new Size(260, 300);
            StartPosition = FormStartPosition.CenterParent;
            foreach (LevelData l in levels)
            {
                list.Items.Add(string.Format("{0}（{1}）", l.Name, l.ElevationOfGround), true);
            }
            var ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                Levels = list.CheckedIndices.Cast<int>().Select(i => levels[i]).ToList();
                DialogResult = DialogResult.OK;
            };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
