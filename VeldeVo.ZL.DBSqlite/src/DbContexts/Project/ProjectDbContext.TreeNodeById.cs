/*
 * Looks up one project tree node by its Id and left-joins it with its data records, so a node with
 * no data still yields a row with default data fields. Each row is flattened into a
 * DbProjectTreeNode and flagged for children through NodesMge. The first row is returned, or null
 * when no node matches.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Data.Entity;
using System;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程上下文管理类
    /// </summary>
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        public DbProjectTreeNode GetTreeNode(string key)
        {
            // The group join followed by DefaultIfEmpty is a left outer join, so d is null when
            // the node has no data record. A node with two data records yields two rows.
            var joins = from a in Nodes.Where(s => s.Id == key)
                        join b in Datas on a.Id equals b.NodeId into c
                        from d in c.DefaultIfEmpty()
                        select new DbProjectTreeNode()
                        {
                            // Missing values fall back to an empty Guid string, an empty string or
                            // zero.
                            Id = a == null ? Guid.Empty.ToString() : a.Id,
                            NodeId = a == null ? string.Empty : a.NodeId,
                            ParentId = a == null ? string.Empty : a.ParentId,
                            ProjectId = a == null ? string.Empty : a.ProjectId,
                            TypeId = a == null ? 0 : a.TypeId,
                            DataId = d == null ? Guid.Empty.ToString() : d.Id,
                            DataUpdateType = d == null ? 0 : (int)d.DataUpdateType,
                            NodeName = a == null ? string.Empty : a.NodeName,
                            OrderId = a == null ? 0 : a.OrderId,
                            TemplateId = a == null ? Guid.Empty.ToString() : a.TemplateId,
                            DataType = d == null ? 0 : d.DataType,
                            IsPrint = a != null && a.Print,
                            CreatedDate = d == null ? null : d.CreatedTime.ToString(),
                            TemplatePackGuid = a == null ? Guid.Empty.ToString() : a.PackId,
                            ExplainPath = d == null ? string.Empty : d.ExplainPath,
                            CellPath = d == null ? string.Empty : d.CellPath,
                            TraitId = d == null ? 0 : d.TraitId
                        };
            // ToArray runs the query. Every row comes from the same node, so they all share one
            // OrderId.
            var lst = joins.OrderBy(s => s.OrderId).ToArray();
            foreach (DbProjectTreeNode tn in lst)
            {
                // Children are counted by the node's NodeId, not its Id.
                tn.HasChildren = NodesMge.GetChildNodeCount(tn.NodeId) > 0;
            }
            // With no matching node, the array is empty and the method returns null.
            if (lst.Length > 0)
                return lst[0];
            return null;
        }
    }
}
