/*
 * Reads and edits DbTemplateNodes records on top of DbOperationBase. A rename loads a node by key,
 * changes NodeName and saves the node through the base Update. The two count methods query the
 * supplied entity set by ParentId, and one of them also applies a filter from the caller.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using VeldeVo.ZL.Entity.Entities.Template;
    using global::System;
    using global::System.Linq.Expressions;

    public class NodeMge : DbOperationBase<string, DbTemplateNodes>, INode
    {
        public NodeMge(IQueryable<DbTemplateNodes> nodes, DbContext context) : base(nodes, context)
        {
        }

        /// <summary>
        /// 更新节点名称
        /// </summary>
        /// <param name="key">节点Id</param>
        /// <param name="nodename">节点名称</param>
        /// <returns>是否操作成功</returns>
        public bool UpdateNodeName(string key, string nodename)
        {
            var nodeEntity = Get(key);
            // A key with no matching node returns true without writing anything.
            if (nodeEntity != null)
            {
                nodeEntity.NodeName = nodename;
                // The result of the save is returned as the result of the rename.
                return Update(nodeEntity);
            }
            return true;
        }

        /// <summary>
        /// 获得子节点数量
        /// </summary>
        /// <param name="parentId">父节点ID</param>
        /// <returns>节点数量</returns>
        public int GetChildCount(int parentId)
        {
            return _Entities.Count(e => e.ParentId == parentId);
        }

        /// <summary>
        /// 获得子节点数量
        /// </summary>
        /// <param name="parentId">父节点ID</param>
        /// <param name="filter">查询的筛选语句</param>
        /// <returns>节点数量</returns>
        public int GetChildCount(int parentId, Expression<Func<DbTemplateNodes, bool>> filter)
        {
            // The parent condition and the caller's filter combine in one query: if parent 5 has
            // three children and one of them passes filter, the result is 1.
            return _Entities.Where(e => e.ParentId == parentId).Count(filter);
        }
    }
}
