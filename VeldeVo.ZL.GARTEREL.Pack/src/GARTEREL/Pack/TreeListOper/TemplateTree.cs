/*
 * Drives a DevExpress TreeListControl whose nodes carry TemplateTreeNode objects as their Content.
 * The control reference lives in the inherited _control field, so it must be set before calling
 * members that dereference it, either through the constructor or through the explicit interface
 * setter. Nodes are built by CreateNode and inserted by AddNode under a lock. LoadTree and
 * DrawTree fill a level from a list of node infos. The remaining methods walk, move, compare,
 * focus and select nodes in the control's view.
 */
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    using DevExpress.Xpf.Grid;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TemplateTree : TreeBase, INodeTree<TemplateTreeNode>
    {
        /// <summary>
        /// Lock used only by AddNode to guard inserting a node into the view's node collections.
        /// </summary>
        private Object threadLock;
        /// <summary>
        /// Shows the expand button from the info's HasChildren flag even before any children are
        /// loaded, and picks the icon from the node's type id.
        /// </summary>
        private TreeListNode CreateNode(TemplateTreeNode nodeinfo)
        {
            TreeListNode nodebase = new TreeListNode(nodeinfo);
            nodebase.IsExpandButtonVisible = nodeinfo.HasChildren ?
                DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            nodebase.Image = Functions.GetNodeImgeByTypeId(nodeinfo.TypeId);
            return nodebase;
        }


        /// <summary>
        /// Leaves _control null, so any member that uses the control throws until the interface
        /// TreeList setter supplies one.
        /// </summary>
        public TemplateTree() : this(null) { }



        public TemplateTree(TreeListControl treelist)
        {
            threadLock = new object();

            this._control = treelist;
        }

        /// <summary>
        /// TemplateTree
        /// </summary>
        public TreeListControl TreeList
        {
            get { return this._control; }
        }


        /// <summary>
        /// 当前选中节点
        /// </summary>
        public TreeListNode CurNode
        {
            // Throws when no control has been set.
            get { return this._control.View.FocusedNode; }

        }

        TreeListControl INodeTree<TemplateTreeNode>.TreeList
        {
            get { return this._control; }
            set { this._control = value; }
        }

        /// <summary>
        /// 树数添加节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="nodeInfo"></param>
        /// <returns></returns>
        public TreeListNode AddNode(TreeListNode parentNode, TemplateTreeNode nodeInfo)
        {
            // IsEntered is true only when the current thread already holds the lock, that is, when
            // AddNode is re-entered during an insert. Such a nested call adds nothing and returns
            // null. A call from another thread waits at Enter instead.
            if (Monitor.IsEntered(threadLock))
            {
                return null;
            }

            // The node is built before the lock is taken so the lock is held only around inserting it.
            TreeListNode newNode = this.CreateNode(nodeInfo);
            Monitor.Enter(threadLock);

            try
            {
                // A null parent makes the new node a root of the view.
                if (parentNode == null)
                {
                    _control.View.Nodes.Add(newNode);
                }
                else
                {
                    parentNode.Nodes.Add(newNode);
                }
            }
            finally
            {
                Monitor.Exit(threadLock);
            }

            return newNode;
        }

        /// <summary>
        /// 指定节点是否有子节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool HasChildren(TreeListNode node)
        {
            if (node != null)
                return node.HasChildren;
            return false;
        }

        /// <summary>
        /// 设置指定节点是否有子节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public void SetHasChildren(TreeListNode node, bool hasChildren)
        {

            // Removes every existing child of the node, and does nothing for null.
            node?.Nodes.Clear();

        }

        /// <summary>
        /// 设置指定节点是否允许展开
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public void SetAllowExpand(TreeListNode node, bool allow)
        {
            if (node != null)
                node.IsExpandButtonVisible = allow ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// 获取树根集合
        /// </summary>
        /// <returns></returns>
        public List<TreeListNode> GetRoots()
        {
            // Returns a new list of the current root nodes, or null when the control, view or node
            // collection is null.
            return this._control?.View?.Nodes?.ToList();
        }

        /// <summary>
        /// 清空子节点
        /// </summary>
        /// <param name="parentNode"></param>
        public void CleanCldNodes(TreeListNode parentNode)
        {
            parentNode?.Nodes.Clear();
        }

        /// <summary>
        /// 清空选中的tree节点
        /// </summary>
        public void ClearSelection()
        {
            this._control.View.DataControl.UnselectAll();
        }

        /// <summary>
        /// 删除所有节点
        /// </summary>
        public void DeleteAllNode()
        {
            _control.View.Nodes.Clear();
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="node"></param>
        public void DeleteNode(TreeListNode node)
        {
            if (node != null)
            {
                _control?.View.DeleteNode(node);
            }
        }

        /// <summary>
        /// 画树
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="nodes"></param>
        public int DrawTree(TreeListNode parentNode, List<TemplateTreeNode> nodes, bool exAll = false)
        {
            // Returns 1 whatever LoadTree reports.
            this.LoadTree(parentNode, nodes);
            return 1;
        }

        /// <summary>
        /// 聚焦节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="needScrollIntoView"></param>
        public void FocusNode(TreeListNode node, bool needScrollIntoView = true)
        {
            this.DoFocusedNode(node, needScrollIntoView);
        }

        /// <summary>
        /// 选中当前聚焦节点
        /// </summary>
        public void SetSelectItemByFocusedNode()
        {
            TreeListNode node = _control.View.FocusedNode;
            this.DoSelectItemByFocusedNode(node);
        }

        /// <summary>
        /// 遍历子节点
        /// </summary>
        /// <param name="visit"></param>
        /// <param name="parentNode"></param>
        /// <param name="recursion"></param>
        public void ForEachNode(NodeHandle visit, TreeListNode parentNode, bool recursion = true)
        {
            // Visits the parent first, then its descendants depth-first. For example, with root R,
            // child A and grandchild B, recursion visits R, A, B, while recursion false visits
            // only R and A. parentNode must not be null.
            visit(parentNode);

            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (recursion)
                    this.ForEachNode(visit, node);
                else
                {
                    visit(node);
                }
            }
        }

        /// <summary>
        /// 节点是否已被展开过
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool IsNodeExpended(TreeListNode node)
        {
            // A null Tag means never expanded, a bool Tag gives its own value, and any other
            // non-null Tag counts as expanded.
            return node.Tag != null && (!(node.Tag is bool) || (bool)node.Tag);
        }

        /// <summary>
        /// 获取节点基本信息
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public TemplateTreeNode GetNodeInfo(TreeListNode node)
        {
            // Returns null when the node's content is not a TemplateTreeNode.
            return node.Content as TemplateTreeNode;
        }

        /// <summary>
        /// 获取树顶节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public TreeListNode GetRootNode(TreeListNode node)
        {
            if (node == null)
                return null;
            TreeListNode curNode = node;
            // Climbs ParentNode links until it reaches a node without a parent.
            while (curNode.ParentNode != null)
            {
                curNode = curNode.ParentNode;
            }

            return curNode;
        }

        /// <summary>
        /// 当前节点是否为树顶节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool IsRootNode(TreeListNode node)
        {
            // Gives true when the node has no parent, and false for null.
            return node != null && node.ParentNode == null;
        }

        /// <summary>
        /// 移动节点
        /// </summary>
        /// <param name="snodes"></param>
        /// <param name="dnode"></param>
        /// <param name="type"></param>
        public void MoveNode(List<TreeListNode> snodes, TreeListNode dnode, MoveType type)
        {
            // Each source node must have a parent, and so must dnode for Up and Down, or the
            // removal or insertion throws. In the Up and In cases, the index Count-i-1 walks the
            // list forwards; in the Down case, i walks it backwards. With sources [a, b], Up gives
            // a, b, d because each node is placed just before d. Down inserts b and then a right
            // after d, which gives d, a, b. In appends a and then b at the end of d's children.
            // dnode's index is looked up after each removal, so a source that was a sibling before
            // d does not shift the target slot.
            for (int i = snodes.Count - 1; i >= 0; i--)
            {
                TreeListNode sNode;
                switch (type)
                {
                    case MoveType.Up:
                        sNode = snodes[snodes.Count - i - 1];
                        sNode.ParentNode.Nodes.Remove(sNode);
                        dnode.ParentNode.Nodes.Insert(dnode.ParentNode.Nodes.IndexOf(dnode), sNode);
                        break;
                    case MoveType.Down:
                        sNode = snodes[i];
                        sNode.ParentNode.Nodes.Remove(sNode);
                        dnode.ParentNode.Nodes.Insert(dnode.ParentNode.Nodes.IndexOf(dnode) + 1, sNode);
                        break;
                    case MoveType.In:
                        sNode = snodes[snodes.Count - i - 1];
                        sNode.ParentNode.Nodes.Remove(sNode);
                        int indexOf = 0;
                        int clidCount = dnode.Nodes.Count;
                        if (clidCount > 0)
                        {
                            // The last child's index plus one equals the child count, so the node
                            // is appended at the end.
                            indexOf = dnode.Nodes.IndexOf(dnode.Nodes[clidCount - 1]) + 1;
                        }
                        dnode.Nodes.Insert(indexOf, sNode);
                        break;
                }
            }
        }

        /// <summary>
        /// 刷新节点
        /// </summary>
        /// <param name="node"></param>
        public void ReflashNode(TreeListNode node, TemplateTreeNode nodeinfo)
        {

            // Replaces the node's content object; a null node is ignored.
            if (node != null)
                node.Content = nodeinfo;
        }


        public void RenameNode(TreeListNode node, string value)
        {
            // Changes only the info object's NodeName, and throws when the node's content is not a
            // TemplateTreeNode.
            TemplateTreeNode treeTyperangClass = GetNodeInfo(node);
            treeTyperangClass.NodeName = value;
        }
        /// <summary>
        /// 设置单节点选择
        /// </summary>
        public void SetNodeSelection()
        {
            // Keeps selected only the items whose node shares the parent of the first selected
            // item's node. After a removal, i is decremented so the item that shifts into slot i
            // is still checked. For example, [A under P, B under Q, C under P] becomes [A, C].
            if (_control.SelectedItems.Count > 0)
            {
                TreeListNode baseNode, tempNode, compareNode;
                TemplateTreeNode compareNodeInfo;
                int i = 0;

                TemplateTreeNode nodeInfo = _control.SelectedItems[0] as TemplateTreeNode;
                baseNode = _control.View.GetNodeByContent(nodeInfo);
                tempNode = baseNode.ParentNode;
                while (i < _control.SelectedItems.Count)
                {
                    compareNodeInfo = _control.SelectedItems[i] as TemplateTreeNode;
                    compareNode = this._control.View.GetNodeByContent(compareNodeInfo);
                    if (compareNode.ParentNode != tempNode)
                    {
                        _control.SelectedItems.Remove(compareNodeInfo);
                        i--;
                    }
                    i++;
                }
            }
        }


        /// <summary>
        /// 载入树
        /// </summary>
        /// <param name="cldNodeBases"></param>
        public bool LoadTree(TreeListNode curParentNode, List<TemplateTreeNode> cldNodeBases)
        {

            // Under a parent, children are added only when the parent has none yet and the list is
            // not null, and the method then returns false. If the parent already has children, or
            // the list is null, nothing is added and it returns true. With a null parent, every
            // info is added as a root and it returns true; a null list throws there. A re-entered
            // AddNode may skip a node.
            bool hasChildren = false;
            if (curParentNode != null)
            {
                if (!curParentNode.HasChildren && cldNodeBases != null)
                {
                    foreach (TemplateTreeNode nodeBase in cldNodeBases)
                    {
                        this.AddNode(curParentNode, nodeBase);
                    }
                }
                else
                    hasChildren = true;
            }
            else
            {
                foreach (TemplateTreeNode nodeBase in cldNodeBases)
                {
                    this.AddNode(null, nodeBase);
                }
                return true;
            }
            return hasChildren;
        }

        /// <summary>
        /// 比较树节点在树中的位置
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <returns></returns>
        public int Compare(TreeListNode node1, TreeListNode node2)
        {
            // Compares visible row indexes and never returns 0: equal indexes such as 3 and 3 give
            // 1.
            int index1 = _control.View.GetNodeVisibleIndex(node1);
            int index2 = _control.View.GetNodeVisibleIndex(node2);
            if (index1 >= index2)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 展开节点前所有父节点
        /// </summary>
        /// <param name="node"></param>
        public void ExpandedAllParentNode(TreeListNode node)
        {
            // Expands each ancestor up to the root by recursing on the parent; the node itself
            // keeps its expanded state.
            if (node?.ParentNode != null)
            {
                node.ParentNode.IsExpanded = true;
                ExpandedAllParentNode(node.ParentNode);
            }
        }

    }
}
