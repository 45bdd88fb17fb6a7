/*
 * Keeps an in-memory list of node type records next to the base repository. The constructor loads
 * every row once. Each write override calls the base write first and then applies the same change
 * to the list. The read overrides answer from the list without querying the database. The list is
 * only reloaded by the constructor and by a successful predicate-based Update, so changes made
 * through other instances do not show up until then.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    /// <summary>
    /// 结点类型对象缓存管理
    /// </summary>
    public class SystemNodeTypeCacheMge : SystemNodeTypeMge
    {
        //结点类型缓存
        private List<DbSystemNodeType> _cache;

        /// <summary>
        /// 初始化仓储
        /// </summary>
        /// <param name="nodeTypes">类型对象</param>
        /// <param name="context">数据操作上下文</param>
        public SystemNodeTypeCacheMge(IQueryable<DbSystemNodeType> nodeTypes, DbContext context) : base(nodeTypes, context)
        {
            // The always-true filter takes every record the Entities query yields, so the cache
            // starts as a complete copy of that query's result.
            _cache = this.Entities.Where(a => true).ToList();
        }

        /// <summary>
        /// 添加行
        /// </summary>
        public override int Add(DbSystemNodeType item)
        {
            var val = base.Add(item);
            // The item is appended whatever base.Add returned, and the cache holds the same object
            // reference that was passed in.
            _cache.Add(item);//并入缓存
            return val;
        }

        /// <summary>
        /// 添加多行
        /// </summary>
        public override int AddRange(DbSystemNodeType[] items)
        {
            var val = base.AddRange(items);
            _cache.AddRange(items);//并入缓存
            return val;
        }

        /// <summary>
        /// 删除行
        /// </summary>
        public override bool Delete(int key)
        {
            var val = base.Delete(key);
            // RemoveAll drops every cached entry with that Id. If none matches, the cache is left
            // unchanged.
            _cache.RemoveAll(x => x.Id == key);
            return val;
        }

        /// <summary>
        /// 删除多行
        /// </summary>
        public override bool Delete(Expression<Func<DbSystemNodeType, bool>> predicate)
        {
            var val = base.Delete(predicate);
            // The expression is compiled to a delegate so the same condition can be applied to the
            // in-memory list.
            _cache.RemoveAll(predicate.Compile().Invoke);
            return val;
        }

        /// <summary>
        /// 删除多行
        /// </summary>
        public override bool DeleteRange(int[] keys)
        {
            var val = base.DeleteRange(keys);
            _cache.RemoveAll(x => keys.Contains(x.Id));
            return val;
        }

        /// <summary>
        /// 获取一行记录【从缓冲获取】
        /// </summary>
        public override DbSystemNodeType Get(int key)
        {
            // This is served from the cache only and returns null when no cached record has the
            // key.
            return _cache.Where(x => x.Id == key).FirstOrDefault();
        }

        /// <summary>
        /// 获取多行记录【从缓冲获取】
        /// </summary>
        public override DbSystemNodeType[] Get(Expression<Func<DbSystemNodeType, bool>> predicate)
        {
            // The predicate runs as compiled .NET code over the list rather than as a database
            // query, so results follow the cache contents in list order.
            return _cache.Where(predicate.Compile()).ToArray();
        }

        /// <summary>
        /// 获取多行记录【从缓冲获取】
        /// </summary>
        public override DbSystemNodeType[] GetRange(int[] keys)
        {
            // For example, keys {3, 5} return the cached records with Id 3 or 5. Keys with no
            // cached record are simply absent from the array.
            return Get(m => keys.Contains(m.Id));
        }

        /// <summary>
        /// 指定ID的对象是否存在？
        /// </summary>
        public override bool RecordExists(int key)
        {
            return _cache.Exists(m => m.Id == key);
        }


        /// <summary>
        /// 指定条件的对象是否存在？
        /// </summary>
        public override bool RecordExists(Expression<Func<DbSystemNodeType, bool>> predicate)
        {
            // The compiled condition is checked against cached records only, with no database
            // round trip.
            return _cache.Exists(predicate.Compile().Invoke);
        }

        /// <summary>
        /// 更新行
        /// </summary>
        public override bool Update(DbSystemNodeType item)
        {
            var val = base.Update(item);
            // The cache slot is replaced with the passed object only when a record with that Id is
            // already cached. An unknown Id leaves the cache unchanged, whatever val is.
            var idx = _cache.FindIndex(x => x.Id == item.Id);
            if (idx >= 0)
                _cache[idx] = item;
            return val;
        }

        /// <summary>
        /// 更新行（单参数条件+单参数更新）
        /// </summary>
        public override bool Update(Expression<Func<DbSystemNodeType, bool>> predicate, Expression<Func<DbSystemNodeType, DbSystemNodeType>> updater)
        {
            var val = base.Update(predicate, updater);
            // The updater's effect on each row is not known here, so on success the whole cache is
            // reloaded from Entities rather than patched.
            if (val)
            {
                //更新缓冲
                _cache = Entities.Where(a => true).ToList();
            }
            return val;
        }

        /// <summary>
        /// 更新多行
        /// </summary>
        public override bool UpdateRange(DbSystemNodeType[] items)
        {
            // Each item goes through the cached Update above, so both the base store and the cache
            // change per item. The individual results are not inspected, and true is returned.
            foreach (var node in items)
            {
                Update(node);
            }
            return true;
        }
    }
}
