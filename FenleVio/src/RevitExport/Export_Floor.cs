using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenleVio.DLLImportInterface;
using VeldeVo.CivilProject.Calc.Common.CivilData;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.MainUI.ComTypeMaping;
using VeldeVo.Common.Controls.DataGridTreeView;

namespace FenleVio.RevitExport
{
    /// <summary>
    /// 楼层导出：模型的楼层（revitLevel）写入所连接的模型数据集，并记下工程 GUID
    /// </summary>
    public class Export_Floor
    {
        private readonly Document doc;
        public RevitLevel revitLevel;

        public Export_Floor(Document doc, ExternalCommandData commandData)
        {
            this.doc = doc;
        }

        public void DataIni()
        {
            revitLevel = new RevitLevel(doc);
        }

        public void DoExportFloor(string sGuid)
        {
            foreach (LevelData level in revitLevel.levelDataArr)
            {
                CSDataSetExportInterface.AddFloor(level.FloorId, level.Name, level.ElevationOfGround, level.Height);
            }
            CSDataSetExportInterface.AddProjectInfo("projectguid", sGuid);
        }
    }

    /// <summary>
    /// 轴网导出：轴网数据（见基类）写入所连接的模型数据集，每个楼层一份
    /// </summary>
    public class Export_Axis : VeldeVo.ImportExport.Management.RevitExport.Export_Axis
    {
        public Export_Axis(Document doc) : base(doc)
        {
        }

        public void ExportAxis(List<LevelData> levels)
        {
            byte[] buffer = null;
            int size = 0;
            GetDetailParmMap(ref buffer, ref size);
            string text = System.Text.Encoding.UTF8.GetString(buffer, 0, size);
            foreach (LevelData level in levels)
            {
                CSDataSetExportInterface.SetAxisInfo(level.FloorId, text);
            }
        }
    }

    /// <summary>
    /// 导出窗口的类型对应表：按类别分组的族类型行（勾选、宿主类型、算量构件类型），右键弹出的规则树用来改一行的算量构件类型
    /// </summary>
    public class ExportFrmControl
    {
        private readonly TreeGridView grid;
        private readonly TreeView tree;
        private PmBimRevitMap map;

        public ExportFrmControl(TreeGridView grid, TreeView tree, Timer timer, int height)
        {
            this.grid = grid;
            this.tree = tree;
            tree.Height = System.Math.Min(tree.Height, height / 2);
            // 规则树失去焦点后收起
            timer.Tick += (s, e) =>
            {
                if (!tree.Focused)
                {
                    tree.Visible = false;
                    timer.Enabled = false;
                }
            };
        }

        public void TreeViewDataIni(PmBimRevitMap revitMap, TreeView treeView)
        {
            map = revitMap;
            treeView.Nodes.Clear();
            foreach (MapNode node in revitMap.Notes)
            {
                TreeNode tn = treeView.Nodes.Add(node.ComTypeName);
                tn.Tag = node;
                foreach (MapNode child in node.ChildNodes)
                {
                    tn.Nodes.Add(child.ComTypeName).Tag = child;
                }
            }
            treeView.ExpandAll();
        }

        /// <summary>
        /// 选中规则树的一项：当前行的族类型改用该算量构件类型
        /// </summary>
        public void treeViewMapnode_MouseDoubleClick(object sender, TreeViewEventArgs e)
        {
            MapNode node = e.Node == null ? null : e.Node.Tag as MapNode;
            FamilyData data = grid.CurrentRow == null ? null : grid.CurrentRow.Tag as FamilyData;
            if (node == null || data == null)
            {
                return;
            }
            data.ComType = node.ComType;
            grid.CurrentRow.Cells[2].Value = node.ComTypeName;
            tree.Visible = false;
        }

        /// <summary>
        /// 加入族类型：按类别分组；还没有算量构件类型的按类别套用规则
        /// </summary>
        public void TreeGridViewDataAdd<T>(List<T> datas, PmBimRevitMap revitMap) where T : FamilyData
        {
            foreach (var group in datas.GroupBy(d => d.CaragoryName))
            {
                TreeGridNode parent = grid.Nodes._list.FirstOrDefault(n => (string)n.Cells[1].Value == group.Key) ?? grid.Nodes.Add(true, group.Key, "");
                foreach (FamilyData data in group)
                {
                    MapNode node = data.ComType == 0 ? revitMap.FindByRevitName(data.CaragoryName) : revitMap.FindByComType(data.ComType);
                    if (data.ComType == 0 && node != null)
                    {
                        data.ComType = node.ComType;
                    }
                    TreeGridNode row = parent.Nodes.Add(true, data.Name + ":" + data.FamilyTypeName, node == null ? "" : node.ComTypeName);
                    row.Tag = data;
                }
            }
        }
    }
}
