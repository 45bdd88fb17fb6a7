/*
 * Builds the list of tree nodes whose data rows are marked for delayed loading, within the project
 * context that manages nodes and their data. Data rows with a positive DataUpdateType and DataType
 * 0 are paired with their owning node. Each pair is flattened into one DbProjectTreeNode, and the
 * results are sorted by the node's OrderId.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        public List<DbProjectTreeNode> GetAllDelayedLoadDatas()
        {
            // Inner join: a data row whose NodeId matches no node Id is dropped, and a node with
            // two qualifying data rows yields two results.
            var result = from d in Datas
                         where d.DataUpdateType > 0 && d.DataType == 0
                         join n in Nodes on d.NodeId equals n.Id
                         select new { Node = n, Data = d } into z
                         select new DbProjectTreeNode()
                         {
                             // Id is the node's key, while DataId below carries the data row's own
                             // Id; CreatedDate is the creation time rendered as a string.
                             Id = z.Node.Id,
                             NodeId = z.Node == null ? string.Empty : z.Node.NodeId,
                             ParentId = z.Node == null ? string.Empty : z.Node.ParentId,
                             ProjectId = z.Node == null ? string.Empty : z.Node.ProjectId,
                             TypeId = z.Node == null ? 0 : z.Node.TypeId,
                             DataId = z == null ? Guid.Empty.ToString() : z.Data.Id,
                             DataUpdateType = z == null ? 0 : (int)(z.Data.DataUpdateType),
                             NodeName = z.Node == null ? string.Empty : z.Node.NodeName,
                             OrderId = z.Node == null ? 0 : z.Node.OrderId,
                             TemplateId = z.Node == null ? Guid.Empty.ToString() : z.Node.TemplateId,
                             DataType = z == null ? 0 : z.Data.DataType,
                             IsPrint = z.Node != null && z.Node.Print,
                             CreatedDate = z == null ? null : z.Data.CreatedTime.ToString(),
                             TemplatePackGuid = z.Node == null ? Guid.Empty.ToString() : z.Node.PackId,
                             ExplainPath = z == null ? string.Empty : z.Data.ExplainPath,
                             CellPath = z == null ? string.Empty : z.Data.CellPath,
                             TraitId = z == null ? 0 : z.Data.TraitId
                         } into list
                         orderby list.OrderId
                         select list;
            // The query runs only here, when ToArray enumerates it; no matches give an empty list.
            return result.ToArray()?.ToList() ?? new List<DbProjectTreeNode>();
        }
    }
}
