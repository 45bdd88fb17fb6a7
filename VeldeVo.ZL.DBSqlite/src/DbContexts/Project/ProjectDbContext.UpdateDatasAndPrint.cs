/*
 * Queries and updates a project tree stored in SQLite. It gathers every descendant of a node
 * through recursive raw SQL, marks a node as printed, fetches a project's nodes by tree type, and
 * left-joins a node to its data rows. The methods are independent and share only the context's
 * sets and managers.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
    using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mgr;
    using VeldeVo.ZL.Entity.Entities.Project;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data.Entity;
    using global::System.Data.Entity.Infrastructure;
    using global::System.Data.SQLite;
    using global::System.Linq;
    using global::System.Runtime.CompilerServices;
    using Z.EntityFramework.Plus;

    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbProjectTreeNode> GetUpdateDatas(string parentId)
        {
            // Columns are mapped to DbProjectTreeNode by name. A null parentId is sent as DBNull,
            // and in SQL "parentNodeId = NULL" matches no rows.
            var sql = "SELECT NodeId,ParentNodeId,DataId,ChildsCount,Type,TypeId,Print from ProjectNodes t WHERE parentNodeId=@parentId";
            var sqlQuery = Database.SqlQuery<DbProjectTreeNode>(sql, new SQLiteParameter("@parentId", (object)parentId ?? DBNull.Value));
            // Waits synchronously for the async query to finish.
            var list = sqlQuery.ToListAsync().Result;
            if (list.Count > 0)
            {
                var nlist = new List<DbProjectTreeNode>();
                foreach (var item in list)
                {
                    // A leaf returns an empty list, which ends the recursion. Direct children come
                    // first, then each child's descendants in turn. Example: if P has children A
                    // and B, and A has child a1, the result is [A, B, a1].
                    nlist.AddRange(this.GetUpdateDatas(item.NodeId));
                }
                list.AddRange(nlist);
            }
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetPrintStatus(string nodeId)
        {
            // SingleOrDefault throws if more than one node matches. If none matches, setting Print
            // throws a NullReferenceException.
            this.NodesMge.Entities.Where(x => x.Id == nodeId).SingleOrDefault().Print = true;

            // The result of NodesMge.Update is returned as the method's success flag.
            return this.NodesMge.Update(x => x.Id == nodeId, x => new DbProjectNodes
            {
                Print = true
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbProjectNodes[] GetProjectNodeByProject(string projectId)
        {
            var tree = this.ProjectTreeMge.Get(projectId);
            if (tree != null)
            {
                // Tree types 1, 2 and 3 map to the same node TypeId, and any other value, such as
                // 7, maps to 0. The initial -1 is overwritten on every path.
                var targetNodeType = -1;
                if (tree.TypeId == 1)
                {
                    targetNodeType = 1;
                }
                else if (tree.TypeId == 2)
                {
                    targetNodeType = 2;
                }
                else if (tree.TypeId == 3)
                {
                    targetNodeType = 3;
                }
                else
                {
                    targetNodeType = 0;
                }

                return this.NodesMge.Get(x => x.ProjectId == projectId && x.TypeId == targetNodeType);
            }

            // An unknown project yields an empty array rather than null.
            return new DbProjectNodes[] { };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbProjectDatas> GetDbProjectData(string nodeId)
        {
            // This is a left join. A node with no data rows yields one DbProjectDatas with empty
            // strings and zeros, and a missing node yields an empty list. ToArray runs the query
            // before the entities are built in memory.
            var list = this.Nodes.Where(x => x.Id == nodeId)
                .GroupJoin(this.Datas, x => x.Id, x => x.NodeId,
                (n, secjoin) => new { n, secjoin })
                .SelectMany(x => x.secjoin.DefaultIfEmpty(),
                (x, d) => new
                {
                    Id = d == null ? string.Empty : d.Id,
                    ExplainPath = d == null ? string.Empty : d.ExplainPath,
                    DataName = d == null ? string.Empty : d.DataName,
                    DataType = d == null ? 0 : d.DataType,
                    CellPath = d == null ? string.Empty : d.CellPath,
                    TraitId = d == null ? 0 : d.TraitId,
                    NodeId = d == null ? string.Empty : d.NodeId
                })
                .ToArray()
                .Select(i => new DbProjectDatas()
                {
                    Id = i.Id,
                    CellPath = i.CellPath,
                    DataName = i.DataName,
                    DataType = i.DataType,
                    ExplainPath = i.ExplainPath,
                    NodeId = i.NodeId,
                    TraitId = i.TraitId
                })
                .ToList();

            return list;
        }
    }
}
