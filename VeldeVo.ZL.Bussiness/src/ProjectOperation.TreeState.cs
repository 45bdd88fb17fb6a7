/*
 * Saves and restores the project tree's expand state and focused node, and checks whether new
 * cells may be built from selected templates. Expand states are kept in the shared list
 * _projectTreeNodeState as NodeId/IsExpand pairs, which is filled by a depth-first walk and
 * written to or read from a JSON file. Restoring rebuilds child nodes with GetChildNodes and
 * LoadTree while walking down, so the saved states decide how much of the tree is loaded.
 * ReflashTree saves first and restores second, because restoring clears the nodes it rebuilds.
 */
using AutoMapper;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.UserConfig;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 处理项目的一些增删查改
    /// </summary>
    public partial class ProjectOperation : IDisposable
    {
        /// <summary>
        /// 根据默认的记录文件，加载出树，并显示默认节点
        /// </summary>
        public void FocusedNodeDefaultState()
        {
            // 在展开的状态下以保存的文件记录为主  

            if (this.ProjectRootNode != null)
            {
                // Reading the state file also replaces the shared _projectTreeNodeState list,
                // which is the same list returned here.
                var nodesStates =
                    this.GetVisitTreeNodeSaveState(this.DefaultTreeNodeStateFilePath);

                var projectNodeName = FileHelper.ReadFile(this.DefaultTreeNodePath);
                // The focus file holds comma-separated node ids along the path to the node to
                // focus, e.g. "a,b,c" gives three ids to match at each level.
                var focusedIdPath = projectNodeName.Split(',');
                var parentNode = this.ProjectRootNode;
                var focusNode = this.ProjectRootNode;
                // 赋予根节点其展开的状态
                this.RecoverTreeNodeExpandState(this.ProjectRootNode, nodesStates);
                // Walks down one level per pass, following only an expanded child whose id is on
                // the focus path; the loop stops when no such child exists or the current node has
                // no children.
                while (parentNode != null && parentNode.Nodes.Count != 0)
                {
                    bool focusChange = false;
                    foreach (TreeListNode childNode in parentNode.Nodes)
                    {
                        // Children are dropped and reloaded from data so each level shows current
                        // nodes before its expand state is applied.
                        childNode.Nodes.Clear();

                        var projectNode = this._projectTree.GetNodeInfo(childNode);
                        var allChildNodes = this.GetChildNodes(projectNode);
                        this._projectTree.LoadTree(childNode, allChildNodes);
                        this.RecoverTreeNodeExpandState(childNode, nodesStates);
                        // If several children at one level match the path, the last one in order
                        // becomes the focus and the parent for the next pass.
                        if (focusedIdPath.Contains(projectNode.NodeId))
                        {
                            focusNode = childNode;

                            // 如果是展开，向下进入
                            if (childNode.IsExpanded)
                            {
                                parentNode = childNode;
                                focusChange = true;
                            }
                        }
                    }
                    // A matched but collapsed child is still focused, but the walk ends there.
                    if (!focusChange) { parentNode = null; }
                }
                // 默认聚焦到某一个节点 
                this._projectTree.FocusNode(focusNode, true);
            }
        }

        /// <summary>
        /// 保存树节点展开状态，以备进入页面直接加载
        /// </summary>
        public void SaveProjectTreeNodeState(TreeListNode parentNode)
        {
            // With no node given, the first top-level node of the view is used as the root.
            if (parentNode == null && this._projectTree != null && this._projectTree.TreeList.View != null)
            {
                parentNode = this._projectTree.TreeList.View.Nodes[0];
            }
            // The list is emptied first, so each save holds only the nodes of the tree being
            // walked.
            this._projectTreeNodeState.Clear();
            this.VisitTreeNodeSaveState(parentNode);
        }

        /// <summary>
        /// 遍历树，进行树状态保存
        /// </summary>
        /// <param name="parentNode"></param>
        private void VisitTreeNodeSaveState(TreeListNode parentNode)
        {
            // Pre-order depth-first walk: the node is recorded before its children, and only nodes
            // already loaded in the view are visited.
            if (parentNode != null)
            {
                var nodeKey = (parentNode.Content as ProjectTreeNode)?.NodeId;
                // Duplicate ids are skipped, so the first visited node with an id keeps its state;
                // a node whose Content is not a ProjectTreeNode is stored with a null id.
                if (this._projectTreeNodeState.All(n => n.NodeId != nodeKey))
                {
                    this._projectTreeNodeState.Add(new NodeStateInfo()
                    {
                        NodeId = nodeKey,
                        IsExpand = parentNode.IsExpanded
                    });
                }
                if (parentNode.Nodes != null && parentNode.Nodes.Count > 0)
                {
                    for (int i = 0; i < parentNode.Nodes.Count; i++)
                    {
                        this.VisitTreeNodeSaveState(parentNode.Nodes[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 遍历树，进行树状态保存到文件中
        /// </summary>
        /// <param name="parentNode"></param>
        public void SaveVisitTreeNodeState(TreeListNode parentNode, string filePath)
        {
            // 收集树节点 
            if (this._projectTreeNodeState == null)
            {
                // SaveProjectTreeNodeState calls Clear on this list, so it must exist before that
                // call.
                this._projectTreeNodeState = new List<NodeStateInfo>();
            }
            this.SaveProjectTreeNodeState(parentNode);

            // 保存成文件
            if (this._projectTreeNodeState.Count != 0 && !string.IsNullOrEmpty(filePath))
            {
                var projectTreeNode = JsonHelper.JsonSerializer<List<NodeStateInfo>>(this._projectTreeNodeState);
                FileHelper.WriteFile(filePath, projectTreeNode, true);
            }
        }

        /// <summary>
        /// 解析状态
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public List<NodeStateInfo> GetVisitTreeNodeSaveState(string filePath)
        {
            // With an empty path the file is not read and the list already in memory is returned.
            if (!string.IsNullOrEmpty(filePath))
            {
                var pProjectTreeNode = FileHelper.ReadFile(filePath);
                try
                {
                    // A file that deserializes to null gives an empty list; on a parse error the
                    // error is logged and the previous list is returned unchanged.
                    this._projectTreeNodeState = JsonHelper.DeserializeObject<List<NodeStateInfo>>(pProjectTreeNode) ?? new List<NodeStateInfo>();
                }
                catch (Exception ex)
                {
                    PmLogFactory.Instance.Error("JSON解析失败", ex);
                }
            }
            return this._projectTreeNodeState;
        }

        /// <summary>
        /// 恢复节点状态
        /// </summary>
        /// <param name="defaultNode"></param>
        private void RecoverTreeNodeExpandState(TreeListNode defaultNode, List<NodeStateInfo> nodeState)
        {
            var nodeContent = this._projectTree.GetNodeInfo(defaultNode);
            // Nodes with no saved entry keep their current expand state; a saved entry sets it,
            // and the first match wins when ids repeat.
            if (nodeState != null && nodeState.Any(n => n.NodeId == nodeContent.NodeId))
            {
                defaultNode.IsExpanded = nodeState.FirstOrDefault(n => n.NodeId == nodeContent.NodeId)?.IsExpand ?? false;
            }
        }

        /// <summary>
        /// 遍历树，恢复状态
        /// </summary>
        /// <param name="parentNode"></param>
        private void VisitTreeNodeRecoverState(TreeListNode parentNode)
        {
            var projectTreeNode = parentNode.Content as ProjectTreeNode;
            if (this._projectTreeNodeState.Any(n => n.NodeId == projectTreeNode.NodeId))
            {
                var state = this._projectTreeNodeState.FirstOrDefault(n => n.NodeId == projectTreeNode.NodeId);
                // Children are loaded only for nodes saved as expanded, so collapsed branches stay
                // unloaded and the walk below does not enter them.
                if (state != null && state.IsExpand)
                {
                    var nodes = this.GetChildNodes(projectTreeNode);
                    this._projectTree.LoadTree(parentNode, nodes);
                }
                // Reached only when an entry exists, so state is not null here.
                parentNode.IsExpanded = state?.IsExpand ?? false;
            }
            // Recursion goes into whatever children the node now has, which after the clear in
            // RecoverProjectTreeNodeState are only those just loaded.
            if (parentNode.HasChildren)
            {
                for (int i = 0; i < parentNode.Nodes.Count; i++)
                {
                    this.VisitTreeNodeRecoverState(parentNode.Nodes[i]);
                }
            }
        }

        /// <summary>
        /// 恢复项目树节点状态 
        /// </summary>
        public void RecoverProjectTreeNodeState(TreeListNode parentNode)
        {
            // With no node given, the whole tree is rebuilt: the root's Id is read before the view
            // is cleared, then a fresh root is fetched and loaded as the only top-level node.
            if (parentNode == null)
            {
                var rootProjectTreeNode = this._projectTree.TreeList.View.Nodes[0].Content as ProjectTreeNode;
                this._projectTree.TreeList.View.Nodes.Clear();
                var rootNode = this.GetProjectNode(rootProjectTreeNode.Id.ToString());
                var lstChilds = new List<ProjectTreeNode>();
                lstChilds.Add(rootNode);
                this._projectTree.LoadTree(null, lstChilds);
                parentNode = this._projectTree.TreeList.View.Nodes[0];
            }
            // Existing children are removed so the walk reloads them from data and applies the
            // saved states.
            parentNode.Nodes.Clear();
            this.VisitTreeNodeRecoverState(parentNode);
        }

        /// <summary>
        /// 项目树刷新
        /// </summary>
        public void ReflashTree(TreeListNode parentNode = null)
        {
            // 保存节点状态
            this.SaveProjectTreeNodeState(parentNode);

            // 恢复节点
            this.RecoverProjectTreeNodeState(parentNode);
        }

        /// <summary>
        /// 检验是否拥构建格子的权限
        /// </summary>
        /// <param name="selectedObjects"></param>
        public bool CheckNewCellAuthoriy(List<SelectedObject> selectedObjects)
        {
            var result = true;
            // Totals per template manager the number of cells to create: parts times non-group
            // nodes, e.g. 3 parts and 7 non-group nodes add 21.
            var selectedObjss = new Dictionary<ITemplateMge, int>();
            foreach (var selectedObj in selectedObjects)
            {
                if (selectedObjss.ContainsKey(selectedObj.TemplateNode.TemplateMge))
                {
                    selectedObjss[selectedObj.TemplateNode.TemplateMge] +=
                        selectedObj.Parts.Count * selectedObj.Nodes.Count(n => !n.IsGroup);
                }
                else
                {
                    selectedObjss.Add(selectedObj.TemplateNode.TemplateMge, selectedObj.Parts.Count * selectedObj.Nodes.Count(n => !n.IsGroup));
                }
            }
            // Stops at the first template manager that fails; an empty selection returns true.
            foreach (var sob in selectedObjss)
            {
                #region 判断软加密
                var templateDbInfo = sob.Key.GetFirstPackInfo();
                // A template manager without pack info always refuses the request.
                if (templateDbInfo == null)
                {
                    result = false;
                    break;
                }
                // A manager with module privilege is skipped, so the limits below only apply
                // without it.
                if (LockManager.Instance.HasModulePrivilege(templateDbInfo.SoftId, templateDbInfo.SpecId, templateDbInfo.AreaId, false))
                {
                    continue;
                }
                // Without privilege, 20 or more new cells for one manager are refused, e.g. the 21
                // above.
                if (sob.Value >= 20)
                {
                    result = false;
                    break;
                }
                // Also refused when the project already holds 20 or more non-group nodes built
                // from the same template pack, whatever the new count.
                var projectNodes = this.ProjectMge.GetTreeNodeByTemplatePackGuid(templateDbInfo.PackGuid).Where(n => n.IsGroup == 0).ToArray();
                if (projectNodes.Length >= 20)
                {
                    result = false;
                    break;
                }
                #endregion
            }

            return result;
        }

    }
}
