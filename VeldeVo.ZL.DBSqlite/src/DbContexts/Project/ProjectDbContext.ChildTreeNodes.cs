/*
 * Reads the direct children of one tree node from the project database and shapes each one into a
 * DbProjectTreeNode. A LINQ query left-joins Nodes with Datas on the node's Id and fills in
 * defaults where no data row matches. It then sorts the rows by OrderId. A second pass asks
 * NodesMge, once per returned row, whether that child has children of its own.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        #region 树处理操作

        /// <summary>
        /// Takes a parent id and returns the children whose ParentId equals it, in ascending
        /// OrderId order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbProjectTreeNode[] GetCldTreeNodes(string parentId)
        {
            // The join into secjoin followed by DefaultIfEmpty makes a left join. A node with no
            // Datas row still gives one result, with tks null. A node matching two data rows gives
            // two results.
            DbProjectTreeNode[] result = (from node in Nodes
                                          where node.ParentId == parentId
                                          join data
                                          in Datas on node.Id equals data.NodeId into secjoin
                                          from tks
                                          in secjoin.DefaultIfEmpty()
                                          select new DbProjectTreeNode()
                                          {
                                              // When tks is null, the data fields get defaults:
                                              // DataId becomes the Guid.Empty string, DataType and
                                              // TraitId become 0, and ExplainPath and CellPath
                                              // become empty.
                                              Id = node == null ? Guid.Empty.ToString() : node.Id,
                                              NodeId = node == null ? string.Empty : node.NodeId,
                                              InsideName = node == null ? string.Empty : node.InsideName,
                                              BindingNode = node == null ? string.Empty : node.BindingNode,
                                              ParentId = node == null ? string.Empty : node.ParentId,
                                              ProjectId = node == null ? string.Empty : node.ProjectId,
                                              TypeId = node == null ? 0 : node.TypeId,
                                              DataId = tks == null ? Guid.Empty.ToString() : tks.Id,
                                              DataUpdateType = tks == null ? 0 : (int)tks.DataUpdateType,
                                              NodeName = node == null ? string.Empty : node.NodeName,
                                              OrderId = node == null ? 0 : node.OrderId,
                                              TemplateId = node == null ? Guid.Empty.ToString() : node.TemplateId,
                                              DataType = tks == null ? 0 : tks.DataType,
                                              IsPrint = node != null && node.Print,
                                              TemplatePackGuid = node == null ? Guid.Empty.ToString() : node.PackId,
                                              ExplainPath = tks == null ? string.Empty : tks.ExplainPath,
                                              CellPath = tks == null ? string.Empty : tks.CellPath,
                                              TraitId = tks == null ? 0 : tks.TraitId
                                          }).OrderBy(w => w.OrderId).ToArray();
            // This loop runs after ToArray, so each row triggers a separate child-count call.
            foreach (DbProjectTreeNode resultNode in result)
            {
                // The count is keyed by NodeId, not Id. For example, a count of 3 gives true and a
                // count of 0 gives false.
                resultNode.HasChildren = NodesMge.GetChildNodeCount(resultNode.NodeId) > 0;
            }
            // Returns an empty array when no node has the given parent.
            return result;
        }

        #endregion
    }
}
