/*
 * Shared base for builders that turn template tree nodes into project nodes and project data
 * records. It keeps the project manager, file copier and top project node passed in at
 * construction, and exposes them to subclasses through read-only properties. Subclasses implement
 * the four build methods and use CreateDatas, GetProjectNode and GetNodeId as helpers. OrderNodes
 * reorders a template node list level by level, parents before children, before the nodes are
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    /// <summary>
    ///     节点生成基类
    /// </summary>
    public abstract class CellNodeBuilderBase : ICellNodeBuilder
    {
        private readonly FileCopier _copier;
        private readonly IProjectMge _projectMge;
        /// <summary>
        /// Top-level project node; subclasses stamp its ProjectId onto every node they create.
        /// </summary>
        private readonly DbProjectNodes _projectNode;
        /// <summary>
        /// 给分项节点排序
        /// </summary>
        /// <param name="nodes"></param>
        /// <example>
        /// 将一组树型结构按照层次排序  
        ///     a
        ///         a1
        ///             a1_1
        ///         a2 
        /// 排序后 
        ///     a
        ///     a1
        ///     a2
        ///     a1_1
        /// </example>
        protected virtual void OrderNodes(List<TemplateTreeNode> nodes)
        {
            // Each pass takes every node whose ParentId matches no NodeId still in the list. The
            // first pass takes the top level, the next pass their children, and so on.
            List<TemplateTreeNode> newNode = new List<TemplateTreeNode>();
            while (nodes.Count > 0)
            {
                var roots = nodes.Where(x => nodes.All(n => n.NodeId != x.ParentId)).ToList();
                newNode.AddRange(roots);
                nodes.RemoveAll(x => roots.Contains(x));
            }
            // The loop empties the caller's list and this line refills it, so the reordering
            // happens in place and nothing is returned.
            nodes.AddRange(newNode);
        }
        public abstract IEnumerable<DbProjectNodes> Build(TemplateTreeNodeBindingChildren parentNode,
            ITemplateMge templateMge, IEnumerable<string> parts);

        public abstract DbProjectNodes BuildFromPlan(TemplateTreeNodeBindingChildren parentNode,
            ITemplateMge templateMge, IEnumerable<string> parts, bool excludeSameIsCheck, string capacity, string capacityJson);
        protected abstract IEnumerable<DbProjectNodes> CreateParentNodes(TemplateTreeNode parentNode,
            ITemplateMge templateMge);

        public abstract IEnumerable<DbProjectNodes> BuildBindingNode(DbProjectNodes parentNode, ITemplateMge templateMge,
            string part);
        /// <summary>
        /// 根据模板数据和工程节点对象创建工程数据对象
        /// </summary>
        /// <param name="sourceNode"></param>
        /// <param name="sourceDatas"></param>
        /// <returns></returns>
        protected DbProjectDatas CreateDatas(DbProjectNodes sourceNode, DbTemplateDatas sourceDatas)
        {
            // Field values come from the AutoMapper map of the template data. The identity, path,
            // dates, update type and owner set below override what the map copied.
            var res = AutoMapper.Mapper.Map<DbProjectDatas>(sourceDatas);
            res.Id = Guid.NewGuid().ToString();
            // The cell path is derived from the new Id, so the Id must be assigned first.
            res.CellPath = ProjectOper.CreateProjectDataPath(res.Id);
            // Both dates are stored as day-only strings, without a time part.
            res.CreatedTime = DateTime.Now.ToString("yyyy-MM-dd");
            res.ModifyTime = DateTime.Now.ToString("yyyy-MM-dd");
            // The update types depend on whether the owning node is a subentry table or a summary
            // table.
            res.DataUpdateType = Functions.GetAllDataUpdateTypes(sourceNode.TypeId == NodeType.SubentryTable, sourceNode.TypeId == NodeType.SummaryTable);
            // Links the data record to the project node by that node's Id, not by its NodeId.
            res.NodeId = sourceNode.Id;
            return res;
        }
        /// <summary>
        /// 获取一个工程节点对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected DbProjectNodes GetProjectNode(string id)
        {
            return ProjectMge.NodesMge.Get(id);
        }
        /// <summary>
        /// 构造CellNodeBuilderBase
        /// </summary>
        /// <param name="projectMge">工程管理器接口  根据数据库中的数据生成节点对象</param>
        /// <param name="copier">文件拷贝器  将模板数据编译为工程数据</param>
        /// <param name="projectNode">节点所属的工程节点（含项管理节点）</param>
        protected CellNodeBuilderBase(IProjectMge projectMge, FileCopier copier, DbProjectNodes projectNode)
        {
            _projectMge = projectMge;
            _copier = copier;
            _projectNode = projectNode;
        }
        /// <summary>
        /// Delegates to Functions.GetNodeId. SummaryBuild passes it a source id built from the
        /// parent and template ids.
        /// </summary>
        protected string GetNodeId(int typeId, string templateId, string projectId)
        {
            return Functions.GetNodeId(typeId, templateId, projectId);
        }
        protected FileCopier Copier => _copier;

        public IProjectMge ProjectMge => _projectMge;

        public DbProjectNodes ProjectNode => _projectNode;
    }
}
