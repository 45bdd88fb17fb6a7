/*
 * Loads, orders and navigates the nodes of a project tree shown in a DevExpress TreeList, reading
 * rows from the shared `_projectMge` store. Rows are mapped to `ProjectTreeNode` with AutoMapper,
 * and each mapped node gets the same store reference. Children load lazily: `LoadChildNodes` fills
 * a visual node only when it has none yet, and `ReflashChildNodes` clears it first to force a
 * reload. To find a node, `LocateNode` walks down from the root along the target's ancestor list,
 * loading each missing level as it goes, and then hands the result to `FocusedNode`.
 * `SetEndNodeAndLocate`, `DoEndNodeAndLocate` and `GetEndNode` find the deepest last-ordered
 * descendant and locate it the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using AutoMapper;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Bussiness.CldProjectMan;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 专项任务操作类
    /// </summary>
    public partial class ProjectOperation : IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddCldProjectTree(List<string> newProjects, ProjectTreeModel parentProject, ProjectTreeModel source,
            DataSourceType type)
        {
            // A new CldProjectOperation is built over the same store on every call, so no state is
            // kept here between calls; the result is whatever that operation returns.
            CldProjectOperation oper = new CldProjectOperation(_projectMge);
            return oper.AddCldProjectTree(newProjects, parentProject, source, type);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddProjectTree(List<string> newProjects, ProjectTreeModel parentProject, ProjectTreeModel source,
            DataSourceType type)
        {
            // Same delegation as AddCldProjectTree, but to CldProjectOperation.AddProjectTree.
            CldProjectOperation oper = new CldProjectOperation(_projectMge);
            return oper.AddProjectTree(newProjects, parentProject, source, type);
        }

        

        /// <summary>
        /// 获取子节点
        /// </summary>
        /// <param name="nodeInfo">节点信息</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ProjectTreeNode> GetChildNodes(ProjectTreeNode nodeInfo)
        {
            List<ProjectTreeNode> res = new List<ProjectTreeNode>();

            if (_projectMge != null)
            {
                // With no node given, the query asks for the children of Guid.Empty, the same
                // parent id SetEndNodeAndLocate uses when it has no current node.
                var nodeId = Guid.Empty.ToString();

                if (nodeInfo != null)
                {
                    nodeId = nodeInfo.NodeId;
                }

                // Nothing is mapped when the store is null, so callers then get an empty list,
                // never null.
                res = Mapper.Map<DbProjectTreeNode[], List<ProjectTreeNode>>(_projectMge.GetCldTreeNodes(nodeId));

                foreach (var v in res)
                {
                    v.ProjectMge = _projectMge;
                }

                // Child order is rebuilt only for these three parent types; other parents keep the
                // order the store returned. Example: the mapped templates list names [B, A], and
                // the children are templates "a", "C", "b" plus other nodes X (OrderId 2) and Y
                // (OrderId 1). The ordered templates come out as [b, a], then the leftover "C",
                // then the others by OrderId, giving [b, a, C, Y, X].
                if (nodeInfo != null)
                {
                    //如果是母版模板
                    if (nodeInfo.TypeId == (int)NodeTreeType.MotherbaseTemplate ||
                        nodeInfo.TypeId == (int)NodeTreeType.DocFolder ||
                        nodeInfo.TypeId == (int)NodeTreeType.BindingFolder)
                    {
                        List<ProjectTreeNode> expandNodes = new List<ProjectTreeNode>();

                        var templates = res.Where(x => x.TypeId == (int)NodeTreeType.MotherbaseTemplate)?.ToList();

                        var sortFiles = new List<ProjectTreeNode>();

                        if (templates != null)
                        {
                            //有序展示
                            foreach (PackFileModel template in GetMappeTemplates())
                            {
                                // Names are compared lower-cased and trimmed, so " B " matches
                                // "b"; a name listed twice in the mapped templates adds its nodes
                                // twice.
                                var eleTemps = templates.Where(x =>
                                    template.Name.ToLower().Trim().Equals(x.Name.ToLower().Trim())).ToList();
                                if (eleTemps != null)
                                {
                                    sortFiles.AddRange(eleTemps);
                                }
                            }

                            // Templates not matched by any mapped name follow the matched ones,
                            // sorted by Name and then by OrderId; Except depends on how
                            // ProjectTreeNode compares for equality.
                            var t = templates.Except(sortFiles).OrderBy(x => x.Name).ThenBy(x => x.OrderId).ToList();
                            if (t!=null)
                            {
                                sortFiles.AddRange(t);
                            }
                        }

                        expandNodes.AddRange(sortFiles);

                        // Non-template children always come after all templates, ordered only by
                        // OrderId.
                        var other = res.Where(x => x.TypeId != (int)NodeTreeType.MotherbaseTemplate).OrderBy(x => x.OrderId)?.ToList();

                        if (other != null)
                        {
                            expandNodes.AddRange(other);
                        }

                        res = expandNodes;
                    }
                }
            }

            return res;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<DbProjectTreeNode> GetSafeScoreCells(string nodeName, string bindingId)
        {
            List<DbProjectTreeNode> res = new List<DbProjectTreeNode>();
            if (_projectMge != null)
            {
                // The ServiceSheetFile type id is passed along with the name and binding id; an
                // empty list is returned when there is no store.
                res = _projectMge.GetSafeScoreCells(nodeName, bindingId, (int)NodeTreeType.ServiceSheetFile);
            }

            return res;
        }

        /// <summary>
        /// 获取所有父节点
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ProjectTreeNode> GetAllParentNodes(string nodeId)
        {
            List<ProjectTreeNode> res = new List<ProjectTreeNode>();

            if (_projectMge != null)
            {
                // LocateNode uses this list as the ancestor chain of its target and matches tree
                // content against it with Contains.
                res = Mapper.Map<List<DbProjectTreeNode>, List<ProjectTreeNode>>(_projectMge.GetParentNodes(nodeId));

                foreach (var v in res)
                {
                    v.ProjectMge = _projectMge;
                }
            }

            return res;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProjectTreeNode GetParentNode(List<int> parentTypeIds)
        {
            // Starts at the focused node and returns it if its TypeId is listed; otherwise it
            // climbs ParentNode until a listed type is found. Example: the list is [2], and the
            // focused node is type 5, its parent type 3 and its grandparent type 2; the
            // grandparent is returned. Null comes back when nothing is focused, when no ancestor
            // matches, or when the focused node is ProjectRootNode and its own type is not listed.
            TreeListNode curNode = _projectTree.TreeList.View.FocusedNode;
            if (curNode != null)
            {
                if (parentTypeIds.Contains(((curNode.Content as ProjectTreeNode).TypeId)))
                {
                    return curNode.Content as ProjectTreeNode;
                }
                else if (curNode != ProjectRootNode)
                {
                    var p = curNode.ParentNode;
                    while (p != null && !parentTypeIds.Contains((p.Content as ProjectTreeNode).TypeId))
                    {
                        p = p.ParentNode;
                    }

                    return p == null ? null : (p.Content as ProjectTreeNode);
                }
            }

            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ProjectTreeNode> GetInspectNodes(string nodeId)
        {
            List<ProjectTreeNode> res = new List<ProjectTreeNode>();

            if (_projectMge != null)
            {
                // These rows are DbProjectNodes rather than DbProjectTreeNode; only those with
                // TypeId below 9 are mapped.
                res = Mapper.Map<List<DbProjectNodes>, List<ProjectTreeNode>>(
                    _projectMge.GetInspectNodes(nodeId).Where(x => x.TypeId < 9).ToList());

                foreach (var v in res)
                {
                    v.ProjectMge = _projectMge;
                }
            }

            return res;
        }

        /// <summary>
        /// 获取所有子节点
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<DbProjectTreeNodeInfor> GetAllChildNodes(string parentId)
        {
            // Returns the store's rows unmapped, and no ProjectMge is set on them.
            return _projectMge.GetAllChildNodes(parentId);
        }

        /// <summary>
        /// 获取项目节点
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProjectTreeNode GetProjectNode(string id)
        {
            // Null is returned when the id is unknown; DoEndNodeAndLocate relies on this to skip
            // locating.
            DbProjectTreeNode dbProjectTree = _projectMge.GetTreeNode(id);

            if (dbProjectTree != null)
            {
                var projectNode = Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(dbProjectTree);
                projectNode.ProjectMge = _projectMge;
                return projectNode;
            }

            return null;
        }

        /// <summary>
        /// 加载子节点
        /// </summary>
        /// <param name="node"></param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadChildNodes(TreeListNode node)
        {
            if (node != null)
            {
                //加载该节点
                ProjectTreeNode curNode = _projectTree.GetNodeInfo(node);

                // Loading only into a node with no children keeps repeated expansion from adding
                // duplicates; a node with no child rows is marked as not expandable instead.
                if (curNode != null && !node.HasChildren)
                {
                    var children = GetChildNodes(curNode);

                    if (children != null && children.Count > 0)
                    {
                        _projectTree.LoadTree(node, children);
                    }
                    else
                    {
                        _projectTree.SetAllowExpand(node, false);
                    }
                }
            }
        }

        /// <summary>
        /// 重新加载子节点
        /// </summary>
        /// <param name="node"></param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReflashChildNodes(TreeListNode node)
        {
            // Clearing first lets LoadChildNodes pass its HasChildren check and fetch fresh rows;
            // a null node is ignored by both steps.
            node?.Nodes.Clear();
            this.LoadChildNodes(node);
        }

        /// <summary>
        /// 更新项目节点
        /// </summary>
        /// <param name="nodes"></param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateProjectNode(List<ProjectTreeNode> nodes)
        {
            // Each row carries only Id, NodeId, ParentId and OrderId, which is all UpdateOrderId
            // is given; with no store the result is false.
            var orders = new DbProjectNodes[nodes.Count];

            for (int i = 0; i < nodes.Count; i++)
            {
                var node = nodes[i];

                orders[i] = new DbProjectNodes()
                {
                    Id = node.Id.ToString(),
                    NodeId = node.NodeId,
                    ParentId = node.ParentId,
                    OrderId = node.OrderId
                };
            }

            return _projectMge?.UpdateOrderId(orders) ?? false;
        }

        /// <summary>
        /// 设置最后一个插入节点
        /// </summary>
        /// <param name="curNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetEndNodeAndLocate(ProjectTreeModel curNode)
        {
            //最后一个插入的节点
            DbProjectNodes endNode = null;
            if (curNode != null)
            {
                // The child with the highest OrderId counts as the last one inserted; a null node
                // falls back to the top-level children of Guid.Empty.
                endNode = _projectMge.NodesMge.GetChildNodes(curNode.NodeId.ToString())?.OrderByDescending(x => x.OrderId)
                    .FirstOrDefault();
            }
            else
            {
                endNode = _projectMge.NodesMge.GetChildNodes(Guid.Empty.ToString())?.OrderByDescending(x => x.OrderId)
                    .FirstOrDefault();
            }

            DoEndNodeAndLocate(endNode);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DoEndNodeAndLocate(DbProjectNodes node)
        {
            if (node != null)
            {
                // GetEndNode goes further down from the last child, so the node located is the
                // deepest last descendant, not the direct child.
                DbProjectNodes endNode = GetEndNode(node);
                if (endNode != null)
                {
                    ProjectTreeNode projectTreeNode = GetProjectNode(endNode.Id.ToString());
                    if (projectTreeNode != null)
                    {
                        LocateNode(projectTreeNode);
                    }
                }
            }

            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DbProjectNodes GetEndNode(DbProjectNodes curNode)
        {
            if (curNode != null)
            {
                // Recursion picks the highest-OrderId child at each level until a node has no
                // children. Example: A has children A1 (OrderId 1) and A2 (OrderId 3), and A2 has
                // one child A2a, so the result is A2a. Recursion depth equals the depth of the
                // subtree.
                DbProjectNodes endNode =
                    _projectMge.NodesMge.GetChildNodes(curNode.NodeId.ToString())?.OrderByDescending(x => x.OrderId)
                        .FirstOrDefault();

                if (endNode != null)
                {
                    return GetEndNode(endNode);
                }

                return curNode;
            }

            return null;
        }

        /// <summary>
        /// 定位节点
        /// </summary>
        /// <param name="lastNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TreeListNode LocateNode(ProjectTreeNode lastNode,bool needFocused=true)
        {

            // The walk starts from the root of the tree's current node; without one, nothing can
            // be located and null is returned.
            TreeListNode rootNode = _projectTree.GetRootNode(_projectTree.CurNode);
            if (rootNode == null)
            {
                return null;
            }

            // 获取所有父节点
            var treeNodes = GetAllParentNodes(lastNode.NodeId);

            // The first loop only follows nodes already loaded in the TreeList, stepping into the
            // child whose content is in the ancestor list, and stops at the first level that has
            // no such child.
            TreeListNode next = rootNode;

            while (next.HasChildren)
            {
                var child = next.Nodes.Where(x => treeNodes.Contains(x.Content as ProjectTreeNode)).FirstOrDefault();
                if (child == null)
                {
                    break;
                }

                next = child;
            }

            //最后能定位到的节点
            var lastCanLocate = next;
            var projectTreeNode = lastCanLocate.Content as ProjectTreeNode;

            // From the deepest loaded match, each pass reloads that node's children from the
            // store, expands it, and steps to the next ancestor, whose ParentId equals the current
            // NodeId. The loop stops on reaching the target's NodeId or when the reloaded level
            // holds no ancestor.
            while (projectTreeNode.NodeId != lastNode.NodeId)
            {
                //加载下一级
                var children = GetChildNodes(projectTreeNode);
                // The children are cleared before LoadTree so that nodes loaded earlier are not
                // added twice.
                lastCanLocate.Nodes.Clear();
                _projectTree.LoadTree(lastCanLocate, children);
                _projectTree.ExpandedAllParentNode(lastCanLocate);

                projectTreeNode =
                    treeNodes.Where(x => x.ParentId == projectTreeNode.NodeId)
                        .FirstOrDefault();

                lastCanLocate =
                    lastCanLocate.Nodes.Where(x => treeNodes.Contains(x.Content as ProjectTreeNode)).FirstOrDefault();

                if (lastCanLocate == null)
                {
                    break;
                }
            }

            // 定位焦点
            if (needFocused)
            {
                // lastCanLocate can be null when the chain broke; FocusedNode then does nothing,
                // and the caller receives null.
                FocusedNode(lastCanLocate);
            }

            return lastCanLocate;
        }

        /// <summary>
        /// 焦点节点
        /// </summary>
        /// <param name="rootNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FocusedNode(TreeListNode rootNode)
        {
            if (rootNode == null)
            {
                return;
            }

            // Focus lands on the given node first and then moves to its last child, so after
            // LocateNode the focused node is one level below the located node whenever that node
            // has children.
            _projectTree.FocusNode(rootNode, true);

            if (_projectTree.TreeList.View.FocusedNode.HasChildren)
            {
                _projectTree.FocusNode(_projectTree.TreeList.View.FocusedNode.Nodes[_projectTree.TreeList.View.FocusedNode.Nodes.Count - 1], true);
            }
            else
            {
                // With no loaded children, they are fetched, loaded and expanded so that the last
                // one can take focus; a leaf keeps focus on itself.
                var children = GetChildNodes(rootNode.Content as ProjectTreeNode);
                if (children.Count > 0)
                {
                    rootNode.Nodes.Clear();
                    _projectTree.LoadTree(rootNode, children);
                    _projectTree.ExpandedAllParentNode(rootNode);
                    _projectTree.FocusNode(rootNode.Nodes[rootNode.Nodes.Count - 1], true);
                }
            }

            return;
        }

        /// <summary>
        /// 获取新焦点
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TreeListNode GetNewFocusedNode()
        {
            TreeListNode focusedNode = null;
            //激活其他最近的节点或父节点
            TreeListNode curNode = ProjectTree.TreeList.View.FocusedNode;
            if (curNode != null)
            {
                if (curNode.ParentNode != null)
                {
                    // The replacement focus is the next sibling, then the previous one, then the
                    // parent. Example: siblings [a, b, c] with c focused give index 2; 3 is not
                    // below the count 3, so b is chosen.
                    int index = curNode.ParentNode.Nodes.IndexOf(curNode);

                    //后一个
                    if ((index + 1) < curNode.ParentNode.Nodes.Count)
                    {
                        focusedNode = curNode.ParentNode.Nodes[index + 1];
                    }
                    //前一个
                    else if ((index - 1) >= 0)
                    {
                        focusedNode = curNode.ParentNode.Nodes[index - 1];
                    }
                    //父节点
                    else
                    {
                        focusedNode = curNode.ParentNode;
                    }
                }
                else
                {
                    // Nodes without a parent fall back to ProjectRootNode; when nothing is
                    // focused, the result is null.
                    focusedNode = ProjectRootNode;
                }
            }

            return focusedNode;
        }
    }
}
