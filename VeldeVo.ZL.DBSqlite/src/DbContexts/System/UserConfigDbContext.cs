/*
 * Opens a SQLite user configuration database from a file path and gives callers a typed manager
 * for each of its six sets: print options, component types, component nodes, position types,
 * position nodes and position stores. Each manager wraps the matching DbSet together with this
 * same context, so work done through several managers goes through one context. The context also
 * supplies the six entity mappers and registers a UserConfigDbInitializer built from the model
 * builder.
 */
using System.Collections.Generic;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.Initializers;
using VeldeVo.ZL.DBSqlite.Mappers.System;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Mge;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
    public class UserConfigDbContext : SqliteContextBase
    {
        /// <summary>
        /// 构造实例
        /// </summary>
        /// <param name="dbFile"></param>
        public UserConfigDbContext(string dbFile) : base(dbFile)
        {
            // This runs after the base constructor, by which point DbContext has filled the public
            // DbSet properties, so each manager receives a live set rather than null.
            _printOptionMge = new SystemPrintOptionMge(PrintOptions, this);
            _positionTypeMge = new SystemPositionTypeMge(SystemPositionTypes, this);
            _positionNodeMge = new SystemPositionNodeMge(SystemPositionNodes, this);
            _positionStoreMge = new SystemPositionStoreMge(SystemPositionStores, this);
            _componentTypeMge = new SystemComponentTypeMge(SystemComponentTypes, this);
            // The managers are assigned once here and exposed read-only through the Mge
            // properties, so a context instance keeps the same six managers for its whole
            // lifetime.
            _componentNodeMge = new SystemComponentNodeMge(SystemComponentNodes, this);
        }

        /// <summary>
        /// 获取映射集合
        /// </summary>
        /// <returns></returns>
        private IEntityMapper[] GetMappers()
        {
            // The six mappers line up with the six DbSet properties declared below.
            List<IEntityMapper> mappers = new List<IEntityMapper>
            {
                new SystemPrintOptionMapper(),
                new SystemComponentTypeMapper(),
                new SystemComponentNodeMapper(),
                new SystemPositionTypeMapper(),
                new SystemPositionNodeMapper(),
                new SystemPositionStoreMapper()
            };
            // A new list and array are built on every call, and the Mappers property calls this on
            // each read, so every read yields fresh mapper instances.
            return mappers.ToArray();
        }

        /// <summary>
        /// 映射集合
        /// </summary>
        protected override IEntityMapper[] Mappers => GetMappers();

        /// <summary>
        /// 设置数据库初始化器
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void Initialize(DbModelBuilder modelBuilder)
        {
            // Database.SetInitializer is static and keyed by context type, so this replaces any
            // initializer set earlier for UserConfigDbContext and applies to every instance of it;
            // the model builder is passed into the initializer.
            Database.SetInitializer(new UserConfigDbInitializer(modelBuilder));
        }

        #region Mapper

        /// <summary>
        /// 打印出口集合映射
        /// </summary>
        public DbSet<DbSystemPrintOption> PrintOptions { get; set; }

        /// <summary>
        /// 构件类型集合映射
        /// </summary>
        public DbSet<DbSystemComponentType> SystemComponentTypes { get; set; }

        /// <summary>
        /// 构件节点集合映射
        /// </summary>
        public DbSet<DbSystemComponentNode> SystemComponentNodes { get; set; }

        /// <summary>
        /// 坐席类型集合映射
        /// </summary>
        public DbSet<DbSystemPositionType> SystemPositionTypes { get; set; }

        /// <summary>
        /// 坐席节点集合映射
        /// </summary>
        public DbSet<DbSystemPositionNode> SystemPositionNodes { get; set; }

        /// <summary>
        /// 坐席存储集合映射
        /// </summary>
        public DbSet<DbSystemPositionStore> SystemPositionStores { get; set; }

        #endregion

        #region 私有属性

        /// <summary>
        /// 出口选项管理类
        /// </summary>
        private readonly ISystemPrintOption _printOptionMge;

        /// <summary>
        /// 构件类型管理类
        /// </summary>
        private readonly ISystemComponentTypeMge _componentTypeMge;

        /// <summary>
        /// 构件节点管理类
        /// </summary>
        private readonly ISystemComponentNodeMge _componentNodeMge;

        /// <summary>
        /// 坐席类型管理类
        /// </summary>
        private readonly ISystemPositionTypeMge _positionTypeMge;

        /// <summary>
        /// 坐席节点管理类
        /// </summary>
        private readonly ISystemPositionNodeMge _positionNodeMge;

        /// <summary>
        /// 坐席存储管理类
        /// </summary>
        private readonly ISystemPositionStoreMge _positionStoreMge;

        #endregion

        #region Mge

        /// <summary>
        /// 系统打印选项管理
        /// </summary>
        public ISystemPrintOption PrintOptionsMge => _printOptionMge;

        /// <summary>
        /// 系统构件类型管理
        /// </summary>
        public ISystemComponentTypeMge SystemComponentTypeMge => _componentTypeMge;

        /// <summary>
        /// 系统构件节点管理
        /// </summary>
        public ISystemComponentNodeMge SystemComponentNodeMge => _componentNodeMge;

        /// <summary>
        /// 系统坐席类型管理
        /// </summary>
        public ISystemPositionTypeMge SystemPositionTypeMge => _positionTypeMge;

        /// <summary>
        /// 系统坐席节点管理
        /// </summary>
        public ISystemPositionNodeMge SystemPositionNodeMge => _positionNodeMge;

        /// <summary>
        /// 系统坐席存储管理
        /// </summary>
        public ISystemPositionStoreMge SystemPositionStoreMge => _positionStoreMge;

        #endregion
    }
}
