using VeldeVo.ZL.Entity.Entities.Template;
using System;
using System.Linq.Expressions;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 节点信息管理
    /// </summary>
    public interface INode : ITableOperationBase<string, DbTemplateNodes>
    {
        /// <summary>
        /// 更新Node的Name
        /// </summary>
        /// <param name="key"></param>
        /// <param name="nodename"></param>
        /// <returns></returns>
        bool UpdateNodeName(string key, string nodename);

        /// <summary>
        /// 返回子节点数量
        /// </summary>
        /// <param name="parentId">父节点ID</param>
        /// <returns></returns>
        int GetChildCount(int parentId);

        /// <summary>
        /// 返回子节点数量
        /// </summary>
        /// <param name="parentId">父节点ID</param>
        /// <param name="filter">过滤条件</param>
        /// <returns></returns>
        int GetChildCount(int parentId, Expression<Func<DbTemplateNodes, bool>> filter);
    }
}
