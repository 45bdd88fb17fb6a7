/*
 * Wraps a DevExpress TreeListControl so callers can build and edit a project tree made of
 * ProjectTreeNode items. Each item becomes a TreeListNode whose Content is that item, so methods
 * move between the control's nodes and their data through Content. Children are loaded on demand:
 * LoadTree or DrawTree fills a parent only while it has no child nodes, and AddNode marks the
 * parent as expandable. Moving, selecting and focusing all work on the control's live node
 * collections, so these methods need a control to have been supplied first.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    public class ProjectTree : TreeBase, INodeTree<ProjectTreeNode>
    {
        /// <summary>
        /// The expand button follows the item's HasChildren flag rather than actual child nodes, so
        /// a node not yet filled by LoadTree still shows an expander. The image is picked by the
        /// item's TypeId.
        /// </summary>
        private TreeListNode CreateNode(ProjectTreeNode nodeinfo)
        {
            var node = new TreeListNode(nodeinfo)
            {
                IsExpandButtonVisible = nodeinfo.HasChildren ?
                DevExpress.Utils.DefaultBoolean.True :
                DevExpress.Utils.DefaultBoolean.False,
                Image = Functions.GetNodeImgeByTypeId(nodeinfo.TypeId)
            };

            return node;
        }

        /// <summary>
        /// Builds a tree with no control; TreeList must be set before any member that touches the
        /// control is called.
        /// </summary>
        public ProjectTree() : this(null)
        {

        }
        public ProjectTree(TreeListControl treelist)
        {
            _control = treelist;
        }

        #region INodeTree<ProjectTreeNode>成员
        #region 属性
        public TreeListControl TreeList
        {
            get { return _control; }
            set { _control = value; }
        }

        /// <summary>
        /// The node the view has focused, which can differ from the selected items.
        /// </summary>
        public TreeListNode CurNode
        {
            get { return _control.View.FocusedNode; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// A null parent adds the node as a root. Otherwise the parent is first marked expandable
        /// and its ProjectTreeNode content is flagged HasChildren, so the parent's Content must be
        /// a ProjectTreeNode.
        /// </summary>
        public TreeListNode AddNode(TreeListNode parentNode, ProjectTreeNode nodeInfo)
        {
            TreeListNode node = CreateNode(nodeInfo);
            if (parentNode == null)
            {
                _control.View.Nodes.Add(node);
            }
            else
            {
                parentNode.IsExpandButtonVisible = DevExpress.Utils.DefaultBoolean.True;
                (parentNode.Content as ProjectTreeNode).HasChildren = true;
                parentNode.Nodes.Add(node);
            }

            return node;
        }
        public void CleanCldNodes(TreeListNode parentNode)
        {
            if (parentNode != null)
            {
                parentNode.Nodes.Clear();
            }
        }
        public void ClearSelection()
        {
            _control.View.DataControl.UnselectAll();
        }
        public void DeleteAllNode()
        {
            _control.View.Nodes.Clear();
        }
        public void DeleteNode(TreeListNode node)
        {
            if (node != null)
            {
                _control?.View.DeleteNode(node);
            }
        }
        /// <summary>
        /// Delegates to LoadTree and returns 1 whatever LoadTree reports.
        /// </summary>
        public int DrawTree(TreeListNode parentNode, List<ProjectTreeNode> nodes, bool exAll = false)
        {
            LoadTree(parentNode, nodes);
            return 1;
        }
        public void FocusNode(TreeListNode node, bool needScrollIntoView = true)
        {
            DoFocusedNode(node, needScrollIntoView);
        }
        public void SetSelectItemByFocusedNode()
        {
            TreeListNode node = _control.View.FocusedNode;
            DoSelectItemByFocusedNode(node);
        }
        /// <summary>
        /// Visits in pre-order, with parentNode first. With recursion false only parentNode and its
        /// direct children are visited; the recursive call uses the default, so a true walk reaches
        /// every descendant.
        /// </summary>
        public void ForEachNode(NodeHandle visit, TreeListNode parentNode, bool recursion = true)
        {
            visit(parentNode);
            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (recursion)
                    ForEachNode(visit, node);
                else
                {
                    visit(node);
                }
            }
        }

        /// <summary>
        /// True only when the node's Tag holds the boolean true; the control's own IsExpanded state
        /// is not read here.
        /// </summary>
        public bool IsNodeExpended(TreeListNode node)
        {
            if(node.Tag is bool && (bool)node.Tag)
                return true;

            return false;
        }

        public bool HasChildren(TreeListNode node)
        {
            if (node != null)
                return node.HasChildren;
            else
                return false;
        }

        public void SetHasChildren(TreeListNode node, bool hasChildren)
        {
            if (node != null)
            {
                node.Nodes.Clear();
            }
        }
        public void SetAllowExpand(TreeListNode node, bool allow)
        {
            if (node != null)
                node.IsExpandButtonVisible = allow == true ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        public List<TreeListNode> GetRoots()
        {
            return _control.View.Nodes.ToList();
        }

        public ProjectTreeNode GetNodeInfo(TreeListNode node)
        {
            return node.Content as ProjectTreeNode;
        }

        /// <summary>
        /// Climbs ParentNode links until a node has none, so a root node returns itself.
        /// </summary>
        public TreeListNode GetRootNode(TreeListNode node)
        {
            if (node == null)
                return null;

            TreeListNode initNode = node;
            while (initNode.ParentNode != null)
            {
                initNode = initNode.ParentNode;
            }

            return initNode;

        }

        /// <summary>
        /// A null node also counts as a root, since null?.ParentNode is null.
        /// </summary>
        public bool IsRootNode(TreeListNode node)
        {
            if (node?.ParentNode != null)
                return false;

            return true;
           
        }


        /// <summary>
        /// Up and In take snodes from first to last and Down from last to first, so the moved nodes
        /// keep their order. With snodes [X, Y] and target D, Up gives X, Y, D and Down gives D, X,
        /// Y.
        /// </summary>
        public void MoveNode(List<TreeListNode> snodes, TreeListNode dnode, MoveType type)
        {
            TreeListNode node;
            int remaining = snodes.Count - 1;
            while (remaining >= 0)
            {
                switch (type)
                {
                    case MoveType.Up:
                        node = snodes[snodes.Count - remaining - 1];
                        if (node != null && node.ParentNode != null && dnode.ParentNode != null)
                        {
                            // Same parent and same index means node is dnode itself, so it is left
                            // in place. This break leaves only the switch; the loop goes on to the
                            // next node.
                            if (node.ParentNode.Id == dnode.ParentNode.Id &&
                                node.ParentNode.Nodes.IndexOf(node) ==
                                dnode.ParentNode.Nodes.IndexOf(dnode))
                            {
                                break;
                            }

                            node.ParentNode.Nodes.Remove(node);
                            // dnode's index is read after node has been removed, so the insert
                            // lands right before dnode's current position.
                            dnode.ParentNode.Nodes.Insert(dnode.ParentNode.Nodes.IndexOf(dnode), node);
                        }
                        break;
                    case MoveType.Down:
                        node = snodes[remaining];
                        if (node != null && node.ParentNode != null && dnode.ParentNode != null)
                        {
                            if (node.ParentNode.Id == dnode.ParentNode.Id &&
                                node.ParentNode.Nodes.IndexOf(node) ==
                                dnode.ParentNode.Nodes.IndexOf(dnode))
                            {
                                break;
                            }

                            node.ParentNode.Nodes.Remove(node);
                            // Inserting at dnode's index plus one places node right after dnode.
                            dnode.ParentNode.Nodes.Insert(dnode.ParentNode.Nodes.IndexOf(dnode)+1, node);
                        }
                        break;
                    case MoveType.In:
                        node = snodes[snodes.Count - remaining - 1];
                        node.ParentNode.Nodes.Remove(node);
                        int idx = 0;
                        int count = dnode.Nodes.Count;
                        if (count > 0)
                        {
                            // The index of the last child plus one equals count, so node is
                            // appended after dnode's existing children; with no children it goes
                            // in at 0.
                            idx = dnode.Nodes.IndexOf(dnode.Nodes[count - 1]) + 1;
                        }
                        dnode.Nodes.Insert(idx, node);
                        break;
                }
                remaining--;
            }
        }
        public void ReflashNode(TreeListNode node, ProjectTreeNode nodeinfo)
        {
            if (node != null)
                node.Content = nodeinfo;
        }
        public void RenameNode(TreeListNode node, string value)
        {
            var nodeinfo = GetNodeInfo(node);
            nodeinfo.NodeName = value;
        }
        /// <summary>
        /// Keeps only selected items that share the first selected item's parent. For a selection
        /// [A under P1, B under P2, C under P1], B is removed and A and C stay.
        /// </summary>
        public void SetNodeSelection()
        {
            if (_control.SelectedItems.Count > 0)
            {
                TreeListNode dNode, spNode, snodeS;
                TreeNode entity;
                int i = 0;
                ProjectTreeNode node = _control.SelectedItems[0] as ProjectTreeNode;
                dNode = _control.View.GetNodeByContent(node);
                spNode = dNode.ParentNode;

                while (i < _control.SelectedItems.Count)
                {
                    entity = _control.SelectedItems[i] as ProjectTreeNode;
                    snodeS = _control.View.GetNodeByContent(entity);
                    if (snodeS.ParentNode != spNode)
                    {
                        _control.SelectedItems.Remove(entity);
                        // After a removal the next item shifts into slot i, so i is stepped back
                        // to check that slot again.
                        i--;
                    }
                    i++;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// A non-null parent gets children only while it has none, so repeated expansion adds no
        /// duplicates, and the result is true in both cases. A null parent adds every item as a
        /// root.
        /// </summary>
        public bool LoadTree(TreeListNode curParentNode, List<ProjectTreeNode> cldNodeBases)
        {
            bool returnvalue = false;
            if (curParentNode != null)
            {
                if (!curParentNode.HasChildren && cldNodeBases != null)
                {
                    foreach (var entity in cldNodeBases)
                    {
                        AddNode(curParentNode, entity);
                    }
                    returnvalue = true;
                }
                else
                    returnvalue = true;
            }
            else
            {
                foreach (var entity in cldNodeBases)
                {
                    AddNode(null, entity);
                }
                returnvalue = true;
            }

            return returnvalue;
        }

        /// <summary>
        /// Orders nodes by their visible row index in the view, so the result follows what is shown
        /// after expanding and collapsing.
        /// </summary>
        public int Compare(TreeListNode node1, TreeListNode node2)
        {

            var iIndex1 = _control.View.GetNodeVisibleIndex(node1);
            var iIndex2 = _control.View.GetNodeVisibleIndex(node2);
            if (iIndex1 < iIndex2)
            {
                return -1;
            }
            else
                return 1;
        }

        /// <summary>
        /// Expands every ancestor up to the root so that node can be seen; node's own expanded
        /// state is unchanged.
        /// </summary>
        public void ExpandedAllParentNode(TreeListNode node)
        {
            if (node?.ParentNode != null)
            {
                node.ParentNode.IsExpanded = true;
                ExpandedAllParentNode(node.ParentNode);
            }
        }
    }
}
