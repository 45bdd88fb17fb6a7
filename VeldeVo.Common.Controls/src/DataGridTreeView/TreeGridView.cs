using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VeldeVo.Common.Controls.DataGridTreeView
{
    /// <summary>
    /// 树形表格：每个节点是一行，子节点的行紧跟在父节点（及其已有子孙）之后
    /// </summary>
    public class TreeGridView : DataGridView
    {
        private readonly TreeGridNodeCollection nodes;

        public TreeGridView()
        {
            nodes = new TreeGridNodeCollection(this, null);
        }

        public ImageList ImageList { get; set; }

        /// <summary>
        /// 顶层节点
        /// </summary>
        public TreeGridNodeCollection Nodes
        {
            get { return nodes; }
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            // 行全部清除时节点也随之清除
            if (Rows.Count == 0)
            {
                nodes._list.Clear();
            }
        }
    }

    /// <summary>
    /// 树形表格的一行，带子节点
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridNode(TreeGridView grid, TreeGridNode parent)
        {
            Parent = parent;
            Nodes = new TreeGridNodeCollection(grid, this);
        }

        public TreeGridNode Parent { get; private set; }
        public TreeGridNodeCollection Nodes { get; private set; }

        internal TreeGridNode LastDescendant()
        {
            return Nodes._list.Count == 0 ? this : Nodes._list[Nodes._list.Count - 1].LastDescendant();
        }
    }

    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly TreeGridView grid;
        private readonly TreeGridNode owner;
        public readonly List<TreeGridNode> _list = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode owner)
        {
            this.grid = grid;
            this.owner = owner;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// 新节点（各列的值），插在本集合最后一个节点的子孙之后
        /// </summary>
        public TreeGridNode Add(params object[] values)
        {
            TreeGridNode node = new TreeGridNode(grid, owner);
            node.CreateCells(grid, values);
            TreeGridNode after = _list.Count > 0 ? _list[_list.Count - 1].LastDescendant() : owner;
            _list.Add(node);
            if (after == null)
            {
                grid.Rows.Add(node);
            }
            else
            {
                grid.Rows.Insert(after.Index + 1, node);
            }
            return node;
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// 树形表格的勾选列（首列），节点图标默认为 DefaultNodeImage
    /// </summary>
    public class TreeCheckBoxGridColumn : DataGridViewCheckBoxColumn
    {
        public Image DefaultNodeImage { get; set; }
    }
}
