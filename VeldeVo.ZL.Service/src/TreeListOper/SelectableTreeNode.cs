/*
 * Wraps a tree node with a Selected flag for list selection; Node and Selected raise
 * PropertyChanged through Set, which stays silent when the new value equals the old one.
 */
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Service.TreeListOper
{
    public class SelectableTreeNode : ObservableObject
    {
        /// <summary>
        /// 是否为分组节点（没有表格数据的节点）
        /// </summary>
        public bool IsGroup
        {
            // A fresh TreeNode never assigns DataId, so it counts as a group until a non-empty
            // DataId is set; IsGroup raises no change notice of its own when Node or DataId
            // changes.
            get { return _node == null || _node.DataId == System.Guid.Empty; }
        }

        private TreeNode _node;
        public TreeNode Node
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _node; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _node, value); }
        }

        private bool _selected;
        public bool Selected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _selected; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _selected, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectableTreeNode(TreeNode node)
        {
            // Fields are assigned directly, so construction raises no PropertyChanged.
            _node = node;
            _selected = false;
        }

        /// <summary>
        /// Chains to the other constructor with null, giving an item whose IsGroup is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectableTreeNode()
            : this(null)
        {
        }

    }
}
