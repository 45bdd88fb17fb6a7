/*
 * Returns the printable descendants of a project tree node as flat DbProjectTreeNode rows. Each
 * level's child nodes are left-joined with their DataType 0 data rows, mapped, sorted by OrderId,
 * and then each child's own descendants are fetched recursively and appended.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using SQLite.CodeFirst;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {

        /// <summary>
        /// 获取打印项目树子节点
        /// </summary>
        /// <param name="parentid"></param>
        /// <returns></returns>
        public List<DbProjectTreeNode> GetPrintProjectCldNodes(string parentid)
        {
            // Nodes of these types are dropped. Their subtrees are never visited either, because
            // recursion only starts from returned rows.
            var listTypes = Constant.NodeType.GetNotCellTypes();
            var datas = (from m in Datas where (m.DataType == 0) select m);
            var nodes = (from m in Nodes where
                             (m.ParentId == parentid)
                             && (!listTypes.Contains(m.TypeId))
                         select m);
            // The group join keeps every node, each paired with its collection of matching data
            // rows.
            var groupJoin = from n in nodes
                       join s in datas on n.Id equals s.NodeId into secjoin
                       select new
                       {
                           n = n,
                           secjoin = secjoin
                       };
            // DefaultIfEmpty turns this into a left join. A node with no data row yields one row
            // with x null, so its data fields fall back to defaults. A node with two data rows
            // yields two rows.
            var data = (from item in groupJoin from x in item.secjoin.DefaultIfEmpty() select new DbProjectTreeNode
            {
                Id = (null == item.n) ? Guid.Empty.ToString() : item.n.Id,
                NodeId = (null == item.n) ? String.Empty : item.n.NodeId,
                ParentId = (null == item.n) ? String.Empty : item.n.ParentId,
                ProjectId = (null == item.n) ? String.Empty : item.n.ProjectId,
                TypeId = (null == item.n) ? 0 : item.n.TypeId,
                DataId = (x == null) ? Guid.Empty.ToString() : x.Id,
                DataUpdateType = (x == null) ? 0 : (int)x.DataUpdateType,
                NodeName = (null == item.n) ? String.Empty : item.n.NodeName,
                OrderId = (null == item.n) ? 0 : item.n.OrderId,
                TemplateId = (null == item.n) ? Guid.Empty.ToString() : item.n.TemplateId,
                DataType = (x == null) ? 0 : x.DataType,
                CreatedDate = (x == null) ? null : x.CreatedTime.ToString(),
                IsPrint = (null == item.n) ? false: item.n.Print,
                TemplatePackGuid = (null == item.n) ? Guid.Empty.ToString() : item.n.PackId,
                ExplainPath = (x == null) ? string.Empty : x.ExplainPath,
                CellPath= (x == null) ? string.Empty : x.CellPath,
                TraitId= (x == null) ? 0 : x.TraitId,
            }).OrderBy(m => m.OrderId).ToList();
            // Recursion ends at a level where no children are found.
            if (data.Count > 0)
            {
                // With children A and B, the result is A, B, then A's whole subtree, then B's, not
                // a strict per-depth order.
                var temp = new List<DbProjectTreeNode>();
                foreach (var node in data)
                {
                    // Children link to their parent through ParentId matching the parent's NodeId,
                    // not its Id.
                    temp.AddRange(GetPrintProjectCldNodes(node.NodeId));
                }
                data.AddRange(temp);
            }
            return data;
        }
    }
}
