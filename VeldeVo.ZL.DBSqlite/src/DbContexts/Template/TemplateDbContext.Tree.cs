using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Tree queries of the template: each node joined with the data its default mapping points at.
    /// </summary>
    public partial class TemplateDbContext : SqliteContextBase, ITemplateMge
    {
        public DbTemplateTreeNode[] GetCldTreeNodes(int parentId)
        {
            return GetCldTreeNodes(parentId, x => true);
        }

        public DbTemplateTreeNode[] GetCldTreeNodes(int parentId, Expression<Func<DbTemplateTreeNode, bool>> filter)
        {
            return Load(TreeNodes(Nodes.Where(n => n.ParentId == parentId)).Where(filter));
        }

        public DbTemplateTreeNode[] GetTreeNodesByTemplateId(string templateId)
        {
            // The template node and its direct children.
            var parent = Nodes.Where(n => n.Id == templateId).Select(n => n.NodeId);
            return Load(TreeNodes(Nodes.Where(n => n.Id == templateId || parent.Contains(n.ParentId))));
        }

        public List<DbTemplateTreeNode> GetTreeNodeByTypeId(int typeId)
        {
            return Load(TreeNodes(Nodes.Where(n => n.TypeId == typeId))).ToList();
        }

        public DbTemplateTreeNode[] GetTreeNodes(string[] keys)
        {
            return Load(TreeNodes(Nodes.Where(n => keys.Contains(n.Id))));
        }

        public DbTemplateTreeNode GetTreeNode(string key)
        {
            return Load(TreeNodes(Nodes.Where(n => n.Id == key))).FirstOrDefault();
        }

        public DbTemplateTreeNode GetTreeNode(int nodeId)
        {
            return Load(TreeNodes(Nodes.Where(n => n.NodeId == nodeId))).FirstOrDefault();
        }

        /// <summary>
        /// The ancestors of nodeId, nearest first up to the root, found by following ParentId to the
        /// node whose NodeId it holds.
        /// </summary>
        public DbTemplateTreeNode[] GetAncestorNodes(int nodeId)
        {
            var result = new List<DbTemplateTreeNode>();
            for (var parent = GetTreeNode(GetTreeNode(nodeId)?.ParentId ?? -1); parent != null; parent = GetTreeNode(parent.ParentId))
            {
                result.Add(parent);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Every node of the template.
        /// </summary>
        public DbTemplateTreeNode[] GetAllChildren()
        {
            return Load(TreeNodes(Nodes));
        }

        private IQueryable<DbTemplateTreeNode> TreeNodes(IQueryable<DbTemplateNodes> nodes)
        {
            // Left joins: a node without a default mapping, or whose data is missing, still comes
            // back once, with empty data fields.
            return from n in nodes
                   join m in NodeMappe.Where(m => m.IsDefault) on n.Id equals m.NodeId into maps
                   from m in maps.DefaultIfEmpty()
                   join d in Datas on m.DataId equals d.Id into datas
                   from d in datas.DefaultIfEmpty()
                   select new DbTemplateTreeNode
                   {
                       Id = n.Id,
                       NodeId = n.NodeId,
                       ParentId = n.ParentId,
                       OrderId = n.OrderId,
                       NodeName = n.NodeName,
                       TypeId = n.TypeId,
                       DataId = d == null ? Guid.Empty.ToString() : d.Id,
                       CellPath = d == null ? string.Empty : d.CellPath,
                       DataType = d == null ? 0 : d.DataType,
                       TraitId = d == null ? 0 : d.TraitId
                   };
        }

        private DbTemplateTreeNode[] Load(IQueryable<DbTemplateTreeNode> query)
        {
            var result = query.OrderBy(t => t.OrderId).ToArray();
            var packGuid = PackInfo.Select(p => p.PackGuid).FirstOrDefault();
            var ids = result.Select(t => t.NodeId).ToList();
            var parents = Nodes.Where(n => ids.Contains(n.ParentId)).Select(n => n.ParentId).Distinct().ToList();
            foreach (var node in result)
            {
                node.PackGuid = packGuid;
                node.HasChildren = parents.Contains(node.NodeId);
            }
            return result;
        }
    }
}
