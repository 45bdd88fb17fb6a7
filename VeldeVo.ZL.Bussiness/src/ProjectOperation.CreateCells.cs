/*
 * Creates project cell nodes from selected template nodes inside a project-database transaction
 * paired with a FileCopier task, and answers permission and template-lookup questions about them.
 * The three Create methods share one path: open the transaction and copy task, expand each
 * selection through TransSelectableTreeNodesToTemplateTreeNodeBindingChildren, hand each
 * TemplateTreeNode to a builder, then commit both or roll both back and log. Each returns a
 * success flag plus the Id of the last model built. CheckQuickNewCellAuthoriy caps node counts for
 * accounts without module privilege, and GetMappeTemplate turns a node's template pack into a
 * PackFileModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness.CellNodeBuilder;
using VeldeVo.ZL.Cell.WinCell;

namespace VeldeVo.ZL.Bussiness
{
    public partial class ProjectOperation : IDisposable
    {
        #region 快速新建



        #endregion
        /// <summary>
        /// Returns (true, lastId) after committing, or (false, lastId) after rolling back; lastId
        /// stays empty when no builder produced a model, and on failure it keeps whatever Id was
        /// reached before the exception.
        /// </summary>
        public Tuple<bool, string> CreateCells(IEnumerable<SelectedObject> templateCellNodes, string projectId)
        {
            string lastId = string.Empty;
            // The transaction and copy task are opened before the try block, so an exception while
            // opening them reaches the caller instead of producing a false result.
            _projectMge.BeginTransation();
            var copier = new FileCopier();
            copier.BeginTask();
            try
            {
                // Sync trees are read once; if any exist, every template node takes the QuickAdd
                // path below instead of the builder factory.
                var projectTrees = _projectMge.ProjectTreeMge.Get(p => p.IsSync).ToList();
                var projectNode = _projectMge.NodesMge.GetProjectRootById(projectId);
                foreach (var cellNode in templateCellNodes.ToArray())
                {
                    foreach (var node in TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(cellNode))
                    {
                        if (node.Node is TemplateTreeNode nodeObj)
                        {
                            if (projectTrees.Where(p => p.IsSync).Count() > 0)
                            {
                                projectTrees.ForEach(p =>
                                {
                                    // The QuickAdd arguments come only from the tree entry, the
                                    // temp pack database path and projectId, not from node, so
                                    // each sync tree is added once per template node visited, and
                                    // lastId is not updated on this path.
                                    _projectMge.ProjectTreeMge.QuickAdd(copier,
                                        p.ScrProjectId,
                                        VeldeVo.ZL.SystemParame.GetPackFileContainer.GetTempFileFullDbPath(),
                                        p.TemplateId, projectId);

                                });

                            }
                            else
                            {

                                // The builder is picked by the template node's TypeId and gets the
                                // shared copier and project root, so its file copies belong to the
                                // same task that is committed or rolled back below.
                                var dataModels = CellNodeBuilder.CellNodeBuilderFactory.Create(nodeObj.TypeId, _projectMge, copier, projectNode)?
                                    .Build(node, nodeObj.TemplateMge, cellNode.Parts);
                                if (dataModels.Count() > 0)
                                {
                                    // lastId is overwritten for every built node, so after the
                                    // loops it holds the last model of the last node; nodes
                                    // yielding 2 and then 3 models leave the third model of the
                                    // second node.
                                    lastId = dataModels.ToList()[dataModels.Count() - 1].Id;
                                }
                            }

                        }
                    }

                }

                // The database is committed before the copied files; on failure the order is
                // reversed, with files rolled back first.
                _projectMge.Commit();
                copier.Commit();
                return new Tuple<bool, string>(true, lastId);
            }
            catch (Exception ex)
            {
                // Rolling back both undoes every node built in this call, not just the one that
                // failed, even though lastId may already be set.
                copier.RollBack();
                _projectMge.RollBack();
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return new Tuple<bool, string>(false, lastId);
            }

        }

        /// <summary>
        /// Same transaction pattern as CreateCells, but every TemplateTreeNode goes through
        /// PartSubentryNodeBuilder.BuildPart under curProjectNode, whatever its TypeId, and there
        /// is no sync-tree path.
        /// </summary>
        public Tuple<bool, string> CreatePartCells(IEnumerable<SelectedObject> templateCellNodes, string projectId, ProjectTreeNode curProjectNode)
        {
            var lastId = string.Empty;
            ProjectMge.BeginTransation();
            var copier = new FileCopier();
            copier.BeginTask();
            try
            {
                var projectNode = ProjectMge.NodesMge.GetProjectRootById(projectId);
                foreach (var cellNode in templateCellNodes.ToArray())
                {
                    foreach (var node in TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(cellNode))
                    {
                        if (node.Node is TemplateTreeNode nodeObj)
                        {
                            var dataModels = new PartSubentryNodeBuilder(ProjectMge, copier, projectNode)?.BuildPart(node, nodeObj.TemplateMge, curProjectNode);
                            if (dataModels.Count() > 0)
                            {
                                lastId = dataModels.ToList()[dataModels.Count() - 1].Id;
                            } 
                        }
                    }
                }
                ProjectMge.Commit();
                copier.Commit();
                return new Tuple<bool, string>(true, lastId);
            }
            catch (Exception ex)
            {
                //如果出现异常，需要回滚，前提项目数据库要支持回滚
                copier.RollBack();
                ProjectMge.RollBack();
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return new Tuple<bool, string>(false, lastId);
            }
        }

        /// <summary>
        /// Handles a single selection; BuildFromPlan returns one model per template node and
        /// receives excludeSameIsCheck, capacity and capacityJson unchanged.
        /// </summary>
        public Tuple<bool, string> CreateCellFromPlan(SelectedObject cellNode, string projectId, bool excludeSameIsCheck, string capacity, string capacityJson)
        {
            string lastId = string.Empty;
            ProjectMge.BeginTransation();
            var copier = new FileCopier();
            copier.BeginTask();
            try
            {
                var projectNode = ProjectMge.NodesMge.GetProjectRootById(projectId);
                foreach (var node in TransSelectableTreeNodesToTemplateTreeNodeBindingChildren(cellNode))
                {
                    if (node.Node is TemplateTreeNode nodeObj)
                    {
                        var dataModel = CellNodeBuilderFactory.Create(nodeObj.TypeId, _projectMge, copier, projectNode)?
                            .BuildFromPlan(node, nodeObj.TemplateMge, cellNode.Parts, excludeSameIsCheck, capacity, capacityJson);
                        // A null result, whether from a missing builder or from BuildFromPlan,
                        // leaves lastId at the Id of the previous non-null model.
                        if (dataModel != null)
                        {
                            lastId = dataModel.Id;
                        }
                    }
                    
                }
                ProjectMge.Commit();
                copier.Commit();
                return new Tuple<bool, string>(true, lastId);
            }
            catch (Exception ex)
            {
                copier.RollBack();
                ProjectMge.RollBack();
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                return new Tuple<bool, string>(false, lastId);
            }
        }

        /// <summary>
        /// 检查新建取值单元节点是否有权限
        /// </summary>
        /// <param name="node"></param>
        /// <returns>true:有权限；false：没有权限</returns>
        public  bool CheckQuickNewCellAuthoriy(ProjectTreeNode node, ObservableCollection<string> parts, TemplateOperation templateOperation, bool isSubentry)
        {
            // Access is granted by default and only withdrawn by a missing template manager or by
            // one of the two count limits for unprivileged modules.
            var result = true;
            var templateMge = templateOperation.GetTemplateMge(node.TemplatePackGuid);
            if (templateMge != null)
            {
                var tempPackInfo = templateMge.GetFirstPackInfo();
                // The privilege check uses the first pack info's SoftId, SpecId and AreaId; when
                // it passes, no count limit applies.
                var moduleLevel = LockManager.Instance.HasModulePrivilege(tempPackInfo.SoftId, tempPackInfo.SpecId, tempPackInfo.AreaId, false);
                if (!moduleLevel)
                {
                    //1.普通版单元节点总数不超过20
                    if (ProjectMge.GetAllProjectDataByNodeId(node.Id.ToString(), isSubentry).Count() * parts.Count() >= 20)
                    {
                        // The product of existing data under the node and the part count is
                        // compared, e.g. 5 entries with 4 parts gives 20, which already reaches
                        // the limit.
                        result = false;
                    }
                    //2.每个专业单元节点不能超过20个
                    else if (ProjectMge.GetTreeNodeByTemplatePackGuid(tempPackInfo.PackGuid).Where(p => p.TypeId == (int)EKnoweldgeType.CellNode).ToArray().Length >= 20)
                    {
                        // Counts every CellNode-typed tree node from the same template pack across
                        // the project; 20 or more denies creation.
                        result = false;
                    }
                }
            }
            else
            {
                // No template manager for the node's TemplatePackGuid means the node is denied.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns null when either the node or its pack record is missing; otherwise the file path
        /// is derived from the pack name and TemplateId comes from the node.
        /// </summary>
        public PackFileModel GetMappeTemplate(string nodeId)
        {
            PackFileModel packFileModel = null;
            var node = ProjectMge.NodesMge.Get(p => p.NodeId == nodeId).FirstOrDefault();
            if (node != null)
            {
                // The pack is matched by PackGuid against the node's PackId, taking the first
                // match.
                var packInfo = ProjectMge.TemplatePacksMge.Get(p => p.PackGuid == node.PackId).FirstOrDefault();
                if (packInfo != null)
                {
                    packFileModel = new PackFileModel()
                    {
                        Name = packInfo.PackName,
                        File = Functions.GetTemplateDbFilePath(packInfo.PackName),
                        ImageSource = null,
                        TemplateId = node.TemplateId
                    };
                }
            }
            return packFileModel;
        }
    }
}
