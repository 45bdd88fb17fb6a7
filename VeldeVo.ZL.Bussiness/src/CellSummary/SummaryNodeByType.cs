/*
 * Creates, orders and calculates statistics nodes in a project tree for one summary scope chosen
 * by SummaryType. Summary opens a database transaction and a FileCopier task, then walks the
 * subtree below the chosen node through the recursive SummaryNode. For each node whose type fits
 * the scope, it adds any missing container and table nodes through CreateCellNode/CreateCell,
 * which hand the real building to SummaryNodeBuilder. Section statistics nodes met on the way are
 * gathered in _CollectSateNodeList. CollectSateCldNodesSort then renumbers their rows, deletes
 * rows that nothing binds to, and fills _SummaryCalculateList, which CollectSateCalculateExt works
 * through one section group at a time. A section whose pack has no template manager sets
 * lostTemplate, which stops all further creation and makes Summary roll back both the database and
 * the file work.
 */
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Bussiness.CellNodeBuilder;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// The fields below are per-run state that Summary clears at the start of each call. Two
    /// Summary calls running at once on one instance would share and overwrite the same lists and
    /// flag.
    /// </summary>
    public class SummaryNodeByType
    {
        /// <summary>
        /// Set only by CreatedSummaryNode when a section's pack has no template manager. Every
        /// Created* method returns early while it is true, and Summary rolls everything back
        /// instead of committing.
        /// </summary>
        bool lostTemplate = false;
        /// <summary>
        /// Gives access to template trees, template managers and backstage templates. When it is
        /// null, Summary does nothing and returns an empty error string.
        /// </summary>
        TemplateOperation _templateOperation;
        /// <summary>
        /// Tells the consumer in CollectSateCalculate that the producer has queued its last group.
        /// It is read and written only through the synchronized FinishEnQueue property.
        /// </summary>
        private bool _FinishEnQueue;
        /// <summary>
        /// A counter that is increased once for each statistics node that is sorted; its value
        /// becomes the grouping key for calculation jobs. Summary does not reset it, so it keeps
        /// rising across runs on the same instance.
        /// </summary>
        private int _CurSectionId;
        /// <summary>
        /// Statistics nodes (CollectSateNode) registered during the tree walk, with no duplicates
        /// by Id. They are read after the walk by CollectSateCldNodesSort.
        /// </summary>
        private List<DbProjectNodes> _CollectSateNodeList;
        /// <summary>
        /// Calculation jobs added while the statistics rows are sorted. They are grouped by
        /// CurSectionId and run after all sorting is done.
        /// </summary>
        private List<SummaryCalculate> _SummaryCalculateList;

        /// <summary>
        /// Only the template operation is kept. Both lists are created here so that Summary can
        /// call Clear on them without a null check.
        /// </summary>
        public SummaryNodeByType(TemplateOperation templateOperation, string packGuid)
        {
            _CollectSateNodeList = new List<DbProjectNodes>();
            _SummaryCalculateList = new List<SummaryCalculate>();
            _templateOperation = templateOperation;
        }

        /// <summary>
        /// 按汇总类型统计节点
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="projectMge"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string Summary(ProjectTreeNode treeNode, IProjectMge projectMge, SummaryType type)
        {
            // An empty string means success, and so does the early exit when treeNode or
            // _templateOperation is null. Otherwise this holds one of the two error messages set
            // below.
            string error = string.Empty;
            // Clear the state left by an earlier run, so that its statistics nodes and jobs are
            // not sorted or calculated again.
            lostTemplate = false;
            _CollectSateNodeList.Clear();
            _SummaryCalculateList.Clear();
            if (treeNode != null && _templateOperation != null)
            {
                // Database changes and copied files are begun here together. The code below always
                // commits both or rolls back both, so the tree never points at files that were
                // thrown away.
                projectMge.BeginTransation();
                FileCopier copier = new FileCopier();
                copier.BeginTask();
                // Shows the main wait overlay. The finally block sends the matching hide message
                // whether the run succeeds, loses a template or throws.
                Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage() { Message = "正在统计...", Visible = true }, Constant.MessageTokens.MainViewWaitMessageToken);
                try
                {
                    // If the id does not resolve, node is null and the next line throws. The catch
                    // block then rolls back and returns the general failure message.
                    DbProjectNodes node = projectMge.NodesMge.GetProjectNodeById(treeNode.Id.ToString());
                    // These direct children are where the recursive walk starts. The chosen node
                    // itself is handled only by the switch below, never by SummaryNode.
                    DbProjectNodes[] Cld = projectMge.NodesMge.GetChildNodes(node.NodeId.ToString());
                    // When GetChildNodes returns null, no node is created, but the sort and
                    // calculate steps still run on the empty lists and the transaction is
                    // committed.
                    if (Cld != null)
                    {
                        switch (type)
                        {
                            case SummaryType.AllSummarize:
                                #region 全部汇总
                                // A whole-project summary keeps one MainProjectCollectState
                                // container under the chosen node. It is made on the first run,
                                // with no template, as a plain node (onlyAddNode and onlyNewNode
                                // are both true).
                                DbProjectNodes summaryContainer = projectMge.NodesMge.GetChildNodes(node.NodeId.ToString())
                                    .FirstOrDefault(m => m.TypeId == Constant.NodeType.MainProjectCollectState);
                                if (summaryContainer == null)
                                {
                                    string newId;
                                    this.CreateCell(projectMge, copier, node, (node.NodeName + "统计"), Constant.NodeType.MainProjectCollectState, null, null, true, true, 0, out newId);
                                    // CreateCell only hands back an id, so the container is looked
                                    // up again among the children to get the full entity.
                                    summaryContainer = projectMge.NodesMge.GetChildNodes(node.NodeId.ToString())
                                     .FirstOrDefault(m => m.TypeId == Constant.NodeType.MainProjectCollectState);
                                }
                                if (summaryContainer != null)
                                {
                                    // The container is renamed on every run to the node's current
                                    // name plus the fixed suffix. This way a renamed node also
                                    // updates its statistics container.
                                    projectMge.UpdateProjectNode(summaryContainer.Id.ToString(), node.NodeName + "统计");
                                    var mainSummaryNode = projectMge.NodesMge.GetChildNodes(summaryContainer.NodeId.ToString())
                                        .FirstOrDefault(m => m.TypeId == Constant.NodeType.MainProjectSummaryNode);
                                    if (mainSummaryNode == null)
                                    {
                                        // The suffix given here is appended to the backstage
                                        // template's name, and CreateCellNode puts this table at
                                        // order 1.
                                        this.CreateCellNode(projectMge, copier, summaryContainer, Constant.NodeType.MainProjectSummaryNode, "总表");
                                    }
                                }
                                // In the recursion, AllSummarize covers the same five node types
                                // as ProjectSummarize.
                                this.SummaryNode(projectMge, copier, Cld, type);
                                #endregion
                                break;
                            case SummaryType.ProjectSummarize:
                                #region 项目汇总
                                // For each narrower scope, the chosen node gets its own summary
                                // only when its type matches the scope. For example,
                                // SectionSummarize started on a project node skips the project and
                                // only handles sections found below it.
                                if (node.TypeId == Constant.NodeType.ProjectNodeType)
                                {
                                    this.CreatedProjectSummaryNode(projectMge, copier, node);
                                }
                                this.SummaryNode(projectMge, copier, Cld, type);
                                #endregion
                                break;
                            case SummaryType.SubProjectSummarize:
                                #region 子项汇总
                                if (node.TypeId == Constant.NodeType.SubProjectNodeType)
                                {
                                    this.CreatedSubProjectSummaryNode(projectMge, copier, node);
                                }
                                this.SummaryNode(projectMge, copier, Cld, type);
                                #endregion
                                break;
                            case SummaryType.SectionSummarize:
                                #region 区段总表
                                if (node.TypeId == Constant.NodeType.SectionClassifyNode)
                                {
                                    this.CreatedSummaryNode(projectMge, copier, node, SummaryCellType.Section);
                                }
                                this.SummaryNode(projectMge, copier, Cld, type);
                                #endregion
                                break;
                            case SummaryType.SubSectionSummarize:
                                #region 子区段总表
                                if (node.TypeId == Constant.NodeType.SubSectionClassifyNode)
                                {
                                    this.CreatedSummaryNode(projectMge, copier, node, SummaryCellType.SubSection);
                                }
                                this.SummaryNode(projectMge, copier, Cld, type);
                                #endregion
                                break;
                            case SummaryType.SubentrySummarize:
                                #region 分项总表 
                                if (node.TypeId == Constant.NodeType.SubentryClassifyNode)
                                {
                                    this.CreatedSummaryNode(projectMge, copier, node, SummaryCellType.Subentry);
                                }
                                this.SummaryNode(projectMge, copier, Cld, type);
                                #endregion
                                break;
                        }

                    }
                    // Sorting must come before calculation, because CollectSateCldNodesSort is
                    // what fills _SummaryCalculateList. A lost template skips both, so no rows are
                    // deleted or renumbered.
                    if (!lostTemplate)
                    {
                        //统计计算
                        this.CollectSateCldNodesSort(projectMge);
                        this.CollectSateCalculateExt(projectMge);
                        // The database is committed before the copied files, matching the order
                        // used on rollback further down.
                        projectMge.Commit();
                        copier.Commit();
                    }
                    else
                    {
                        //有模板文件丢失
                        copier.RollBack();
                        // On a lost template, the files are rolled back before the database, the
                        // same order used in the exception path.
                        projectMge.RollBack();
                        error = ("模板文件缺失，统计中断。");
                        PmLogFactory.Instance.Error("模板文件缺失，统计中断。");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including a null node above, ends up here. Both the file work
                    // and the database transaction are undone, and the details go only to the log.
                    copier.RollBack();
                    projectMge.RollBack();
                    error = "统计过程出现异常，统计失败。";
                    PmLogFactory.Instance.Error(ex.Message, ex);
                }
                finally
                {
                    Messenger.Default.Send<WaitViewMessage>(new WaitViewMessage() { Message = string.Empty, Visible = false }, Constant.MessageTokens.MainViewWaitMessageToken);
                }
            }
            return error;
        }

        /// <summary>
        /// 递归树节点，获取符合条件的节点
        /// </summary>
        /// <param name="ProjectMge"></param>
        /// <param name="_copier"></param>
        /// <param name="nodes"></param>
        /// <param name="type"></param>
        private void SummaryNode(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes[] nodes,
            SummaryType type)
        {
            // Each scope handles a narrower set of types: Project and All handle five node types,
            // SubProject four, Section three, SubSection two and Subentry one, always keeping the
            // lower levels.
            if (nodes.Length > 0 && ProjectMge != null)
            {
                foreach (DbProjectNodes node in nodes)
                {
                    // Here AllSummarize and ProjectSummarize behave the same way, so a
                    // whole-project run also rebuilds each project's four tables as it meets them.
                    if (type == SummaryType.AllSummarize || type == SummaryType.ProjectSummarize)
                    {
                        if (node.TypeId == Constant.NodeType.ProjectNodeType)
                        {
                            this.CreatedProjectSummaryNode(ProjectMge, _copier, node);
                        }
                        else if (node.TypeId == Constant.NodeType.SubProjectNodeType)
                        {
                            this.CreatedSubProjectSummaryNode(ProjectMge, _copier, node);
                        }
                        else if (node.TypeId == Constant.NodeType.SectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Section);
                        }
                        else if (node.TypeId == Constant.NodeType.SubSectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.SubSection);
                        }
                        else if (node.TypeId == Constant.NodeType.SubentryClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Subentry);
                        }
                    }
                    else if (type == SummaryType.SubProjectSummarize)
                    {
                        if (node.TypeId == Constant.NodeType.SubProjectNodeType)
                        {
                            this.CreatedSubProjectSummaryNode(ProjectMge, _copier, node);
                        }
                        else if (node.TypeId == Constant.NodeType.SectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Section);
                        }
                        else if (node.TypeId == Constant.NodeType.SubSectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.SubSection);
                        }
                        else if (node.TypeId == Constant.NodeType.SubentryClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Subentry);
                        }
                    }
                    else if (type == SummaryType.SectionSummarize)
                    {
                        if (node.TypeId == Constant.NodeType.SectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Section);
                        }
                        else if (node.TypeId == Constant.NodeType.SubSectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.SubSection);
                        }
                        else if (node.TypeId == Constant.NodeType.SubentryClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Subentry);
                        }
                    }
                    else if (type == SummaryType.SubSectionSummarize)
                    {
                        if (node.TypeId == Constant.NodeType.SubSectionClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.SubSection);
                        }
                        else if (node.TypeId == Constant.NodeType.SubentryClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Subentry);
                        }
                    }
                    else if (type == SummaryType.SubentrySummarize)
                    {
                        if (node.TypeId == Constant.NodeType.SubentryClassifyNode)
                        {
                            this.CreatedSummaryNode(ProjectMge, _copier, node, SummaryCellType.Subentry);
                        }
                    }
                    // The walk goes into every child except ParSubentryNode nodes, whose subtrees
                    // are skipped. Children are read after this node's summaries were created, so
                    // newly added summary nodes are walked too.
                    if (node.TypeId != Constant.NodeType.ParSubentryNode)
                    {
                        DbProjectNodes[] Cld = ProjectMge.NodesMge.GetChildNodes(node.NodeId);
                        this.SummaryNode(ProjectMge, _copier, Cld, type);
                    }
                }
            }
        }

        /// <summary>
        /// 创建总表节点
        /// </summary>
        /// <param name="ProjectMge"></param>
        /// <param name="_copier"></param>
        /// <param name="node"></param>
        private void CreatedProjectSummaryNode(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes node)
        {
            // Works for a node that already has summaries and for one that has none. An existing
            // ProjectCollectState container is renamed and only its missing tables are added;
            // otherwise the container and all four tables are created.
            if (node != null && ProjectMge != null && !this.lostTemplate)
            {
                // Only the first child of this type counts, so extra containers of the same type
                // are left alone.
                var summaryContainer = ProjectMge.NodesMge.GetChildNodes(node.NodeId.ToString())
                    .FirstOrDefault(m => m.TypeId == Constant.NodeType.ProjectCollectState);
                if (summaryContainer != null)
                {
                    ProjectMge.UpdateProjectNode(summaryContainer.Id.ToString(), node.NodeName + "统计");
                    // The table list is read once, before any table is added. Each check below
                    // therefore sees the state from before this call, and the ?. keeps a null
                    // child list from throwing.
                    var summaryTables = ProjectMge.NodesMge.GetChildNodes(summaryContainer.NodeId);
                    var summaryOneNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.ProjectSummaryOneNode);
                    if (summaryOneNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryOneNode, null);
                    }
                    var summaryTwoNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.ProjectSummaryTwoNode);
                    if (summaryTwoNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryTwoNode, null);
                    }
                    var summaryThreeNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.ProjectSummaryThreeNode);
                    if (summaryThreeNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryThreeNode, null);
                    }
                    var summaryFourNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.ProjectSummaryFourNode);
                    if (summaryFourNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryFourNode, null);
                    }
                }
                else
                {
                    string newId;
                    // The container is made as a plain named node (no template, order 0). It is
                    // then looked up again because the builder only returns an id.
                    this.CreateCell(ProjectMge, _copier, node, (node.NodeName + "统计"), Constant.NodeType.ProjectCollectState, null, null, true, true, 0, out newId);
                    summaryContainer = ProjectMge.NodesMge.GetChildNodes(node.NodeId.ToString())
                      .FirstOrDefault(m => m.TypeId == Constant.NodeType.ProjectCollectState);
                    if (summaryContainer != null)
                    {
                        // A new container is empty, so all four tables are created without checks,
                        // at orders 1 to 4 set by CreateCellNode.
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryOneNode, null);
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryTwoNode, null);
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryThreeNode, null);
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.ProjectSummaryFourNode, null);
                    }
                }
            }
        }

        /// <summary>
        /// 创建子项总表节点
        /// </summary>
        /// <param name="ProjectMge"></param>
        /// <param name="_copier"></param>
        /// <param name="node"></param>
        private void CreatedSubProjectSummaryNode(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes node)
        {
            // This mirrors CreatedProjectSummaryNode, but with the SubProject container type and
            // the SubProject table types one to four.
            if (node != null && ProjectMge != null && !this.lostTemplate)
            {
                var summaryContainer = ProjectMge.NodesMge.GetChildNodes(node.NodeId.ToString())
                    .FirstOrDefault(m => m.TypeId == Constant.NodeType.SubProjectCollectState);
                if (summaryContainer != null)
                {
                    // The rename is done on every run, so a renamed sub-project also updates its
                    // statistics container name.
                    ProjectMge.UpdateProjectNode(summaryContainer.Id.ToString(), node.NodeName + "统计");
                    var summaryTables = ProjectMge.NodesMge.GetChildNodes(summaryContainer.NodeId);
                    var summaryOneNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.SubProjectSummaryOneNode);
                    if (summaryOneNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryOneNode, null);
                    }
                    var summaryTwoNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.SubProjectSummaryTwoNode);
                    if (summaryTwoNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryTwoNode, null);
                    }
                    var summaryThreeNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.SubProjectSummaryThreeNode);
                    if (summaryThreeNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryThreeNode, null);
                    }
                    var summaryFourNode = summaryTables?.FirstOrDefault(m => m.TypeId == Constant.NodeType.SubProjectSummaryFourNode);
                    if (summaryFourNode == null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryFourNode, null);
                    }
                }
                else
                {
                    string newId;
                    // Same container creation as for projects: no template, plain node, order 0,
                    // then looked up again.
                    this.CreateCell(ProjectMge, _copier, node, (node.NodeName + "统计"), Constant.NodeType.SubProjectCollectState, null, null, true, true, 0, out newId);
                    summaryContainer = ProjectMge.NodesMge.GetChildNodes(node.NodeId.ToString())
                        .FirstOrDefault(m => m.TypeId == Constant.NodeType.SubProjectCollectState);
                    if (summaryContainer != null)
                    {
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryOneNode, null);
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryTwoNode, null);
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryThreeNode, null);
                        this.CreateCellNode(ProjectMge, _copier, summaryContainer, Constant.NodeType.SubProjectSummaryFourNode, null);
                    }
                }
            }
        }

        /// <summary>
        /// For a Section, SubSection or Subentry node, this finds the section that encloses it and
        /// makes sure that section has a CollectSateNode statistics child. It then registers that
        /// child for sorting and lets CreatedBindingNode add the row bound to this node. Several
        /// nodes in one section share that section's single statistics node.
        /// </summary>
        private void CreatedSummaryNode(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes node, SummaryCellType type)
        {
            if (this.lostTemplate)
            {
                return;
            }

            if (node != null && ProjectMge != null)
            {
                // If no ancestor is a section, nothing is created for this node, and lostTemplate
                // stays unchanged.
                DbProjectNodes sectionNode = this.GetSectionNode(ProjectMge, node);
                if (sectionNode != null)
                {
                    // A missing template manager for the section's pack stops the whole run. The
                    // flag makes every later Created* call return and makes Summary roll back.
                    if (this._templateOperation.GetTemplateMge(sectionNode.PackId) == null)
                    {
                        this.lostTemplate = true;
                        return;
                    }

                    //标头原顺序
                    int headerOrderId = ProjectMge.NodesMge.GetMaxOrderId(sectionNode.NodeId);

                    // The first CollectSateNode child of the section is reused. A new one is made
                    // only if none exists.
                    DbProjectNodes statisticsNode = ProjectMge.NodesMge.GetChildNodes(sectionNode.NodeId.ToString())
                                 .FirstOrDefault(m => m.TypeId == Constant.NodeType.CollectSateNode);
                    if (statisticsNode == null)
                    {
                        // The statistics node is built from the CollectSateNode child of the
                        // section's template when there is one (placed after headerOrderId). If
                        // there is none, a plain node named after the section is placed at order
                        // 1.
                        var tempNode = this._templateOperation?.GetTemplateTreeNodeById(sectionNode.TemplateId, sectionNode.PackId);
                        if (tempNode != null)
                        {
                            DbTemplateTreeNode shedule = tempNode.TemplateMge.GetFirstTreeNodeByTypeAndParentId(tempNode.NodeId, Constant.NodeType.CollectSateNode);
                            String id;
                            if (shedule != null)
                            {
                                var templateNode = tempNode.TemplateMge.NodeMge.Get(shedule.Id.ToString());
                                this.CreateCell(ProjectMge, _copier, sectionNode, shedule.NodeName, Constant.NodeType.CollectSateNode, templateNode, tempNode.TemplateMge, true, false, headerOrderId + 1, out id);
                            }
                            else
                            {
                                this.CreateCell(ProjectMge, _copier, sectionNode, (sectionNode.NodeName + "统计"), Constant.NodeType.CollectSateNode, null, tempNode.TemplateMge, true, true, 1, out id);
                            }
                            // If the section's template tree node cannot be found, nothing is
                            // created here, statisticsNode stays null, and no binding rows are
                            // added for this node.
                            statisticsNode = ProjectMge.NodesMge.GetChildNodes(sectionNode.NodeId.ToString())
                                 .FirstOrDefault(m => m.TypeId == Constant.NodeType.CollectSateNode);
                        }
                    }
                    if (statisticsNode != null)
                    {
                        // If headerOrderId is 5 and the statistics node has OrderId 3, it moves to
                        // 6. If its OrderId is already 5, it stays where it is.
                        if (statisticsNode.OrderId != headerOrderId)
                        {
                            ProjectMge.UpdateProjectNodeOrderId(statisticsNode.Id, headerOrderId + 1);
                        }
                        // Loaded again by Id after the possible order update, so the registered
                        // copy holds the stored values.
                        DbProjectNodes collectSateNode = ProjectMge.NodesMge.GetProjectNodeById(statisticsNode.Id.ToString());
                        this.AddCollectSateNodeList(collectSateNode);
                        // These existing rows are the ones CreatedBindingNode searches when it
                        // resolves the ids in the node's binding list.
                        DbProjectNodes[] statisticsChildren = ProjectMge.NodesMge.GetChildNodes(statisticsNode.NodeId.ToString());

                        this.CreatedBindingNode(ProjectMge, _copier, statisticsNode, node, statisticsChildren,
                            type);
                    }

                }
            }
        }

        /// <summary>
        /// Returns curNode itself if it is a section; otherwise it climbs the ancestors one by one.
        /// It returns null when a null argument is given or the chain of parents ends before any
        /// SectionClassifyNode is found.
        /// </summary>
        public DbProjectNodes GetSectionNode(IProjectMge ProjectMge, DbProjectNodes curNode)
        {
            if (curNode != null && ProjectMge != null)
            {
                if (curNode.TypeId == Constant.NodeType.SectionClassifyNode)
                {
                    return curNode;
                }

                DbProjectNodes parentNode = ProjectMge.NodesMge.GetParentNode(curNode.ParentId.ToString());
                if (parentNode != null)
                {
                    if (parentNode.TypeId == Constant.NodeType.SectionClassifyNode)
                    {
                        return parentNode;
                    }
                    else
                    {
                        // One recursive call per level, so the depth equals the distance to the
                        // nearest section or to the top of the tree.
                        return GetSectionNode(ProjectMge, parentNode);
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// node.BindingNode is a list of ids separated by "|'|". This method checks those ids
        /// against the rows under the statistics node. If a bound row of one of the three collect
        /// types is found, it makes sure that row has its cell. If not, it sets isHaveBindNode and
        /// rebuilds the bindings from the node's template.
        /// </summary>
        private void CreatedBindingNode(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes collectSateNode, DbProjectNodes node,
            DbProjectNodes[] summaryCellNodes, SummaryCellType type)
        {
            if (node != null && ProjectMge != null && node != null)
            {
                // The pack's building structure is used to turn node.Section, node.SubSection and
                // node.Subentry ids into display names, comparing the ids as strings. A null
                // result becomes an empty array, so the lookups give null names instead of
                // throwing.
                DbTemplateBuildingStruct[] buildingStructs = TreeListOper.TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(node.PackId) ?? new List<DbTemplateBuildingStruct>().ToArray();
                bool isHaveBindNode = false;
                if (!string.IsNullOrEmpty(node.BindingNode))
                {
                    List<string> bindingNodeList = Functions.SplitString(node.BindingNode, "|'|");
                    for (int i = 0; i < bindingNodeList.Count; i++)
                    {
                        // An entry that is not a row under the statistics node is treated as lost
                        // locally, and the template is checked for it instead.
                        var bindingNode = summaryCellNodes.FirstOrDefault(m => m.Id == bindingNodeList[i].ToString());
                        if (bindingNode == null)//本地绑定节点丢失
                        {
                            var tempNode = _templateOperation?.GetTemplateTreeNodeById(bindingNodeList[i], node.PackId);
                            // An id that is in neither the project nor the template marks the
                            // binding as broken, and the rebuild below runs.
                            if (tempNode == null)
                            {
                                isHaveBindNode = true;
                                break;
                            }
                            else
                            {
                                // An id found only in the template leads to a rebuild only when
                                // its template type matches the scope: SectionCollectNode for
                                // Section, and so on. Other types are skipped and the loop goes
                                // on.
                                if (type == SummaryCellType.Section)
                                {
                                    if (tempNode.TypeId == Constant.NodeType.SectionCollectNode)
                                    {
                                        isHaveBindNode = true;
                                        break;
                                    }
                                }
                                else if (type == SummaryCellType.SubSection)
                                {
                                    if (tempNode.TypeId == Constant.NodeType.SubSectionCollectNode)
                                    {
                                        isHaveBindNode = true;
                                        break;
                                    }
                                }
                                else if (type == SummaryCellType.Subentry)
                                {
                                    if (tempNode.TypeId == Constant.NodeType.SubentryCollectNode)
                                    {
                                        isHaveBindNode = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (type == SummaryCellType.Section || type == SummaryCellType.SubSection || type == SummaryCellType.Subentry)
                            {
                                // A bound row of any of the three collect types counts as valid
                                // whatever the scope. The flag is cleared, even if an earlier
                                // entry set it, and the loop stops after this row's cell is
                                // ensured.
                                if (bindingNode.TypeId == Constant.NodeType.SectionCollectNode || bindingNode.TypeId == Constant.NodeType.SubSectionCollectNode || bindingNode.TypeId == Constant.NodeType.SubentryCollectNode)
                                {
                                    int newTypeId = 0;
                                    isHaveBindNode = false;
                                    var tempNode = _templateOperation?.GetTemplateTreeNodeById(bindingNode.TemplateId, bindingNode.PackId);
                                    // The child type for the row's cell is derived from the row's
                                    // own type through GetCldNodeType, and an existing child of
                                    // that type is reused below.
                                    newTypeId = Functions.GetCldNodeType((short)bindingNode.TypeId);
                                    string nodeName = string.Empty;
                                    if (bindingNode.TypeId == Constant.NodeType.SectionCollectNode)
                                    {
                                        nodeName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.Section)?.NodeName;
                                    }
                                    else if (bindingNode.TypeId == Constant.NodeType.SubSectionCollectNode)
                                    {
                                        nodeName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.SubSection)?.NodeName;
                                    }
                                    else
                                    {
                                        nodeName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.Subentry)?.NodeName;
                                    }
                                    DbProjectNodes curExistNode = ProjectMge.NodesMge.GetChildNodes(bindingNode.NodeId.ToString())
                                        .FirstOrDefault(m => m.TypeId == newTypeId);
                                    // Passing the existing child, when there is one, makes
                                    // CreatedBindingNodeCell skip creating the cell and go
                                    // straight to its type 51 children.
                                    this.CreatedBindingNodeCell(ProjectMge, _copier, bindingNode, tempNode, nodeName, curExistNode);
                                    break;
                                }
                                else
                                {
                                    // A bound row of some other type sets the flag but does not
                                    // end the loop, so a later valid collect row can still clear
                                    // it.
                                    isHaveBindNode = true;
                                }

                            }


                        }
                    }
                }

                // The rebuild takes the binding list from the node's template. For each entry of a
                // collect type, it makes a new row under collectSateNode and swaps the template id
                // in the string for the new project id. For example, "A|'|B" where only A is a
                // SectionCollectNode that became row X gives "X|'|B".
                if (isHaveBindNode)
                {
                    var nodeTemplate = _templateOperation?.GetTemplateTreeNodeById(node.TemplateId, node.PackId);
                    if (nodeTemplate != null)
                    {
                        DbTemplateNodes templateNode = nodeTemplate.TemplateMge.NodeMge.Get(nodeTemplate.Id.ToString());
                        if (!string.IsNullOrEmpty(templateNode?.BindingNode))
                        {
                            string tempStr = templateNode.BindingNode;
                            List<string> bindingNodeList = Functions.SplitString(templateNode.BindingNode, "|'|");
                            for (int i = 0; i < bindingNodeList.Count; i++)
                            {
                                DbProjectNodes curExistNode = null;
                                // Entries that the template cannot resolve, or whose type is not
                                // one of the three collect types, keep their template id in the
                                // rebuilt string.
                                var nodeTemplCld = _templateOperation?.GetTemplateTreeNodeById(bindingNodeList[i], node.PackId);
                                if (type == SummaryCellType.Section || type == SummaryCellType.SubSection || type == SummaryCellType.Subentry)
                                {
                                    if (nodeTemplCld != null)
                                    {
                                        if (nodeTemplCld.TypeId == Constant.NodeType.SectionCollectNode || nodeTemplCld.TypeId == Constant.NodeType.SubSectionCollectNode || nodeTemplCld.TypeId == Constant.NodeType.SubentryCollectNode)
                                        {
                                            string newBindingId = string.Empty;
                                            String nodeName = string.Empty;
                                            String nameTemp = string.Empty;
                                            if (nodeTemplCld.TypeId == Constant.NodeType.SectionCollectNode)
                                            {
                                                nodeName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.Section)?.NodeName;
                                                nameTemp = nodeName + ("统计");
                                            }
                                            else if (nodeTemplCld.TypeId == Constant.NodeType.SubSectionCollectNode)
                                            {
                                                nodeName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.SubSection)?.NodeName;
                                                nameTemp = nodeName + ("统计");
                                            }
                                            else
                                            {
                                                // Subentry rows are named after both their
                                                // subsection and their subentry, joined with "、". If
                                                // either name lookup fails, the missing part becomes
                                                // an empty string.
                                                var subSectionName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.SubSection)?.NodeName;
                                                nodeName = buildingStructs.FirstOrDefault(m => m.Id.ToString() == node.Subentry)?.NodeName;
                                                nameTemp = subSectionName + "、" + nodeName + "统计";
                                            }
                                            this.CreateCell(ProjectMge, _copier, collectSateNode, nameTemp, nodeTemplCld.TypeId, templateNode, nodeTemplate.TemplateMge, true, false, 0, out newBindingId);
                                            curExistNode = ProjectMge.NodesMge.GetProjectNodeById(newBindingId);
                                            // The newly made row gets its own cell at once, with
                                            // no existing child passed in.
                                            this.CreatedBindingNodeCell(ProjectMge, _copier, curExistNode, nodeTemplate, nodeName, null);
                                        }
                                    }
                                }

                                if (curExistNode != null)
                                {
                                    tempStr = tempStr.Replace(bindingNodeList[i], curExistNode.Id.ToString());
                                }
                            }
                            // The rebuilt string is set on the in-memory node and also written to
                            // the database, so later steps in this run see the new ids.
                            node.BindingNode = tempStr;
                            ProjectMge.UpdateProjectNodeBindingNode(node.Id, tempStr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a collect row (curNode) has one child cell whose type comes from the row's
        /// type. Then, unless curNode already has a child of the type derived from 51, it adds one
        /// such child for each type 51 entry in that cell's binding list.
        /// </summary>
        private void CreatedBindingNodeCell(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes curNode, TemplateTreeNode tempNode,
            string nodeName, DbProjectNodes collectCellNode)
        {
            if (curNode != null && tempNode != null && ProjectMge != null)
            {
                string newBindingId;
                bool isAdd = true;
                if (collectCellNode == null)
                {
                    // If no existing cell is given, the first template entry in curNode's bindings
                    // whose type matches curNode's own collect type becomes the model for the
                    // cell. It is placed at order 2.
                    int typeId = Functions.GetCldNodeType((short)curNode.TypeId);
                    if (!string.IsNullOrEmpty(curNode.BindingNode))
                    {
                        List<string> bindingNodeList = Functions.SplitString(curNode.BindingNode, "|'|");
                        for (int i = 0; i < bindingNodeList.Count; i++)
                        {
                            var tplCldNode = _templateOperation?.GetTemplateTreeNodeById(bindingNodeList[i], curNode.PackId);
                            if (tplCldNode != null && ((curNode.TypeId == Constant.NodeType.SectionCollectNode
                                && tplCldNode.TypeId == Constant.NodeType.SectionCollectNode)
                                || (curNode.TypeId == Constant.NodeType.SubSectionCollectNode && tplCldNode.TypeId ==
                                Constant.NodeType.SubSectionCollectNode)
                                || (curNode.TypeId == Constant.NodeType.SubentryCollectNode && tplCldNode.TypeId == Constant.NodeType.SubentryCollectNode)))
                            {
                                var templateNode = tempNode.TemplateMge.NodeMge.Get(tplCldNode.Id.ToString());
                                this.CreateCell(ProjectMge, _copier, curNode, (nodeName + "统计"), typeId, templateNode, tplCldNode.TemplateMge, false, false, 2, out newBindingId);
                                // Looked up again by type after creation. If no binding entry
                                // matched, collectCellNode stays null and the type 51 step below
                                // is skipped.
                                collectCellNode = ProjectMge.NodesMge.GetChildNodes(curNode.NodeId.ToString())
                                .FirstOrDefault(m => m.TypeId == typeId);
                                break;
                            }
                        }
                    }

                }
                else
                {
                    newBindingId = collectCellNode.Id;
                }

                // Any existing child of this derived type counts as proof the extra children were
                // made before, so a second run adds no duplicates.
                int auditChildTypeId = Functions.GetCldNodeType(51);

                if (ProjectMge.NodesMge.GetChildNodes(curNode.NodeId.ToString())
                    .FirstOrDefault(m => m.TypeId == auditChildTypeId) != null)
                {
                    isAdd = false;
                }

                if (isAdd && collectCellNode != null)
                {
                    string collectBindingId = collectCellNode.BindingNode;
                    //获取汇总绑定信息
                    if (!string.IsNullOrEmpty(collectBindingId))
                    {
                        List<string> bindingNodeList = Functions.SplitString(collectBindingId, "|'|");
                        // Each entry whose template type is 51 makes its own child at order 1. Two
                        // such entries give two children.
                        for (int i = 0; i < bindingNodeList.Count; i++)
                        {
                            var tplCldNode = _templateOperation?.GetTemplateTreeNodeById(bindingNodeList[i], curNode.PackId);

                            if (tplCldNode != null && tplCldNode.TypeId == 51)
                            {

                                int newTypeId = Functions.GetCldNodeType(51);
                                var templateNode = tplCldNode.TemplateMge.NodeMge.Get(tplCldNode.Id.ToString());
                                this.CreateCell(ProjectMge, _copier, curNode, (nodeName + "统计"), newTypeId, templateNode, tplCldNode.TemplateMge, false, false, 1, out newBindingId);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 创建汇总表节点
        /// </summary>
        /// <param name="ProjectMge"></param>
        /// <param name="_copier"></param>
        /// <param name="parentNode"></param>
        /// <param name="typeId"></param>
        /// <param name="addName"></param>
        /// <returns></returns>
        public bool CreateCellNode(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes parentNode, int typeId, string addName)
        {
            if (ProjectMge != null && parentNode != null)
            {
                var tempTreeNode = this._templateOperation?.GetBackstageTemplateTreeNodeByTypeId(typeId, parentNode.PackId);

                if (tempTreeNode != null)
                {
                    var templateNode = tempTreeNode.TemplateMge.NodeMge.Get(tempTreeNode.Id.ToString());
                    string newNodeName = tempTreeNode.NodeName;
                    if (!string.IsNullOrEmpty(addName))
                    {
                        // The suffix is added to the template's own name. For example, the
                        // whole-project table gets the template name followed by the text given as
                        // addName.
                        newNodeName += addName;
                    }
                    int orderId = 0;

                    // The table order follows the table number: the main table and the One tables
                    // go to 1, Two to 2, Three to 3, Four to 4. Any other type keeps order 0.
                    if (typeId == Constant.NodeType.MainProjectSummaryNode || typeId == Constant.NodeType.ProjectSummaryOneNode ||
                        typeId == Constant.NodeType.SubProjectSummaryOneNode)
                    {
                        orderId = 1;
                    }
                    else if (typeId == Constant.NodeType.ProjectSummaryTwoNode || typeId ==
    Constant.NodeType.SubProjectSummaryTwoNode)
                    {
                        orderId = 2;
                    }
                    else if (typeId == Constant.NodeType.ProjectSummaryThreeNode || typeId ==
    Constant.NodeType.SubProjectSummaryThreeNode)
                    {
                        orderId = 3;
                    }
                    else if (typeId == Constant.NodeType.ProjectSummaryFourNode || typeId ==
    Constant.NodeType.SubProjectSummaryFourNode)
                    {
                        orderId = 4;
                    }
                    String newCellId;
                    return this.CreateCell(ProjectMge, _copier, parentNode, newNodeName, typeId, templateNode, tempTreeNode.TemplateMge, false, false, orderId, out newCellId);
                }
            }
            return false;
        }

        /// <summary>
        /// Creates one project node through SummaryNodeBuilder, using the root of parentNode's
        /// project. It returns true whenever ProjectMge is not null, whatever the builder did. The
        /// id stays empty unless SummaryBuild sets it, which is why several callers look up the
        /// children again.
        /// </summary>
        public bool CreateCell(IProjectMge ProjectMge, FileCopier _copier, DbProjectNodes parentNode, string nodeName, int typeId,
           DbTemplateNodes templateNode, ITemplateMge templateMge, bool onlyAddNode, bool onlyNewNode, int orderId, out string id)
        {
            id = string.Empty;
            if (ProjectMge != null)
            {
                // parentNode is used here without a null check, so a null parent throws. Inside
                // Summary, that exception is caught and the whole run is rolled back.
                DbProjectNodes rootNode = ProjectMge.NodesMge.GetProjectRootById(parentNode.ProjectId);

                SummaryNodeBuilder builder = new SummaryNodeBuilder(ProjectMge, _copier, rootNode);
                builder?.SummaryBuild(parentNode, nodeName, typeId, templateNode, templateMge,
                    onlyAddNode, onlyNewNode, orderId, out id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Synchronized accessors lock on this instance, so the producer and consumer tasks see
        /// each other's writes to this flag.
        /// </summary>
        private bool FinishEnQueue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return this._FinishEnQueue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { this._FinishEnQueue = value; }
        }

        /// <summary>
        /// Synchronized like FinishEnQueue. The counter only grows, inside
        /// DoCollectSateCldNodesSortTwo.
        /// </summary>
        private int CurSectionId
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return this._CurSectionId; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { this._CurSectionId = value; }
        }

        /// <summary>
        /// Several nodes in one section lead to the same statistics node. The Id check keeps it to
        /// one entry, so its rows are sorted and calculated only once.
        /// </summary>
        public void AddCollectSateNodeList(DbProjectNodes collectSateNode)
        {
            if (this._CollectSateNodeList != null && collectSateNode != null)
            {
                if (!this._CollectSateNodeList.Exists(m => m.Id == collectSateNode.Id))
                {
                    this._CollectSateNodeList.Add(collectSateNode);
                }
            }
        }

        /// <summary>
        /// Statistics nodes are handled in the order they were registered during the walk. Each
        /// call adds its calculation jobs under a new CurSectionId.
        /// </summary>
        private void CollectSateCldNodesSort(IProjectMge ProjectMge)
        {
            foreach (DbProjectNodes collectSate in this._CollectSateNodeList)
            {
                this.DoCollectSateCldNodesSortTwo(collectSate, ProjectMge);
            }
        }

        /// <summary>
        /// For one statistics node, this gives each bound row a new OrderId and queues a
        /// calculation job for it. Rows that no sibling binds to are deleted with their data files.
        /// On entry the property is increased; for example, from 0 to 1, and every job queued below
        /// gets key 1. The local copy is then reused only as a loop index.
        /// </summary>
        private void DoCollectSateCldNodesSortTwo(DbProjectNodes collectSate, IProjectMge ProjectMge)
        {
            int curSectionId = this.CurSectionId++;
            if (collectSate != null && ProjectMge != null)
            {
                DbProjectNodes[] Cld = ProjectMge.NodesMge.GetChildNodes(collectSate.NodeId);
                if (Cld != null)
                {
                    int count = Cld.Count();
                    if (count > 0)
                    {
                        // All jobs from this statistics node share one WriteCellDataTwo, built for
                        // its pack.
                        WriteCellDataTwo writeCellTwo = new WriteCellDataTwo(collectSate.PackId);
                        List<DbProjectNodes> sorted = new List<DbProjectNodes>();
                        List<DbProjectNodes> remaind = new List<DbProjectNodes>();

                        // These are the siblings of the statistics node, meaning the other
                        // children of its parent section, with the statistics node itself left
                        // out.
                        DbProjectNodes[] summary = ProjectMge.NodesMge.GetChildNodes(collectSate.ParentId)?.Where(m => m.TypeId != Constant.NodeType.CollectSateNode)?.ToArray();

                        int order = 1;
                        // If any sibling is a subsection, every sibling is walked with its
                        // subentries listed first. For example, subsection S1 with subentries E1
                        // and E2 puts E1's row at 1, E2's at 2 and S1's at 3, and the next sibling
                        // goes on from 4.
                        if (summary.FirstOrDefault(m => m.TypeId == Constant.NodeType.SubSectionClassifyNode) != null)
                        {
                            DbProjectNodes[] subProject = summary;
                            for (curSectionId = 0; curSectionId < subProject.Length; curSectionId++)
                            {
                                DbProjectNodes item = subProject[curSectionId];
                                DbProjectNodes[] vocation = ProjectMge.NodesMge.GetChildNodes(item.NodeId);
                                List<DbProjectNodes> subentryCellList = new List<DbProjectNodes>();

                                if (vocation.Count() > 0)
                                {
                                    // All descendants of the sibling become the sources for each
                                    // of its subentry jobs.
                                    DbProjectNodes[] subentryCollectNodes = ProjectMge.NodesMge.GetAllCldNodesByNodeIdDbHelper(item.NodeId);
                                    DbProjectNodes[] subentryNodes = vocation?.Where(m => m.TypeId == Constant.NodeType.SubentryClassifyNode)?.ToArray();
                                    if (subentryNodes != null)
                                    {
                                        foreach (var subentryCollectNode in subentryNodes)
                                        {
                                            if (!string.IsNullOrEmpty(subentryCollectNode.BindingNode))
                                            {
                                                // The bound row is found by a substring match of
                                                // each row Id in the raw binding string, and the
                                                // first match wins.
                                                var subentry = Cld.FirstOrDefault(m => subentryCollectNode.BindingNode.Contains(m.Id));
                                                if (subentry != null)
                                                {
                                                    subentry.OrderId = order;
                                                    sorted.Add(subentry);
                                                    subentryCellList.Add(subentry);
                                                    order++;
                                                    this.AddSummaryCalculateList(writeCellTwo, this.CurSectionId, SummaryCalculateType.Subentry, subentryCollectNodes, subentry);
                                                }
                                            }
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(item.BindingNode))
                                {
                                    var subentryCollectItem = Cld.FirstOrDefault(m => item.BindingNode.Contains(m.Id));
                                    if (subentryCollectItem != null)
                                    {
                                        subentryCollectItem.OrderId = order;
                                        sorted.Add(subentryCollectItem);
                                        order++;
                                        if (item.TypeId == Constant.NodeType.SubSectionClassifyNode)
                                        {
                                            // Only subsection siblings get a SubSection job. Its
                                            // sources are the subentry rows just placed, so it
                                            // depends on those being calculated first.
                                            this.AddSummaryCalculateList(writeCellTwo, this.CurSectionId, SummaryCalculateType.SubSection, subentryCellList.ToArray(), subentryCollectItem);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In a section without subsections, only the subentry siblings are
                            // placed, in order. Every job uses the section's descendants from
                            // GetAllCldNodesByNodeIdAndFirstCldNotContainTypeId, with
                            // CollectSateNode excluded, as its sources.
                            DbProjectNodes[] sectionColect = summary?.Where(m => m.TypeId == Constant.NodeType.SubentryClassifyNode)?.ToArray();
                            var summarySum = ProjectMge.NodesMge.GetAllCldNodesByNodeIdAndFirstCldNotContainTypeId(collectSate.ParentId, Constant.NodeType.CollectSateNode);
                            DbProjectNodes[] sectionNodes = sectionColect;
                            for (curSectionId = 0; curSectionId < sectionNodes.Length; curSectionId++)
                            {
                                DbProjectNodes item = sectionNodes[curSectionId];
                                if (!string.IsNullOrEmpty(item.BindingNode))
                                {
                                    var subentryCollectItem = Cld.FirstOrDefault(m => item.BindingNode.Contains(m.Id));
                                    if (subentryCollectItem != null)
                                    {
                                        subentryCollectItem.OrderId = order;
                                        sorted.Add(subentryCollectItem);
                                        order++;
                                        this.AddSummaryCalculateList(writeCellTwo, this.CurSectionId, SummaryCalculateType.Subentry, summarySum, subentryCollectItem);
                                    }
                                }
                            }
                        }

                        // The section total row goes to count + 1, after every other row. For
                        // example, with 5 rows it gets order 6, and it is queued as an Other job.
                        DbProjectNodes projectSummarySum = Cld.FirstOrDefault(m => m.TypeId == Constant.NodeType.SectionCollectNode);
                        if (projectSummarySum != null)
                        {
                            projectSummarySum.OrderId = count + 1;
                            sorted.Add(projectSummarySum);
                            this.AddSummaryCalculateList(writeCellTwo, this.CurSectionId, SummaryCalculateType.Other, null, projectSummarySum);
                        }
                        if (sorted.Count == 0)
                        {
                            remaind = Cld.ToList();
                        }
                        else
                        {
                            // Except compares entries taken from the same Cld array, so it leaves
                            // exactly the rows that were not placed above.
                            remaind = Cld.Except(sorted).ToList();
                        }

                        // Any row that is not bound is deleted: first its data files through the
                        // project's data path, then its node information. Subentry-classify rows
                        // load their data with the flag set to true.
                        if (remaind.Count > 0)
                        {
                            for (int i = 0; i < remaind.Count; i++)
                            {
                                List<DbProjectDatas> datas = new List<DbProjectDatas>();
                                if (remaind[i].TypeId == Constant.NodeType.SubentryClassifyNode)
                                {
                                    datas = ProjectMge.GetAllProjectDataByNodeId(remaind[i].Id.ToString(), true);
                                }
                                else
                                {
                                    datas = ProjectMge.GetAllProjectDataByNodeId(remaind[i].Id.ToString(), false);
                                }
                                datas.ForEach(item =>
                                {
                                    VeldeVo.ZL.GARTEREL.Pack.ProjectOper.DeleteDataFile(VeldeVo.ZL.Service.ProjectOper.GetDataPath(ProjectMge.DbFile, item.CellPath));
                                });
                                ProjectMge.DeleteInforWithNodeId(remaind[i].Id.ToString());
                            }
                        }
                        // The new OrderIds have only been set in memory until now; this writes
                        // each placed row's order to the database.
                        sorted.ForEach(n =>
                        {
                            ProjectMge.UpdateProjectNodeOrderId(n.Id, n.OrderId);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Only records the job. It is run later by CollectSateCalculateExt or
        /// CollectSateCalculate, grouped by curSectionId.
        /// </summary>
        public void AddSummaryCalculateList(WriteCellDataTwo writeCellTwo, int curSectionId, SummaryCalculateType type, DbProjectNodes[] collectNodes, DbProjectNodes curSummaryNode)
        {
            this._SummaryCalculateList.Add(new SummaryCalculate()
            {
                WriteCell = writeCellTwo,
                CurSectionId = curSectionId,
                Type = type,
                CollectNodes = collectNodes,
                CurSummaryNode = curSummaryNode
            });
        }
        /// <summary>
        /// A two-task version of the calculation: the producer queues one job list per CurSectionId
        /// group, and the consumer calculates each list as it comes. Both tasks are waited on, so
        /// the call returns only after every group is done.
        /// </summary>
        private void CollectSateCalculate(IProjectMge projectMge)
        {
            if (this._SummaryCalculateList != null)
            {
                PMQueue<List<SummaryCalculate>> queue = new PMQueue<List<SummaryCalculate>>();
                queue.InitQueue(2);
                // Cleared before either task starts, since the consumer stops only when this flag
                // is true and the queue is empty.
                this.FinishEnQueue = false;
                Task producer = new Task(() =>
                   {
                       this.StartProduce(this._SummaryCalculateList, projectMge, queue);
                   });
                producer.Start();

                Task cosumer = new Task(() =>
                    {
                        this.StartComsume(projectMge, queue);
                    });
                cosumer.Start();

                producer.Wait();
                cosumer.Wait();
            }
        }
        private void StartProduce(List<SummaryCalculate> summaryCalculates, IProjectMge projectMge, PMQueue<List<SummaryCalculate>> queue)
        {
            var group = summaryCalculates.GroupBy(m => m.CurSectionId);
            foreach (var item in group)
            {
                List<SummaryCalculate> list = item.ToList();
                // While the queue, created with InitQueue(2), reports full, the producer checks
                // again once per second.
                while (queue.IsFull())
                {
                    Thread.Sleep(1000);
                }
                queue.EnQueue(list);
            }
            // Set only after the last EnQueue. So once the consumer sees true, an empty queue
            // means nothing more is coming.
            this.FinishEnQueue = true;
        }

        private void StartComsume(IProjectMge projectMge, PMQueue<List<SummaryCalculate>> queue)
        {
            // The consumer keeps polling without sleeping. It stops only when the producer has
            // finished and the queue is empty, so groups queued just before the flag was set are
            // still taken.
            while (!this.FinishEnQueue || !queue.IsEmpty())
            {
                List<SummaryCalculate> list = null;
                if (queue.DeQueue(ref list))
                {
                    if (list != null)
                    {
                        this.DoCollectSateCalculate(list, projectMge);
                    }
                }
            }
        }
        /// <summary>
        /// Within one group, subentry jobs run first, then subsection jobs, whose sources are the
        /// subentry rows, then the section total rows one at a time.
        /// </summary>
        private void DoCollectSateCalculate(List<SummaryCalculate> summaryCalculates, IProjectMge projectMge)
        {
            ThreadCalculate cal = new ThreadCalculate(projectMge);
            var subentry = summaryCalculates.Where(m => m.Type == SummaryCalculateType.Subentry).ToArray();
            var subSection = summaryCalculates.Where(m => m.Type == SummaryCalculateType.SubSection).ToArray();
            var other = summaryCalculates.Where(m => m.Type == SummaryCalculateType.Other).ToArray();
            cal.DoSubentry(subentry, 2);
            cal.DoSubSection(subSection, 2);
            foreach (var o in other)
            {
                cal.SectionCalculateTwo(o.WriteCell, o.CurSummaryNode);
            }
        }

        /// <summary>
        /// The version Summary uses: it runs each CurSectionId group one after another on the
        /// calling thread, inside the open transaction.
        /// </summary>
        private void CollectSateCalculateExt(IProjectMge projectMge)
        {
            if (this._SummaryCalculateList != null)
            {
                var group = this._SummaryCalculateList.GroupBy(m => m.CurSectionId);
                foreach (var item in group)
                {
                    List<SummaryCalculate> list = item.ToList();
                    this.DoCollectSateCalculateExt(list, projectMge);
                }
            }
        }
        /// <summary>
        /// Same order as DoCollectSateCalculate (subentry, then subsection, then section totals),
        /// but it uses the Ext calculation methods, which take no extra number argument.
        /// </summary>
        private void DoCollectSateCalculateExt(List<SummaryCalculate> summaryCalculates, IProjectMge projectMge)
        {
            ThreadCalculate cal = new ThreadCalculate(projectMge);
            var subentry = summaryCalculates.Where(m => m.Type == SummaryCalculateType.Subentry).ToArray();
            var subSection = summaryCalculates.Where(m => m.Type == SummaryCalculateType.SubSection).ToArray();
            var other = summaryCalculates.Where(m => m.Type == SummaryCalculateType.Other).ToArray();
            cal.DoSubentryExt(subentry);
            cal.DoSubSectionExt(subSection);
            foreach (var o in other)
            {
                cal.SectionCalculateTwo(o.WriteCell, o.CurSummaryNode);
            }
        }
    }
}
