/*
 * Builds a right-click context menu for moving nodes in a DevExpress tree list and carries out the
 * move itself. The caller fills CurListView, Control, CurNode and DragDNode before a menu click;
 * each click handler then calls MoveNode. MoveNode passes the selected nodes to Control.MoveNode,
 * renumbers OrderId in each sibling list that changed, and flags related database rows for update.
 * It then saves the changed nodes on a background task and refocuses the tree. Static helpers
 * decide which node-type pairs may be moved onto each other and measure drag distance between two
 * points.
 */
using DevExpress.Data.TreeList;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.Bussiness.ContextMenu
{
    public class TreeNodeMoveContextMenu
    {
        /// <summary>
        /// 简易菜单1实例
        /// </summary>
        private System.Windows.Controls.ContextMenu _tempTreeMenu = null;

        /// <summary>
        /// 简易菜单2实例
        /// </summary>
        private System.Windows.Controls.ContextMenu _moveNodeMenu = null;

        /// <summary>
        /// 简易菜单3实例
        /// </summary>
        private System.Windows.Controls.ContextMenu _multiselectTreeMenu = null;

        /// <summary>
        /// 目标节点
        /// </summary>
        private TreeListNode _CurNode = null;

        /// <summary>
        /// 拖拽节点
        /// </summary>
        private TreeListNode _DragDNode = null;

        /// <summary>
        /// 当前TreeListView
        /// </summary>
        private TreeListView _CurListView = null;

        /// <summary>
        /// 制作树的控件
        /// </summary>
        private INodeTree<ProjectTreeNode> _Control;

        /// <summary>
        /// 简易菜单1
        /// </summary>
        public System.Windows.Controls.ContextMenu TempTreeMenu { get => _tempTreeMenu; set => _tempTreeMenu = value; }

        /// <summary>
        /// 简易菜单2
        /// </summary>
        public System.Windows.Controls.ContextMenu MoveNodeMenu { get => _moveNodeMenu; set => _moveNodeMenu = value; }

        /// <summary>
        /// 简易菜单3
        /// </summary>
        public System.Windows.Controls.ContextMenu MultiselectTreeMenu { get => _multiselectTreeMenu; set => _multiselectTreeMenu = value; }

        /// <summary>
        /// 目标节点
        /// </summary>
        public TreeListNode CurNode { get => _CurNode; set => _CurNode = value; }

        /// <summary>
        /// 拖拽节点
        /// </summary>
        public TreeListNode DragDNode { get => _DragDNode; set => _DragDNode = value; }


        /// <summary>
        /// Its DataControl.SelectedItems are the nodes that MoveNode moves, and its root Nodes
        /// collection stands in whenever a tree node has no parent, so it must be set before any
        /// move.
        /// </summary>
        public TreeListView CurListView { get => _CurListView; set => _CurListView = value; }

        /// <summary>
        /// Performs the actual tree move and the final focus in MoveNode, so it must be set before
        /// a menu click.
        /// </summary>
        public INodeTree<ProjectTreeNode> Control { get => _Control; set => _Control = value; }

        /// <summary>
        /// The property name carries an underscore but is public; it reads and writes the
        /// _pProjectOperation field declared below.
        /// </summary>
        public ProjectOperation _projectOperation { get => _pProjectOperation; set => _pProjectOperation = value; }

        /// <summary>
        /// 上移
        /// </summary>
        private AuthorityMenuItem _mMoveUp;

        /// <summary>
        /// 下移
        /// </summary>
        private AuthorityMenuItem _mMoveDown;

        /// <summary>
        /// 移为子项
        /// </summary>
        private AuthorityMenuItem _mMoveChild;

        /// <summary>
        /// 复制移上
        /// </summary>
        private AuthorityMenuItem _mCopyMoveUp;

        /// <summary>
        /// 复制移下
        /// </summary>
        private AuthorityMenuItem _mCopyMoveDown;

        /// <summary>
        /// 复制移为子
        /// </summary>
        private AuthorityMenuItem _mCopyMoveChild;

        /// <summary>
        /// 克隆移
        /// </summary>
        private AuthorityMenuItem _mCloneMove;

        /// <summary>
        /// 克隆移上
        /// </summary>
        private AuthorityMenuItem _mCloneMoveUp;

        /// <summary>
        /// 克隆移下
        /// </summary>
        private AuthorityMenuItem _mCloneMoveDown;

        /// <summary>
        /// 克隆移子项
        /// </summary>
        private AuthorityMenuItem _mCloneMoveChile;


        /// <summary>
        /// Backing field for the _projectOperation property; MoveNode uses it to reach ProjectMge
        /// for node lookups, update flags and the background save.
        /// </summary>
        private ProjectOperation _pProjectOperation;

        /// <summary>
        /// 模型操作上下文菜单构造函数
        /// </summary>
        /// <param name="projectOperation">项目维护操作实例</param>
        public TreeNodeMoveContextMenu(ProjectOperation projectOperation)
        {
            // Goes through the property setter, which stores the value in _pProjectOperation.
            this._projectOperation = projectOperation;
        }

        /// <summary>
        /// 创建带权限的菜单项
        /// </summary>
        /// <param name="header">菜单项的头名称</param>
        /// <param name="name">菜单项的键名称</param>
        /// <param name="clickEvent">菜单项的点击事件</param>
        /// <param name="id">菜单项的品标识号</param>
        /// <param name="parentId">菜单项的父级标识号</param>
        /// <param name="nNodeName">菜单项的节点名称</param>
        /// <param name="orderId">菜单项的排序号</param>
        /// <param name="authorityGroup">菜单项的权限组</param>
        /// <param name="authorityKey">菜单项的权限键</param>
        /// <param name="authorityUse">是否使用权限过滤展示菜单项</param>
        /// <returns>已创建的菜单项实例</returns>
        public AuthorityMenuItem CreatedAuthorityMenuItem(string header, string name, RoutedEventHandler clickEvent, int id, int parentId, string nNodeName, int orderId, string authorityGroup, string authorityKey, bool authorityUse)
        {
            // The Click handler is attached only when authorityUse is false, so with authority
            // filtering on, this method leaves the item with no click behaviour.
            AuthorityMenuItem item = new AuthorityMenuItem();
            item.Header = header;
            item.Name = name;
            if (!authorityUse && clickEvent != null)
                item.Click += new RoutedEventHandler(clickEvent);
            // Id, ParentId and OrderId are copied only when positive, and the string fields only
            // when non-empty. Passing -1 or null therefore leaves the AuthorityMenuItem default in
            // place, as the top-level items here do with ParentId -1.
            if (id > 0)
                item.Id = id;
            if (parentId > 0)
                item.ParentId = parentId;
            if (!string.IsNullOrEmpty(nNodeName))
                item.NNodeName = nNodeName;
            if (orderId > 0)
                item.OrderId = orderId;
            if (!string.IsNullOrEmpty(authorityGroup))
                item.AuthorityGroup = authorityGroup;
            if (!string.IsNullOrEmpty(authorityKey))
                item.AuthorityKey = authorityKey;
            return item;
        }

        /// <summary>
        /// 构建移动节点菜单
        /// </summary>
        /// <param name="authorityUse">是否使用权限过滤</param>
        private void CreatedMoveNodeMenu(bool authorityUse)
        {
            // Builds the whole move menu again on each call and replaces MoveNodeMenu together
            // with every item field, so earlier instances are no longer referenced here.
            MoveNodeMenu = new System.Windows.Controls.ContextMenu();
            MoveNodeMenu.MaxWidth = 180;
            _mMoveUp = CreatedAuthorityMenuItem("上移", "_mMoveUp", new RoutedEventHandler(MoveUp_Click), 106, -1, "上移", 7, "模型菜单", "上移", authorityUse);
            _mMoveDown = CreatedAuthorityMenuItem("下移", "_mMoveDown", new RoutedEventHandler(MoveDown_Click), 107, -1, "下移", 8, "模型菜单", "下移", authorityUse);
            _mMoveChild = CreatedAuthorityMenuItem("移为子项", "_mMoveChild", new RoutedEventHandler(MoveChild_Click), 108, -1, "移为子项", 9, "模型菜单", "移为子项", authorityUse);
            _mCopyMoveUp = CreatedAuthorityMenuItem("复制移上", "_mCopyMoveUp", new RoutedEventHandler(CopyMoveUp_Click), 109, -1, "复制移上", 10, "模型菜单", "复制移上", authorityUse);
            _mCopyMoveDown = CreatedAuthorityMenuItem("复制移下", "_mCopyMoveDown", new RoutedEventHandler(CopyMoveDown_Click), 110, -1, "复制移下", 11, "模型菜单", "复制移下", authorityUse);
            _mCopyMoveChild = CreatedAuthorityMenuItem("复制移为子项", "_mCopyMoveChild", new RoutedEventHandler(CopyMoveChild_Click), 111, -1, "复制移为子项", 12, "模型菜单", "复制移为子项", authorityUse);
            // The clone parent gets a null click handler, so it only opens its submenu. Its id 112
            // is the parentId given to the three clone children below, whose OrderId restarts at
            // 1–3 inside the submenu while top-level items run 7–13.
            _mCloneMove = CreatedAuthorityMenuItem("克隆复制...", "_mCloneMove", null, 112, -1, "克隆复制...", 13, "模型菜单", "克隆复制", authorityUse);
            _mCloneMoveUp = CreatedAuthorityMenuItem("克隆移为上项", "_mCloneMoveUp", new RoutedEventHandler(CloneMove_Click), 114, 112, "克隆移为上项", 1, "模型菜单", "克隆移为上项", authorityUse);
            _mCloneMove.Items.Add(_mCloneMoveUp);
            _mCloneMoveDown = CreatedAuthorityMenuItem("克隆移为下项", "_mCloneMoveDown", new RoutedEventHandler(CloneMoveDown_Click), 115, 112, "克隆移为下项", 2, "模型菜单", "克隆移为下项", authorityUse);
            _mCloneMove.Items.Add(_mCloneMoveDown);
            _mCloneMoveChile = CreatedAuthorityMenuItem("克隆移为子项", "_mCloneMoveChile", new RoutedEventHandler(CloneMoveChile_Click), 116, 112, "克隆移为子项", 3, "模型菜单", "克隆移为子项", authorityUse);
            _mCloneMove.Items.Add(_mCloneMoveChile);
            // The order of the Items.Add calls sets the on-screen order, which matches the OrderId
            // values 7 to 13 passed above.
            MoveNodeMenu.Items.Add(_mMoveUp);
            MoveNodeMenu.Items.Add(_mMoveDown);
            MoveNodeMenu.Items.Add(_mMoveChild);
            MoveNodeMenu.Items.Add(_mCopyMoveUp);
            MoveNodeMenu.Items.Add(_mCopyMoveDown);
            MoveNodeMenu.Items.Add(_mCopyMoveChild);
            MoveNodeMenu.Items.Add(_mCloneMove);
        }

        /// <summary>
        /// 设置树节点上下文显示内容
        /// </summary>
        /// <param name="sourceNodeType">源节点类型</param>
        /// <param name="targetNodeType">目标节点类型</param>
        public void SetTreeMenuVisibility(int sourceNodeType, int targetNodeType)
        {
            // Collapses every item, including the clone submenu entries, and then shows only Move
            // Up and Move Down. Whatever node types are passed in, only those two entries end up
            // visible after a call.
            _mMoveUp.Visibility = Visibility.Collapsed;
            _mMoveDown.Visibility = Visibility.Collapsed;
            _mMoveChild.Visibility = Visibility.Collapsed;
            _mCopyMoveUp.Visibility = Visibility.Collapsed;
            _mCopyMoveDown.Visibility = Visibility.Collapsed;
            _mCopyMoveChild.Visibility = Visibility.Collapsed;
            _mCloneMove.Visibility = Visibility.Collapsed;
            _mCloneMoveUp.Visibility = Visibility.Collapsed;
            _mCloneMoveDown.Visibility = Visibility.Collapsed;
            _mCloneMoveChile.Visibility = Visibility.Collapsed;
            _mMoveUp.Visibility = Visibility.Visible;
            _mMoveDown.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 检查当前项是否允许移动
        /// </summary>
        /// <param name="sourceNodeType">源节点类型</param>
        /// <param name="targetNodeType">目标节点类型</param>
        /// <returns></returns>
        public static bool IsAllowMove(int sourceNodeType, int targetNodeType)
        {
            // Acts as a lookup of allowed (source, target) pairs, and any pair not listed falls
            // through to false. For example, a FloorNode source onto a ModelNode target returns
            // true, while a ModelNode source onto a FloorNode target returns false because the
            // FloorNode block accepts only FloorNode, Motor and DetailsNode.
            if (targetNodeType == (int)FormNodeType.ModelNode)
                if (sourceNodeType == (int)FormNodeType.FloorNode)
                    return true;
            // A FloorNode source is accepted by four targets: ModelNode, SystemAlias,
            // ModelTypeNode and FloorNode.
            if (targetNodeType == (int)FormNodeType.SystemAlias)
            {
                if (sourceNodeType == (int)FormNodeType.SystemAlias)
                    return true;
                if (sourceNodeType == (int)FormNodeType.ModelTypeNode || sourceNodeType == (int)FormNodeType.FloorNode)
                    return true;
            }
            if (targetNodeType == (int)FormNodeType.ModelTypeNode)
            {
                if (sourceNodeType == (int)FormNodeType.ModelTypeNode)
                    return true;
                if (sourceNodeType == (int)FormNodeType.FloorNode)
                    return true;
            }
            if (targetNodeType == (int)FormNodeType.FloorNode)
            {
                if (sourceNodeType == (int)FormNodeType.FloorNode)
                    return true;
                if (sourceNodeType == (int)FormNodeType.Motor)
                    return true;
                if (sourceNodeType == (int)FormNodeType.DetailsNode)
                    return true;
            }
            if (targetNodeType == (int)FormNodeType.Motor)
            {
                if (sourceNodeType == (int)FormNodeType.Motor)
                    return true;
                if (sourceNodeType == (int)FormNodeType.DetailsNode)
                    return true;
            }
            if (targetNodeType == (int)FormNodeType.DetailsNode)
            {
                if (sourceNodeType == (int)FormNodeType.Motor)
                    return true;
                if (sourceNodeType == (int)FormNodeType.DetailsNode)
                    return true;
            }
            // SelfDefinedNode pairs only with itself, in both directions.
            if (targetNodeType == (int)FormNodeType.SelfDefinedNode)
                if (sourceNodeType == (int)FormNodeType.SelfDefinedNode)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true only when nodeType is one of the nine listed types; the list is rebuilt on
        /// every call.
        /// </summary>
        public static bool IsAllowMoveNodeType(int nodeType)
        {
            List<int> lstTreeSelfData = new List<int>
            {
                (int)FormNodeType.Base,
                (int)FormNodeType.ModelLibraryGroupData,
                (int)FormNodeType.ChangeLog,
                (int)FormNodeType.Comm,
                (int)FormNodeType.LevelDefFormula,
                (int)FormNodeType.LevelDefFormulaType,
                (int)FormNodeType.LevelDefFormulaSet,
                (int)FormNodeType.LevelDefGroup,
                (int)FormNodeType.AttachmentType1
            };
            return lstTreeSelfData.Contains(nodeType);
        }

        /// <summary>
        /// 克隆移为子项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloneMoveChile_Click(object sender, RoutedEventArgs e)
        {
            // Passes the shared CurNode and DragDNode fields, so both must be set before this menu
            // item is clicked.
            this.CloneMoveChile(this.CurNode, this.DragDNode);
        }

        /// <summary>
        /// 克隆移为下项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloneMoveDown_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 克隆移为上项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloneMove_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 复制移为子
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyMoveChild_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 复制移下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyMoveDown_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 复制移上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyMoveUp_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// 移为子项触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveChild_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Move Up and Move Down, this handler also asks the project operation to
            // refresh the tree after the move.
            this.MoveNode(MoveType.Child);
            _projectOperation.ReflashTree(null);


        }

        /// <summary>
        /// 向下单击触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            this.MoveNode(MoveType.Next);
        }

        /// <summary>
        /// 向上单击触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            this.MoveNode(MoveType.Prev);
        }


        /// <summary>
        /// 克隆移为子项
        /// </summary>
        /// <param name="curNode">当前目标节点</param>
        /// <param name="dragDNode">当前拖拽节点</param>
        private void CloneMoveChile(TreeListNode curNode, TreeListNode dragDNode)
        {
            if (curNode != null)
            { 
            }
        }

        

        /// <summary>
        /// 节点移动
        /// </summary>
        /// <param name="type">移动类型</param>
        public void MoveNode(MoveType type)
        {
            // needMoveTreeListNodes holds the view nodes to move, while sourceNodes and
            // targetNodes hold database records that StaticCommon.GetDelayedNodeLists checks
            // later.
            List<TreeListNode> needMoveTreeListNodes = new List<TreeListNode>();
            List<DbProjectNodes> sourceNodes = new List<DbProjectNodes>();
            List<DbProjectNodes> targetNodes = new List<DbProjectNodes>();

            // SelectedItems holds row data objects, so each one is mapped back to its tree node,
            // and items with no matching node are skipped.
            foreach (var item in CurListView.DataControl.SelectedItems)
            {
                var selectedNode = CurListView.GetNodeByContent(item);
                if (selectedNode != null)
                {
                    needMoveTreeListNodes.Add(selectedNode);
                    var pNode = selectedNode.Content as ProjectTreeNode;
                    // A database record is fetched only for nodes with a non-empty DataId or of
                    // type AttachmentType1 or AlterType. Records with a DataId go to targetNodes
                    // and the others go to sourceNodes, so an AlterType node with an empty DataId
                    // lands in sourceNodes.
                    if (pNode.DataId != Guid.Empty || pNode.TypeId == (int)FormNodeType.AttachmentType1 || pNode.TypeId == (int)FormNodeType.AlterType)
                    {
                        var tmpNodes = _projectOperation.ProjectMge.NodesMge.GetProjectNodeById(pNode.Id.ToString());
                        if (pNode.DataId != Guid.Empty)
                            targetNodes.Add(tmpNodes);
                        else
                            sourceNodes.Add(tmpNodes);
                    }
                }
            }

            // Nothing is moved without a DragDNode or a selection, though the database lookups
            // above have already run by this point.
            if (DragDNode != null && needMoveTreeListNodes.Count > 0)
            {
                // Both parents are read before Control.MoveNode runs, because the move can change
                // parent links and the check below needs the positions as they were before the
                // move.
                TreeListNode parentNode = (DragDNode?.ParentNode);
                TreeListNode curNodeParentNOde = (CurNode?.ParentNode);

                List<ProjectTreeNode> needMoveNodes = new List<ProjectTreeNode>();
                List<TreeListNode> needMoveTreeListViewNodes = new List<TreeListNode>();

                // Sorts the selection by its current OrderId, so Control.MoveNode receives the
                // nodes in ascending order rather than in selection order.
                var needMoveNodesLsit = needMoveTreeListNodes.OrderBy(i => ((ProjectTreeNode)i.Content).OrderId).ToList();


                // DragDNode is the anchor: the selected nodes are placed before it, after it, or
                // under it, according to type.
                Control.MoveNode(needMoveNodesLsit, this.DragDNode, type);

                // When both nodes share a parent and the move is not into a child list, only that
                // one sibling list changed, so renumbering it is enough.
                if (type != MoveType.Child && parentNode?.Id == curNodeParentNOde?.Id)
                {
                    // When both parents are null, the nodes sit at root level, so the view's root
                    // collection is renumbered instead.
                    needMoveNodes.AddRange(SortTreeNodeOrderId(parentNode?.Nodes ?? CurListView.Nodes));
                }
                else
                {
                    // May add null when DragDNode is a root node; null later stands for
                    // CurListView.Nodes. Contains also keeps a second null out.
                    needMoveTreeListViewNodes.Add(DragDNode.ParentNode);
                    ProjectTreeNode curPt = (ProjectTreeNode)DragDNode.Content;

                    foreach (var item in needMoveTreeListNodes)
                    {
                        // Runs after Control.MoveNode, so ParentNode is the item's parent after
                        // the move. Each distinct parent collection is collected once, so each is
                        // renumbered once.
                        if (!needMoveTreeListViewNodes.Contains(item.ParentNode))
                            needMoveTreeListViewNodes.Add(item.ParentNode);
                        ProjectTreeNode pt = (ProjectTreeNode)item.Content;
                        if (pt != null && curPt != null)
                        {
                            // Child takes the anchor's NodeId as the new ParentId. Next and Prev
                            // both take the anchor's ParentId, because the item becomes a sibling
                            // of the anchor.
                            switch (type)
                            {
                                case MoveType.Child:
                                    pt.ParentId = curPt.NodeId;
                                    break;
                                case MoveType.Next:
                                    pt.ParentId = curPt.ParentId;
                                    break;
                                case MoveType.Prev:
                                    pt.ParentId = curPt.ParentId;
                                    break;
                            }
                            // Writes the updated model back into the node's Content at its own
                            // position in its sibling collection, or in the root collection when
                            // it has no parent.
                            var siblingNodes = item.ParentNode?.Nodes ?? CurListView.Nodes;
                            int index = siblingNodes.IndexOf(item);
                            siblingNodes[index].Content = pt;
                        }
                    }
                }


                // Renumbers every collected sibling list, with null mapped to the root collection,
                // and gathers all renumbered models for the save.
                foreach (var item in needMoveTreeListViewNodes)
                {
                    needMoveNodes.AddRange(SortTreeNodeOrderId(item?.Nodes ?? CurListView.Nodes));
                }

                // The database records gathered in the selection loop are run through
                // StaticCommon.GetDelayedNodeLists, and whatever it returns is marked with
                // DataUpdateType.Update.
                var needUpdateDbProjectNodes = StaticCommon.GetDelayedNodeLists(_projectOperation.ProjectMge, sourceNodes, targetNodes);
                if (needUpdateDbProjectNodes.Length > 0)
                {
                    var dataUpdateTypes = new List<DataUpdateType> { DataUpdateType.Update };
                    _projectOperation.ProjectMge.UpdateDataUpdateType(needUpdateDbProjectNodes, dataUpdateTypes);
                }
                // The task is not awaited, so focus moves and MoveNode returns while the save may
                // still be running on a pool thread; its bool result is not used here.
                AsyncUpdateProjectNode(needMoveNodes);
                Control.FocusNode(CurNode, true);

            }
        }

        /// <summary>
        /// 同级若存在 按OrderId进行排序
        /// </summary>
        /// <param name="allNodes"></param>
        private List<ProjectTreeNode> SortTreeNodeOrderId(TreeListNodeCollection allNodes)
        {
            // Sets OrderId to the 1-based position in the collection. A null Content still uses up
            // its index, so for contents [A, null, B] A gets 1 and B gets 3.
            List<ProjectTreeNode> tmpUpdateNodes = new List<ProjectTreeNode>();

            for (int j = 0; j < allNodes.Count; j++)
            {
                ProjectTreeNode node = (ProjectTreeNode)allNodes[j].Content;
                if (node != null)
                {
                    node.OrderId = j + 1;
                    tmpUpdateNodes.Add(node);
                }
            }
            return tmpUpdateNodes;
        }

        /// <summary>
        /// 异步更新节点至数据库
        /// </summary>
        private async Task<bool> AsyncUpdateProjectNode(List<ProjectTreeNode> needMoveNodes)
        {
            // Runs the save on the thread pool with the same ProjectTreeNode instances the tree
            // shows, already changed by MoveNode.
            var result = await Task.Run(() =>
            {
                return _projectOperation.UpdateProjectNode(needMoveNodes);
            });

            return result;
        }

        public static double CalPointsDistance(Point pos1, Point pos2)
        {
            // Straight-line distance between two points: (0,0) and (3,4) give differences 3 and 4,
            // and sqrt(9 + 16) = 5.
            var disX = Math.Abs(pos1.X - pos2.X);
            var disY = Math.Abs(pos1.Y - pos2.Y);
            return Math.Sqrt(Math.Pow(disX, 2) + Math.Pow(disY, 2));
        }

    }
}
