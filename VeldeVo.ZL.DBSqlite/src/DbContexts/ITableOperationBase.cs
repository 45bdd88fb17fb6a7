using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using SQLite.CodeFirst;
using System;
using System.Data.Entity;
using System.Data.SQLite;

namespace VeldeVo.ZL.DBSqlite.DbContexts
{
    /// <summary>
    /// Shared table contract: every entity keyed by TKey, whose IEquatable constraint lets
    /// implementations compare keys for Get, Delete and RecordExists.
    /// </summary>
    public interface ITableOperationBase<TKey, TEntity> where TKey : IEquatable<TKey> where TEntity : VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.EntityBase<TKey>
    {

        /// <summary>
        /// 添加项
        /// </summary>
        /// <param name="item">实体数据</param>
        /// <returns></returns>
        TKey Add(TEntity item);

        /// <summary>
        /// 添加多项
        /// </summary>
        /// <param name="items">实体数据</param>
        /// <returns></returns>
        int AddRange(TEntity[] items);

        /// <summary>
        /// 删除项
        /// </summary>
        /// <param name="key">主键ID</param>
        /// <returns></returns>
        bool Delete(TKey key);

        /// <summary>
        /// 删除项
        /// </summary>
        /// <param name="predicate">lambda表达式表示的条件</param>
        /// <returns></returns>
        bool Delete(global::System.Linq.Expressions.Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// Deletes every row whose key is in keys; the bool reports the outcome of the whole batch
        /// rather than of each key.
        /// </summary>
        bool DeleteRange(TKey[] keys);

        /// <summary>
        /// 更新项
        /// </summary>
        /// <param name="item">实体数据</param>
        /// <returns></returns>
        bool Update(TEntity item);

        /// <summary>
        /// Set-based update: rows matching predicate are rewritten by the updater expression
        /// without loading each entity into memory first.
        /// </summary>
        bool Update(global::System.Linq.Expressions.Expression<Func<TEntity, bool>> predicate, global::System.Linq.Expressions.Expression<Func<TEntity, TEntity>> updater);

        /// <summary>
        /// 更新多项
        /// </summary>
        /// <param name="items">实体数据</param>
        /// <returns></returns>
        bool UpdateRange(TEntity[] items);

        /// <summary>
        /// 获取项
        /// </summary>
        /// <param name="key">主键ID</param>
        /// <returns></returns>
        TEntity Get(TKey key);

        /// <summary>
        /// 获取多项
        /// </summary>
        /// <param name="predicate">lambda表达式表示的条件</param>
        /// <returns></returns>
        TEntity[] Get(global::System.Linq.Expressions.Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// Returns rows for the given keys; keys with no row add nothing, so the result may be
        /// shorter than the input.
        /// </summary>
        TEntity[] GetRange(TKey[] keys);

        /// <summary>
        /// Existence check by key, cheaper than Get when the entity itself is not needed.
        /// </summary>
        bool RecordExists(TKey key);

        /// <summary>
        /// Existence check by predicate; true when at least one row matches.
        /// </summary>
        bool RecordExists(global::System.Linq.Expressions.Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// Raw queryable for queries the contract does not cover; nothing runs until it is
        /// enumerated.
        /// </summary>
        global::System.Linq.IQueryable<TEntity> Entities { get; }
    }
}
