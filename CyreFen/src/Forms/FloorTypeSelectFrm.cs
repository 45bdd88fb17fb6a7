/*
 * Fills the treeComtype tree with component types read from the MepRevitMap.xml mapping file. The
 * copy under UserData is preferred, and the default under the 界面数据 folder is used only when the
 * user copy does not exist. The tree has a single root node, one child per top-level MapNode and
 * one grandchild per entry in that node's ChildNodes, so deeper nesting in the file is not shown.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VeldeVo.MainModel.MainUI;
using VeldeVo.MainModel.FamilyManager;

namespace CyreFen.Forms
{
    public class FloorTypeSelectFrm : FenleVio.Form_ChooseFloorComType
    {
        private VeldeVo.MainModel.MainUI.ComTypeMaping.PmBimRevitMap pmBimRevitMap;
        private System.ComponentModel.IContainer components;
        public FloorTypeSelectFrm()
        {
            InitializeComponent();
            pmBimRevitMap = new VeldeVo.MainModel.MainUI.ComTypeMaping.PmBimRevitMap();
        }
        public override void TypeDataIni()
        {
            // The user copy is checked first, so a saved user mapping always wins over the shipped
            // default.
            var rulePath = pmBimRevitMap.Path + @"\UserData\MepRevitMap.xml";
            if (!System.IO.File.Exists(rulePath))
            {
                // This fallback is taken only when the UserData file is missing. A malformed user
                // file is still passed to ReadXml.
                pmBimRevitMap.ReadXml(pmBimRevitMap.Path + @"\界面数据\MepRevitMap.xml");
            }
            else
            {
                pmBimRevitMap.ReadXml(rulePath);
            }
            // Every type node hangs under this one root. This is why Nodes[0] below is always that
            // root.
            TreeNode tn = new TreeNode();
            tn.Text = "所有构件";
            treeComtype.Nodes.Add(tn);
            foreach (VeldeVo.MainModel.MainUI.ComTypeMaping.MapNode node in pmBimRevitMap.Notes)
            {
                TreeNode childTn = tn.Nodes.Add(node.ComTypeName);
                // Each tree node's Tag carries its MapNode object for code that reads the selected
                // node.
                childTn.Tag = node;
                foreach (VeldeVo.MainModel.MainUI.ComTypeMaping.MapNode childNode in node.ChildNodes)
                {
                    childTn.Nodes.Add(childNode.ComTypeName).Tag= childNode;
                }
            }
            treeComtype.ExpandAll();
            // Setting TopNode after ExpandAll scrolls the fully expanded tree back to its root.
            treeComtype.TopNode = treeComtype.Nodes[0];
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
