/*
 * Looks up the tree node rows for one NodeId, each left-joined to its data rows, and appends the
 * ancestors of each row. GetParentNodes runs the join as one query and materializes it. It then
 * walks ParentId upward through SelectParentNodes, which calls GetTreeNodeByNodeId once per level.
 * The result lists the matched rows first, then each row's ancestor chain in row order, nearest
 * ancestor first.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.DbContextProperties;
using VeldeVo.ZL.Entity.Entities.Project;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		public List<DbProjectTreeNode> GetParentNodes(string nodeId)
        {
            // The GroupJoin with DefaultIfEmpty acts as a left join. A node with no data row still
            // yields one row, with DataId set to the empty Guid string and the data fields set to
            // zero or empty. A node with two data rows yields two rows.
            var query = Nodes
                .Where(b => b.NodeId == nodeId)
                .GroupJoin(Datas, a => a.Id, b => b.NodeId, (n, secjoin) => new { n, secjoin })
                .SelectMany(n => n.secjoin.DefaultIfEmpty(), (n, data) => new DbProjectTreeNode
                {
                    Id = n.n == null ? Guid.Empty.ToString() : n.n.Id,
                    NodeId = n.n == null ? string.Empty : n.n.NodeId,
                    ParentId = n.n == null ? string.Empty : n.n.ParentId,
                    ProjectId = n.n == null ? string.Empty : n.n.ProjectId,
                    TypeId = n.n == null ? 0 : n.n.TypeId,
                    DataId = data == null ? Guid.Empty.ToString() : data.Id,
                    DataUpdateType = data == null ? 0 : (int)data.DataUpdateType,
                    NodeName = n.n == null ? string.Empty : n.n.NodeName,
                    OrderId = n.n == null ? 0 : n.n.OrderId,
                    TemplateId = n.n == null ? Guid.Empty.ToString() : n.n.TemplateId,
                    DataType = data == null ? 0 : data.DataType,
                    IsPrint = n.n != null && n.n.Print,
                    TemplatePackGuid = n.n == null ? Guid.Empty.ToString() : n.n.PackId,
                    ExplainPath = data == null ? string.Empty : data.ExplainPath,
                    CellPath = data == null ? string.Empty : data.CellPath,
                    TraitId = data == null ? 0 : data.TraitId
                });
            List<DbProjectTreeNode> t1 = query.ToList();
            // Each joined row contributes its own ancestor chain, so a node with two data rows
            // adds its chain twice.
            IEnumerable<DbProjectTreeNode> ts = t1.SelectMany(SelectParentNodes);
            // ToList runs the lazy ancestor walk here.
            return t1.Concat(ts).ToList();
        }

        /// <summary>
        /// The ancestors of node, nearest first, found by following ParentId to the node whose
        /// NodeId it holds.
        /// </summary>
        private IEnumerable<DbProjectTreeNode> SelectParentNodes(DbProjectTreeNode node)
        {
            var parent = string.IsNullOrEmpty(node.ParentId) ? null : GetTreeNodeByNodeId(node.ParentId);
            while (parent != null)
            {
                yield return parent;
                // The walk ends when a ParentId is null or empty, or when the lookup returns null.
                parent = string.IsNullOrEmpty(parent.ParentId) ? null : GetTreeNodeByNodeId(parent.ParentId);
            }
        }
    }
}
