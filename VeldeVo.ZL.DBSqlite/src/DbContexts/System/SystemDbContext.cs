/*
 * Opens a SQLite-backed Entity Framework context for the system subsystem, with one DbSet per
 * table and one manager object per set. The constructor wraps each set in its manager and passes
 * the context itself, so every manager queries and saves through this same context instance.
 * Mapper instances reach the base class through the overridden Mappers property, and Initialize
 * registers SystemDbInitializer with the model builder it is given.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.Initializers;
using VeldeVo.ZL.DBSqlite.Mappers.System;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.System
{
	/// <summary>
	/// 基础管理系统子系统数据库上下文
	/// </summary>
	public class SystemDbContext : SqliteContextBase
	{
		/// <summary>
		/// Each manager field is assigned once in the constructor and afterwards only read through
		/// its matching property, so callers get the same manager instance for the life of the
		/// context.
		/// </summary>
		private readonly ISystemInfoStoreMge _InfoStoreMge;
		private readonly ISystemProjectTypeMge _ProjectTypeMge;
		private readonly ISystemStructTypeMge _StructTypeMge;
		private readonly ISystemAreaMge _AreaMge;
		private readonly ISystemSpecMge _SpecMge;
		private readonly ISystemCompanyItemMge _CompanyItemMge;
		private readonly ISystemNodeTypeMge _NodeTypeMge;
		private readonly ISystemOriginalOption _OriginalOptionMge;
		private readonly ISystemSoftInfoMge _SystemSoftInfoMge;
		private readonly ISystemConfigMge _SystemConfigMge;
		private readonly ISystemAerationTypeMge _AerationTypeMge;

		/// <summary>
		/// 初始化一个<see cref="SystemDbContext"/>类型的实例
		/// </summary>
		/// <param name="dbFile">数据库所在目录</param>
		public SystemDbContext(string dbFile) : base(dbFile)
		{
			// These lines run after base(dbFile), so each manager receives whatever value its
			// DbSet property holds at that point; passing this rather than a new context keeps a
			// manager's queries and saves in the same unit of work.
			_InfoStoreMge = new SystemInfoStoreMge(InfoStores, this);
			_ProjectTypeMge = new SystemProjectTypeMge(ProjectTypes, this);
			_StructTypeMge = new SystemStructTypeMge(StructTypes, this);
			_AreaMge = new SystemAreaMge(Areas, this);
			_SpecMge = new SystemSpecMge(Specs, this);
			_CompanyItemMge = new SystemCompanyItemMge(CompanyItems, this);
			// Unlike the other managers, the node-type manager is built from
			// SystemNodeTypeCacheMge, yet callers still see it only through ISystemNodeTypeMge.
			_NodeTypeMge = new SystemNodeTypeCacheMge(NodeTypes, this);
			_OriginalOptionMge = new SystemOriginalOptionMge(OriginalOption, this);
			_SystemSoftInfoMge = new SystemSoftInfoMge(SystemSoftInfos, this);
			_SystemConfigMge = new SystemConfigMge(SystemConfigs, this);
			_AerationTypeMge = new SystemAerationTypeMge(DBSystemAerationTypes, this);
		}

		/// <summary>
		/// 获取映射信息
		/// </summary>
		/// <returns>映射信息</returns>
		private IEntityMapper[] GetMappers()
		{
			// Nine mappers are listed; OriginalOption and SystemConfigs have sets and managers but
			// no mapper here, so whatever table configuration those two entities get does not come
			// from this list.
			var mappers = new global::System.Collections.Generic.List<IEntityMapper>
			{
				new SystemInfoStoreMapper(),
				new SystemProjectTypeMapper(),
				new SystemStructTypeMapper(),
				new SystemAreaMapper(), 
				new SystemSpecMapper(),
				new SystemCompanyItemMapper(),
				new SystemNodeTypeMapper(),
				new SystemSoftInfoMapper(),
				new SystemAerationTypeMapper()
			};

			return mappers.ToArray();
		}

		/// <summary>
		/// 获取该基础管理系统子系统的映射信息
		/// </summary>
		protected override IEntityMapper[] Mappers
		{
			// Each read calls GetMappers and builds a fresh list and array, so the base class
			// receives new mapper instances every time it asks.
			get
			{
				return GetMappers();
			}
		}

		/// <summary>
		/// 初始化方法
		/// </summary>
		/// <param name="modelBuilder">数据模型建造器</param>
		protected override void Initialize(DbModelBuilder modelBuilder)
		{
			// Database.SetInitializer is static and keyed by context type, so this registration
			// applies to every SystemDbContext, and a later call replaces the earlier initializer;
			// the model builder is handed over for the initializer to use.
			Database.SetInitializer(new SystemDbInitializer(modelBuilder));
		}

		/// <summary>
		/// 基础管理系统子系统数据库名称信息
		/// </summary>
		public DbSet<DbSystemInfoStore> InfoStores { get; set; }

		/// <summary>
		/// 工程结构类型数据库名称信息
		/// </summary>
		public DbSet<DbSystemStructType> StructTypes { get; set; }

		/// <summary>
		/// 项目类别数据库名称信息
		/// </summary>
		public DbSet<DbSystemProjectType> ProjectTypes { get; set; }

		/// <summary>
		/// 系统统一规格型号数据库名称信息
		/// </summary>
		public DbSet<DbSystemSpec> Specs { get; set; }

		/// <summary>
		/// 系统统一网点数据库名称信息
		/// </summary>
		public DbSet<DbSystemArea> Areas { get; set; }

		/// <summary>
		/// 系统规方名称数据库名称信息
		/// </summary>
		public DbSet<DbSystemCompanyItem> CompanyItems { get; set; }

		/// <summary>
		/// 系统统一标识码类型集合
		/// </summary>
		public DbSet<DbSystemNodeType> NodeTypes { get; set; }

		/// <summary>
		/// 系统原方选项集合
		/// </summary>
		public DbSet<DbSystemOriginalOption> OriginalOption { get; set; }

		/// <summary>
		/// 系统软件信息集合
		/// </summary>
		public DbSet<DbSystemSoftInfo> SystemSoftInfos { get; set; }

		/// <summary>
		/// 系统配置
		/// </summary>
		public DbSet<DbSystemConfig> SystemConfigs { get; set; }

		/// <summary>
		/// 通风系统类型数据库名称信息
		/// </summary>
		public DbSet<DBSystemAerationType> DBSystemAerationTypes { get; set; }

		/// <summary>
		/// 系统高程信息数据库名称信息
		/// </summary>
		public ISystemInfoStoreMge InfoStoreMge { get { return _InfoStoreMge; } }

		/// <summary>
		/// 项目类别数据库名称信息
		/// </summary>
		public ISystemProjectTypeMge ProjectTypeMge { get { return _ProjectTypeMge; } }

		/// <summary>
		/// 工程结构类型数据库名称信息
		/// </summary>
		public ISystemStructTypeMge StructTypeMge { get { return _StructTypeMge; } }

		/// <summary>
		/// 系统区域信息数据库名称信息
		/// </summary>
		public ISystemAreaMge AreaMge { get { return _AreaMge; } }

		/// <summary>
		/// 系统统一规格型号数据库名称信息
		/// </summary>
		public ISystemSpecMge SpecMge { get { return _SpecMge; } }

		/// <summary>
		/// 系统规方名称数据库访问对象
		/// </summary>
		public ISystemCompanyItemMge CompanyItemMge { get { return _CompanyItemMge; } }

		/// <summary>
		/// 系统统一标识码类型数据库访问对象
		/// </summary>
		public ISystemNodeTypeMge NodeTypeMge { get { return _NodeTypeMge; } }

		/// <summary>
		/// 系统原方选项数据库访问对象
		/// </summary>
		public ISystemOriginalOption OriginalOptionMge { get { return _OriginalOptionMge; } }

		/// <summary>
		/// 系统软件信息数据库访问对象
		/// </summary>
		public ISystemSoftInfoMge SystemSoftInfoMge { get { return _SystemSoftInfoMge; } }

		/// <summary>
		/// 系统配置
		/// </summary>
		public ISystemConfigMge SystemConfigMge { get { return _SystemConfigMge; } }

		/// <summary>
		/// 通风系统类型数据库名称信息
		/// </summary>
		public ISystemAerationTypeMge AerationTypeMge { get { return _AerationTypeMge; } }
	}
}
