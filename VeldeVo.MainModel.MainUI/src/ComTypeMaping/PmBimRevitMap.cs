using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using VeldeVo.Common.CommonClass;

namespace VeldeVo.MainModel.MainUI.ComTypeMaping
{
    /// <summary>
    /// 一条对应规则：算量构件类型（名称、类型号），其宿主类别（Revit，以 | 分隔），以及下级规则
    /// </summary>
    public class MapNode
    {
        public string ComTypeName { get; set; }
        public int ComType { get; set; }
        public List<string> RevitNames = new List<string>();
        public List<MapNode> ChildNodes = new List<MapNode>();
    }

    /// <summary>
    /// 宿主类型到算量构件类型的对应规则（界面数据下的 xml：MapNode 元素，属性 ComTypeName、ComType、Revit）
    /// </summary>
    public class PmBimRevitMap
    {
        public List<MapNode> Notes = new List<MapNode>();

        /// <summary>
        /// 规则文件所在的根目录（插件目录的上一级）
        /// </summary>
        public string Path
        {
            get { return ApplicationPath.GetParentPathOfCurrent; }
        }

        /// <summary>
        /// 读规则；文件不存在时规则为空，返回 false
        /// </summary>
        public bool ReadXml(string sPath)
        {
            Notes.Clear();
            if (!File.Exists(sPath))
            {
                return false;
            }
            Notes.AddRange(XDocument.Load(sPath).Root.Elements("MapNode").Select(Read));
            return true;
        }

        private static MapNode Read(XElement e)
        {
            var node = new MapNode { ComTypeName = (string)e.Attribute("ComTypeName"), ComType = (int?)e.Attribute("ComType") ?? 0 };
            node.RevitNames.AddRange(((string)e.Attribute("Revit") ?? "").Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries));
            node.ChildNodes.AddRange(e.Elements("MapNode").Select(Read));
            return node;
        }

        public IEnumerable<MapNode> AllNodes()
        {
            return Notes.SelectMany(n => new[] { n }.Concat(n.ChildNodes));
        }

        /// <summary>
        /// 类型号的规则，没有时为 null
        /// </summary>
        public MapNode FindByComType(int comType)
        {
            return AllNodes().FirstOrDefault(n => n.ComType == comType);
        }

        /// <summary>
        /// 宿主类别对应的（最下级）规则，没有时为 null
        /// </summary>
        public MapNode FindByRevitName(string revitName)
        {
            return AllNodes().LastOrDefault(n => n.RevitNames.Contains(revitName));
        }
    }

    /// <summary>
    /// 规则库：显示所用的对应规则（用户目录 UserData 下有同名文件时用它）
    /// </summary>
    public class RevitMapSetFrm : Form
    {
        public PmBimRevitMap m_PmBimRevitMap = new PmBimRevitMap();

        public RevitMapSetFrm(string sXmlName)
        {
            string user = System.IO.Path.Combine(m_PmBimRevitMap.Path, "UserData", sXmlName);
            m_PmBimRevitMap.ReadXml(File.Exists(user) ? user : System.IO.Path.Combine(m_PmBimRevitMap.Path, "界面数据", sXmlName));
            Text = "规则库";
            ClientSize = new Size(320, 400);
            StartPosition = FormStartPosition.CenterParent;
            var tree = new TreeView { Dock = DockStyle.Fill };
            foreach (MapNode node in m_PmBimRevitMap.Notes)
            {
                TreeNode tn = tree.Nodes.Add(node.ComTypeName);
                foreach (MapNode child in node.ChildNodes)
                {
                    tn.Nodes.Add(child.ComTypeName + (child.RevitNames.Count > 0 ? "（" + string.Join("、", child.RevitNames) + "）" : ""));
                }
            }
            tree.ExpandAll();
            var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(tree);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
