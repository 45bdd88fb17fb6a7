/*
 * Reads the tree nodes of one type and name whose binding text contains a given value, left-joins
 * each to its data records from the Datas set, and flattens both into DbProjectTreeNode rows
 * sorted by OrderId.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 项目模块数据库上下文
    /// </summary>
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        /// <summary>
        /// nodeName and typeId must match exactly, while bindingNodes is a substring match on
        /// BindingNode; a node with three data records yields three rows, and one with none yields
        /// a single row.
        /// </summary>
        public List<DbProjectTreeNode> GetSafeScoreCells(string nodeName, string bindingNodes, int typeId)
        {
            // The join into secjoin followed by DefaultIfEmpty makes this a left outer join, so
            // nodes without data are kept; nothing runs until ToList below.
            var entities = from nodeitem in Nodes
                           where nodeitem.TypeId == typeId && nodeitem.NodeName==nodeName && nodeitem.BindingNode.Contains(bindingNodes)
                           join data in Datas on nodeitem.Id equals data.NodeId into secjoin
                           from dataitem in secjoin.DefaultIfEmpty()
                           select new DbProjectTreeNode()
                           {
                               // dataitem is null for a node with no data, so DataId and
                               // TemplateId-style keys fall back to Guid.Empty text, numeric
                               // fields to 0 and paths to empty strings.
                               Id = nodeitem == null ? Guid.Empty.ToString() : nodeitem.Id,
                               NodeId = nodeitem == null ? string.Empty : nodeitem.NodeId,
                               InsideName = nodeitem == null ? string.Empty : nodeitem.InsideName,
                               BindingNode = nodeitem == null ? string.Empty : nodeitem.BindingNode,
                               ParentId = nodeitem == null ?string.Empty:nodeitem.ParentId,
                               ProjectId = nodeitem == null ? string.Empty : nodeitem.ProjectId,
                               TypeId = nodeitem == null ? 0 : nodeitem.TypeId,
                               DataId = dataitem == null ? Guid.Empty.ToString() : dataitem.Id,
                               DataUpdateType = dataitem == null ? 0 : (int)(dataitem.DataUpdateType),
                               NodeName = nodeitem == null ? string.Empty : (nodeitem.NodeName),
                               OrderId = nodeitem == null ? 0 : (nodeitem.OrderId),
                               TemplateId = nodeitem == null ? Guid.Empty.ToString() : (nodeitem.TemplateId),
                               DataType = dataitem == null ? 0 : (dataitem.DataType),
                               IsPrint = nodeitem != null && (nodeitem.Print),
                               TemplatePackGuid = nodeitem == null ? Guid.Empty.ToString() : nodeitem.PackId,
                               ExplainPath = dataitem == null ? string.Empty : dataitem.ExplainPath,
                               CellPath = dataitem == null ? String.Empty : dataitem.CellPath,
                               TraitId = dataitem == null ? 0 : dataitem.TraitId
                           };
            // Sorting and execution happen together here; rows sharing an OrderId come back in no
            // defined order.
            return entities.OrderBy(s => s.OrderId).ToList();
        }

    }
}
