/*
 * Fetches one project tree node by its NodeId, combined with its attached data record, and reports
 * whether the node has children. The lookup left-joins Nodes to Datas on the node's Id, projects
 * the pair into a DbProjectTreeNode, and fills in HasChildren afterwards through NodesMge, once
 * the rows are in memory.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Policy;
using VeldeVo.ZL.DBSqlite.DbContexts.Basic;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Repositories;
using VeldeVo.ZL.Entity.Entities.Basic;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Linq.Expressions;
using VeldeVo.ZL.Entity.Entities.BIM;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 上级项目 
    /// </summary>
    public partial class ProjectDbContext : SqliteContextBase
    {
        /// <summary>
        /// 根据树节点id获取数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DbProjectTreeNode GetTreeNodeByNodeId(string id)
        {

                // GroupJoin followed by SelectMany over DefaultIfEmpty acts as a left outer join.
                // A node with no Datas row still yields one element, with DataId set to an empty
                // Guid string and DataType, DataUpdateType and TraitId set to 0. A node with, say,
                // three data rows yields three elements.
                var result = Nodes.Where(p => p.NodeId == id)
                    .GroupJoin(
                        Datas,
                        p => p.Id,
                        p => p.NodeId,
                        (n, secjoin) => new {n, secjoin}).SelectMany(p => p.secjoin.DefaultIfEmpty(),
                        (p, secjoin) => new DbProjectTreeNode
                        {
                            Id = p.n == null ? Guid.Empty.ToString() : p.n.Id,
                            NodeId = p.n == null ? string.Empty : p.n.NodeId,
                            ParentId = p.n == null ? string.Empty : p.n.ParentId,
                            ProjectId = p.n == null ? string.Empty : p.n.ProjectId,
                            TypeId = p.n == null ? 0 : p.n.TypeId,
                            DataId = secjoin == null ? Guid.Empty.ToString() : secjoin.Id,
                            DataUpdateType = secjoin == null ? 0 : (int)secjoin.DataUpdateType,
                            NodeName = p.n == null ? string.Empty : p.n.NodeName,
                            OrderId = p.n == null ? 0 : p.n.OrderId,
                            TemplateId = p.n == null ? Guid.Empty.ToString() : p.n.TemplateId,
                            DataType = secjoin == null ? 0 : secjoin.DataType,
                            IsPrint = p.n != null && p.n.Print,
                            TemplatePackGuid = p.n == null ? Guid.Empty.ToString() : p.n.PackId,
                            ExplainPath = secjoin == null ? string.Empty : secjoin.ExplainPath,
                            CellPath = secjoin == null ? string.Empty : secjoin.CellPath,
                            TraitId = secjoin==null?0:secjoin.TraitId
                        }).OrderBy(p => p.OrderId).ToArray();
            
            // HasChildren is set on every materialized element through a separate NodesMge call,
            // rather than inside the query.
            foreach (var r in result)
            {
                r.HasChildren = NodesMge.GetChildNodeCount(r.NodeId)>0;
            }

            // When no node matches, the array is empty and null is returned. Otherwise the element
            // with the lowest OrderId is returned; ties are not ordered further.
            return result.Length == 0 ? null : result[0];
        }

    }
}
