/*
 * Provides a generic repository over an Entity Framework 6 DbContext for tables whose rows carry
 * an Id, plus helpers that install SQLite change-logging triggers. Reads go through a no-tracking
 * query captured at construction. Batch deletes and updates run through Z.EntityFramework.Plus on
 * that same query, and inserts go through the context followed by SaveChanges. The trigger helpers
 * stamp each row's DataVersion column and record per-row versions and local modification times in
 * tbl_UpdateIndex on update and delete. Subclasses supply the entity set and context and may
 * override any operation or trigger body.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.BulkExtensions;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using Z.EntityFramework.Plus;

namespace VeldeVo.ZL.DBSqlite.DbContexts
{
    /// <summary>
    /// TKey must be equatable so that m.Id.Equals(key) can be written generically; EF translates
    /// that call into a SQL equality test.
    /// </summary>
    public abstract class DbOperationBase<TKey, TEntity> : ITableOperationBase<TKey, TEntity>
        where TEntity : EntityBase<TKey>
        where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// 数据库上下文对象
        /// </summary>
        protected DbContext Context;

        /// <summary>
        /// 数据库实体集
        /// </summary>
        protected IQueryable<TEntity> _Entities;

        /// <summary>
        /// 实例化实体操作基类数据
        /// </summary>
        /// <param name="entities">实体集合</param>
        /// <param name="context">数据库上下文对象</param>
        protected DbOperationBase(IQueryable<TEntity> entities, DbContext context)
        {
            // Every operation and trigger command shares this one context, so its connection and
            // any pending changes are common to all of them.
            Context = context;
            // Because the set is wrapped with AsNoTracking, entities returned by Get are not
            // attached to the context, and editing them has no effect on SaveChanges; changes must
            // go through Update.
            _Entities = entities.AsNoTracking();
        }

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <param name="item">插入的数据</param>
        public virtual TKey Add(TEntity item)
        {
            // The item goes through the context's Insert extension and is then saved, and the key
            // is read from the item after saving.
            Context.Insert(item);
            Context.SaveChanges();
            return item.Id;
        }

        /// <summary>
        /// 批量插入数据
        /// </summary>
        /// <param name="items">插入的数据集</param>
        /// <returns></returns>
        public virtual int AddRange(TEntity[] items)
        {
            // The whole array goes through the bulk extension in one call; the result is the
            // number that SaveChanges reports afterwards.
            Context.BulkInsert(items);
            return Context.SaveChanges();
        }

        /// <summary>
        /// 根据键删除
        /// </summary>
        /// <param name="key">删除数据的主键</param>
        /// <returns>是否删除成功</returns>
        public virtual bool Delete(TKey key)
        {
            // For example, key "a" becomes the filter Id = 'a', which is handed to the predicate
            // overload.
            return Delete(m=>m.Id.Equals(key));
        }

        /// <summary>
        /// 根据条件表达式删除
        /// </summary>
        /// <param name="predicate">条件表达式</param>
        /// <returns>是否删除成功</returns>
        public virtual bool Delete(Expression<Func<TEntity, bool>> predicate)
        {
            // The batch Delete issues a DELETE statement directly against the database without
            // loading rows; the result is true whenever no exception is thrown, even when nothing
            // matched.
            _Entities.Where(predicate).Delete();
            Context.SaveChanges();
            return true;
        }

        /// <summary>
        /// 删除指定范围的数据
        /// </summary>
        /// <param name="keys">删除的数据主键数组</param>
        /// <returns>是否删除成功</returns>
        public virtual bool DeleteRange(TKey[] keys)
        {
            // EF translates keys.Contains into an IN list, so ["a","b"] deletes rows with Id IN
            // ('a','b'), and an empty array matches no rows.
            return Delete(m => keys.Contains(m.Id));
        }


        /// <summary>
        /// 根据数据主键修改数据
        /// </summary>
        /// <param name="item">修改的数据</param>
        /// <returns>是否修改成功</returns>
        public virtual bool Update(TEntity item)
        {
            // The updater expression is built from the item by ExpressionCreator and applied as a
            // single batch UPDATE on the row whose Id equals item.Id.
            _Entities.Where(m => m.Id.Equals(item.Id)).Update(ExpressionCreator<TEntity>.CreateExpression(item));
            Context.SaveChanges();
            return true;
        }

        /// <summary>
        /// 修改符合条件的数据
        /// </summary>
        /// <param name="predicate">条件表达式</param>
        /// <param name="updater">更新表达式</param>
        /// <returns>是否修改成功</returns>
        public virtual bool Update(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TEntity>> updater)
        {
            // The batch Update runs immediately against the database; this overload does not call
            // SaveChanges.
            _Entities.Where(predicate).Update(updater);
            return true;
        }

        /// <summary>
        /// 批量修改特定数据
        /// </summary>
        /// <param name="items">数据集合</param>
        /// <returns>是否修改成功</returns>
        public virtual bool UpdateRange(TEntity[] items)
        {
            // Each item issues its own UPDATE statement, so n items cost n round trips, and an
            // empty array issues none.
            foreach (var item in items)
            {
                _Entities.Where(m => m.Id.Equals(item.Id)).Update(ExpressionCreator<TEntity>.CreateExpression(item));
            }

            Context.SaveChanges();
            return true;
        }

        /// <summary>
        /// 获取特定的数据
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>数据对象</returns>
        public virtual TEntity Get(TKey key)
        {
            // Returns null (the default) when no row has the key.
            return _Entities.FirstOrDefault(m => m.Id.Equals(key));
        }

        /// <summary>
        /// 按条件表达式获取指定数据
        /// </summary>
        /// <param name="predicate">条件表达式</param>
        /// <returns>数据集合</returns>
        public virtual TEntity[] Get(Expression<Func<TEntity, bool>> predicate)
        {
            return _Entities.Where(predicate).ToArray();
        }

        /// <summary>
        /// 获取指定的数据集合
        /// </summary>
        /// <param name="keys">keys</param>
        /// <returns>数据集合</returns>
        public virtual TEntity[] GetRange(TKey[] keys)
        {
            // This reuses the predicate overload with an IN filter; keys with no row are simply
            // absent from the result, so its length can be less than keys.Length.
            return Get(m => keys.Contains(m.Id));
        }

        /// <summary>
        /// 是否存在特定的数据记录
        /// </summary>
        /// <param name="key">主键</param>
        /// <returns>是否存在</returns>
        public virtual bool RecordExists(TKey key)
        {
            return RecordExists(m=>m.Id.Equals(key));
        }

        /// <summary>
        /// 是否存在特定的数据记录
        /// </summary>
        /// <param name="predicate">条件表达式</param>
        /// <returns>是否存在</returns>
        public virtual bool RecordExists(Expression<Func<TEntity, bool>> predicate)
        {
            // This goes through the public Entities property, which is the same no-tracking query.
            return Entities.Any(predicate);
        }

        /// <summary>
        /// 执行触发器删除
        /// </summary>
        /// <param name="triggerName">表触发器名称</param>
        protected void PerformDropTrigger(string triggerName)
        {
            // IF EXISTS makes dropping a missing trigger a no-op rather than an error, and the
            // name is placed directly into the SQL text, so it must be a valid SQLite identifier.
            var sql = $"DROP TRIGGER IF EXISTS {triggerName};";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <remarks>以插入、更新、删除为主链的触发器</remarks>
        protected void CreateTrigger(string tableName)
        {
            // For tableName "Formula", the names are zl_Formula_trg_insert, zl_Formula_trg_update,
            // zl_Formula_trg_delete_empty and zl_Formula_trg_delete_data; each Create method drops
            // its trigger first, so rerunning this replaces them instead of failing.
            CreateInsertTrigger($"zl_{tableName}_trg_insert", tableName);
            CreateUpdateTrigger($"zl_{tableName}_trg_update", tableName);
            CreateDeleteTriggerForNoData($"zl_{tableName}_trg_delete_empty", tableName);
            CreateDeleteTriggerForExistData($"zl_{tableName}_trg_delete_data", tableName);
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <remarks>以插入、更新、删除为主链的触发器</remarks>
        protected void DropTrigger(string tableName)
        {
            // These names must match the ones built in CreateTrigger for the drop to find them.
            PerformDropTrigger($"zl_{tableName}_trg_insert");
            PerformDropTrigger($"zl_{tableName}_trg_update");
            PerformDropTrigger($"zl_{tableName}_trg_delete_empty");
            PerformDropTrigger($"zl_{tableName}_trg_delete_data");
        }

        /// <summary>
        /// 插入触发器
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">表名</param>
        protected virtual void CreateInsertTrigger(string triggerName, string dTableName)
        {
            // Dropping first lets the trigger be recreated when it already exists.
            PerformDropTrigger(triggerName);
            // After each insert, the new row's DataVersion is set to its own Id.
            var sql = $@"CREATE TRIGGER {triggerName}
  AFTER INSERT 
  ON {dTableName}
BEGIN
  UPDATE {dTableName} SET DataVersion=NEW.Id WHERE Id=NEW.Id;
END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 更新触发器
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">表名</param>
        protected virtual void CreateUpdateTrigger(string triggerName, string dTableName)
        {
            // SQLite does not refire a trigger from inside itself unless recursive_triggers is
            // enabled, so the inner UPDATE does not loop; with INSERT OR REPLACE, a row that
            // conflicts on a unique key in tbl_UpdateIndex is replaced rather than raising an
            // error.
            PerformDropTrigger(triggerName);
            var sql = $@"CREATE TRIGGER {triggerName}
  AFTER UPDATE 
  ON {dTableName}
BEGIN
  UPDATE {dTableName} SET DataVersion=NEW.Id WHERE Id=NEW.Id;
  INSERT OR REPLACE INTO tbl_UpdateIndex(Id, Table_N, Data_Version, Modification_D) 
  VALUES( NEW.Id, '{dTableName}', NEW.Id, datetime(CURRENT_TIMESTAMP, 'localtime'));
END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 删除空数据触发器
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">触发器表名</param>
        protected virtual void CreateDeleteTriggerForNoData(string triggerName, string dTableName)
        {
            // This trigger logs the deleted Id with Data_Version 0.
            PerformDropTrigger(triggerName);
            var sql = $@"CREATE TRIGGER {triggerName}
  AFTER DELETE 
  ON {dTableName}
BEGIN
  INSERT OR REPLACE INTO tbl_UpdateIndex(Id, Table_N, Data_Version, Modification_D) 
  VALUES( OLD.Id, '{dTableName}', 0, datetime(CURRENT_TIMESTAMP, 'localtime'));
END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 创建数据存在删除更新触发器
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">触发器表名</param>
        protected virtual void CreateDeleteTriggerForExistData(string triggerName, string dTableName)
        {
            // This trigger also fires after every delete on the same table as the empty-data
            // trigger, and it logs the deleted row's DataVersion together with the Reserved_1 to
            // Reserved_3 values.
            PerformDropTrigger(triggerName);
            var sql = $@"CREATE TRIGGER {triggerName}
  AFTER DELETE 
  ON {dTableName}
BEGIN
  INSERT OR REPLACE INTO tbl_UpdateIndex(Id, Table_N, Data_Version, Reserved_1, Reserved_2, Reserved_3,  Modification_D) 
  VALUES( Old.Id, '{dTableName}', Old.DataVersion, Old.Id, '0,', '1,', datetime(CURRENT_TIMESTAMP, 'localtime'));
END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 数据集访问实例
        /// </summary>
        public IQueryable<TEntity> Entities => _Entities;

        /// <summary>
        /// 数据表名称: the name in the entity's Table attribute, else the class name.
        /// </summary>
        protected string TableName =>
            (global::System.Attribute.GetCustomAttribute(typeof(TEntity), typeof(global::System.ComponentModel.DataAnnotations.Schema.TableAttribute)) as global::System.ComponentModel.DataAnnotations.Schema.TableAttribute)?.Name
            ?? typeof(TEntity).Name;
    }
}
