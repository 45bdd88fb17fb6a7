/*
 * Builds the project tree rows for one template pack as a flat list, pairing each node of that
 * pack with its data record and sorting the rows by the node's order value.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.Services.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using Z.EntityFramework.Plus;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext :
        SqliteContextBase,
        IProjectMge
    {
        /// <summary>
        /// 根据TemplatePackGuid构建项目树
        /// </summary>
        /// <param name="templatePackGuid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbProjectTreeNode> GetTreeNodeByTemplatePackGuid(string templatePackGuid)
        {
            // The join into secjoin with DefaultIfEmpty is a left outer join. A node without data
            // still yields one row with sec null, and a node with two data records yields two rows
            // sharing the same node Id.
            var result = (from n in Nodes
                          where n.PackId == templatePackGuid
                          join d in Datas
                          on n.Id equals d.NodeId into secjoin
                          from sec in secjoin.DefaultIfEmpty()
                          select new DbProjectTreeNode
                          {
                              // Only sec can be null here, because n comes from the filtered
                              // Nodes. Unmatched nodes get Guid.Empty as a string for DataId,
                              // empty paths, and 0 for the type and trait fields.
                              Id = n != null ? n.Id : Guid.Empty.ToString(),
                              NodeId = n != null ? n.NodeId : string.Empty,
                              NodeName = n != null ? n.NodeName : string.Empty,
                              ParentId = n != null ? n.ParentId : string.Empty,
                              ProjectId = n != null ? n.ProjectId : string.Empty,
                              TypeId = n != null ? n.TypeId : 0,
                              OrderId = n != null ? n.OrderId : 0,
                              TemplateId = n != null ? n.TemplateId : Guid.Empty.ToString(),
                              TemplatePackGuid = n != null ? n.PackId : Guid.Empty.ToString(),

                              DataId = sec != null ? sec.Id : Guid.Empty.ToString(),
                              DataUpdateType = sec != null ? (int)sec.DataUpdateType : 0,
                              DataType = sec != null ? (int)sec.DataType : 0,
                              ExplainPath = sec != null ? sec.ExplainPath : string.Empty,
                              CellPath = sec != null ? sec.CellPath : string.Empty,

                              TraitId = sec != null ? sec.TraitId : 0,

                              IsPrint = n != null && n.Print
                          }).OrderBy(x => x.OrderId).ToList();
            // Rows are ordered by OrderId ascending, and the order of ties is left open. Parent
            // links stay in ParentId. If no node matches the pack, the list is empty.
            return result;
        }
    }
}
