using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using VeldeVo.Common.CommonClass;

namespace FenleVio
{
    /// <summary>
    /// 导出结果：导出的构件数与总数，以及未导出构件的记录（日志中的"编号|名称|原因"）
    /// </summary>
    public class EorrShowFrm : Form
    {
        public static int ExportCount;
        public static int TotalCount;
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 24 };

        public EorrShowFrm(UIApplication uiApp)
        {
            Text = "导出结果";
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(list);
            Controls.Add(label);
            Load += (s, e) => Fill();
        }

        /// <summary>
        /// 为真时只列未导出构件的记录，不显示统计
        /// </summary>
        public bool IsShowErrorTextOnly { get; set; } = true;

        private void Fill()
        {
            label.Visible = !IsShowErrorTextOnly;
            label.Text = string.Format("导出 {0} / {1} 个构件", ExportCount, TotalCount);
            if (TextWriteRead.instance != null)
            {
                foreach (string line in TextWriteRead.instance.ReadLines())
                {
                    list.Items.Add(line);
                }
            }
        }
    }

    /// <summary>
    /// 选择算量构件类型：树由派生类在 TypeDataIni 中填，确定后 SelectedTag 为所选节点的 Tag
    /// </summary>
    public class Form_ChooseFloorComType : Form
    {
        protected TreeView treeComtype = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public Form_ChooseFloorComType()
        {
            Text = "选择构件类型";
            ClientSize = new Size(280, 360);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                SelectedTag = treeComtype.SelectedNode == null ? null : treeComtype.SelectedNode.Tag;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(treeComtype);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += (s, e) => TypeDataIni();
        }

        public object SelectedTag { get; private set; }

        public virtual void TypeDataIni()
        {
        }
    }
}
