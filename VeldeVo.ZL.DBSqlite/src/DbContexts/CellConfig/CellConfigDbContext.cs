/*
 * Opens an Entity Framework context over the given SQLite database file and exposes four
 * configuration tables. Each table is available both as a DbSet and as an operation object that
 * wraps that set. The constructor builds each operation object from its set and this context, so
 * all four share one context and its change tracking. Table mapping and creation reach the base
 * class through the overridden Mappers and Initialize members.
 */
using System.Collections.Generic;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 单元格程序配置数据库访问
    /// </summary>
    public class CellConfigDbContext : SqliteContextBase, ICellConfigMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbFile">数据库文件</param>
        public CellConfigDbContext(string dbFile) : base(dbFile)
        {
            // Relies on the DbSet properties already being filled once the base constructor
            // returns, since Entity Framework sets them while the context is constructed.
            // Otherwise each operation object would wrap null.
            this.AssConfigMge = new AssConfigMge(this.AssConfigs, this);
            this.ItemConfigMge = new ItemConfigMge(this.ItemConfigs, this);
            this.PreConfigMge = new PreConfigMge(this.PreConfigs, this);
            this.VarConfigMge = new VarConfigMge(this.VarConfigs, this);
            // Kept so callers can see which file this context was opened on; it is set only here.
            this.DbFile = dbFile;
        }

        /// <summary>
        /// 获取映射器列表
        /// </summary>
        /// <returns></returns>
        private IEntityMapper[] GetMappers()
        {
            // A new list of four mappers, one per table, is built on every read of Mappers.
            var items = new List<IEntityMapper>()
            {   new DBSqlite.Mappers.CellConfig.AssConfigMapper()
                ,new DBSqlite.Mappers.CellConfig.ItemConfigMapper()
                ,new DBSqlite.Mappers.CellConfig.PreConfigMapper()
                ,new DBSqlite.Mappers.CellConfig.VarConfigMapper()
            };
            return items.ToArray();
        }

        /// <summary>
        /// 获取映射器
        /// </summary>
        protected override IEntityMapper[] Mappers => this.GetMappers();

        /// <summary>
        /// 创建数据表
        /// </summary>
        /// <param name="modelBuilder">模型实体创建对象</param>
        protected override void Initialize(DbModelBuilder modelBuilder)
        {
            // The initializer is registered for the context type rather than this instance, so it
            // applies to every instance of this context. The model builder is passed on to it.
            Database.SetInitializer(new DBSqlite.Initializers.CellConfigDbInitializer(modelBuilder));
        }

        /// <summary>
        /// 辅助判断配置表
        /// </summary>
        public DbSet<DbAssConfig> AssConfigs { get; set; }

        /// <summary>
        /// 程序配置表
        /// </summary>
        public DbSet<DbItemConfig> ItemConfigs { get; set; }

        /// <summary>
        /// 程序顺序配置表
        /// </summary>
        public DbSet<DbPreConfig> PreConfigs { get; set; }

        /// <summary>
        /// 变量配置表
        /// </summary>
        public DbSet<DbVarConfig> VarConfigs { get; set; }

        /// <summary>
        /// 辅助判断配置表
        /// </summary>
        public IAssConfigMge AssConfigMge { get; }

        /// <summary>
        /// 程序配置表
        /// </summary>
        public IItemConfigMge ItemConfigMge { get; }

        /// <summary>
        /// 程序顺序配置表
        /// </summary>
        public IPreConfigMge PreConfigMge { get; }

        /// <summary>
        /// 变量配置表
        /// </summary>
        public IVarConfigMge VarConfigMge { get; }

        /// <summary>
        /// 数据库文件
        /// </summary>
        public string DbFile { get; private set; }
    }
}
