/*
 * Sets up the project SQLite database: the base context is opened on the given file, one Entity
 * Framework DbSet is exposed per project table, and each set is wrapped in a manager object that
 * receives both the set and this context. The constructor first lets the base constructor run with
 * the file path, then builds every manager from the value each DbSet property holds at that
 * moment, and records the path last. The managers keep those references for the context's
 * lifetime, and because all of them are given this same instance, they share one context. Table
 * mappings reach the base through the Mappers override, which builds a fresh array on every read.
 * Database creation is handed to ProjectDbInitializer through Initialize.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.Initializers;
using VeldeVo.ZL.DBSqlite.Mappers.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程数据库上下文类
    /// </summary>
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        /// <summary>
        /// 同步标志数据表名称
        /// </summary>
        public readonly string SyncDataTableName;
        #region Params  (BWM:全局变量)

        /// <summary>
        /// 建筑结构部分目录数据存储类  
        /// </summary>  
        private DbSet<DbProjectBuildingStruct> _buildingStruct;
        /// <summary>
        /// 项目基本信息数据存储类  
        /// </summary>  
        private DbSet<DbProjectInfoStore> _infoStore;
        /// <summary>
        /// 工程目录节点类型，共通模块存储  
        /// </summary>  
        private DbSet<DbProjectNodeType> _nodeType;
        /// <summary>
        /// 数据包文件导入信息  
        /// </summary>  
        private DbSet<DbProjectPackInfo> _packInfo;
        /// <summary>
        /// 模板包文件导入信息  
        /// </summary>  
        private DbSet<DbProjectTemplatePacks> _templatePacks; 
        /// <summary>
        /// 企业信息  
        /// </summary>  
        private DbSet<DbProjectCompanies> _companies;
        /// <summary>
        /// 估价资料  
        /// </summary>  
        private DbSet<DbProjectDatas> _datas;
        /// <summary>
        /// 案例数据  
        /// </summary>  
        private DbSet<DbProjectExample> _example;
        /// <summary>
        /// 案例数据详细  
        /// </summary>  
        private DbSet<DbProjectExampleMappe> _exampleMappe;
        /// <summary>
        /// 工程目录节点存储  
        /// </summary>  
        private DbSet<DbProjectNodes> _nodes;
        /// <summary>
        /// 企业详细信息  
        /// </summary>  
        private DbSet<DbProjectComanyItem> _companyItems;
        /// <summary>
        /// 工程目录节点  
        /// </summary>  
        private DbSet<DbProjectProjectTree> _projectTrees;
        /// <summary>
        /// 工程目录信息存储  
        /// </summary>  
        private DbSet<DbProjectPreInfoStore> _preInfoStores;
        /// <summary>
        /// 调查实例类型  
        /// </summary>  
        private DbSet<DbProjectDataSampType> _dataSampTypes;
        /// <summary>
        /// 模型目录数据库表  
        /// </summary>  
        private DbSet<DbProjectArchitectureCatalog> _architectureCatalogs;
        /// <summary>
        /// 模型呢构件数据数据库表  
        /// </summary>  
        private DbSet<DbProjectArchitectureParts> _architectureParts;
        /// <summary>
        /// 工程包数据同步标志列表  
        /// </summary>  
        private DbSet<DbProjectSyncData> _syncData;
        /// <summary>
        /// 数据附件数据库类  
        /// </summary>  
        private DbSet<DbProjectDataAttach> _dataAttaches;
        /// <summary>
        /// 建筑结构构件目录  
        /// </summary>  
        private readonly IProjectBuildingStructMge _buildingStructMge;
        /// <summary>
        /// 企业信息  
        /// </summary>  
        private readonly IProjectCompaniesMge _companiesMge;
        /// <summary>
        /// 估价资料  
        /// </summary>  
        private readonly IProjectDatasMge _datasMge;
        /// <summary>
        /// 案例数据附件  
        /// </summary>  
        private readonly IProjectExampleMappeMge _exampleMappeMge;
        /// <summary>
        /// 案例数据  
        /// </summary>  
        private readonly IProjectExampleMge _exampleMge;
        /// <summary>
        /// 工程项目信息  
        /// </summary>  
        private readonly IProjectInfoStoreMge _infoStoreMge;
        /// <summary>
        /// 工程目录节点类型  
        /// </summary>  
        private readonly IProjectNodeTypeMge _nodeTypeMge;
        /// <summary>
        /// 工程目录节点  
        /// </summary>  
        private readonly IProjectNodesMge _nodesMge;
        /// <summary>
        /// 工程数据包导入信息  
        /// </summary>  
        private readonly IProjectPackInfoMge _packInfoMge;
        /// <summary>
        /// 模型数据导入信息  
        /// </summary>  
        private readonly IProjectTemplatePacksMge _templatePacksMge;
        /// <summary>
        /// 企业子项信息  
        /// </summary>  
        private readonly IProjectCompanyItemMge _companyItemMge;
        /// <summary>
        /// 工程目录树  
        /// </summary>  
        private readonly IProjectTreeMge _projectTreeMge;
        /// <summary>
        /// 工程预估详细信息  
        /// </summary>  
        private readonly IProjectPreInfoStoreMge _preInfoStoreMge;
        /// <summary>
        /// 工程调查实例类别  
        /// </summary>  
        private readonly IProjectDataSampTypeMge _projectDataSampTypeMge;
        /// <summary>
        /// 模型目录  
        /// </summary>  
        private readonly IProjectArchitectureCatalogMge _architectureCatalogMge;
        /// <summary>
        /// 模型构件数据  
        /// </summary>  
        private readonly IProjectArchitecturePartsMge _architecturePartsMge;
        /// <summary>
        /// 工程简易包目录  
        /// </summary>  
        private string _projPackPath;
        #endregion

        #region Construction  (BWM:构造函数)

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbFile">数据库文件位置</param>
        public ProjectDbContext(string dbFile):base(dbFile)
        {
            // The table name is read from the assembly's resources once; the field is readonly, so
            // it cannot change after construction and does not depend on the SyncData set.
            SyncDataTableName =Properties.Resources.ProjectDbContext_SyncDataTableName;
             // Each manager is handed the value its DbSet property holds right now. Those
             // properties must therefore already be filled when this body runs; Entity Framework's
             // DbContext constructor assigns public DbSet properties that have setters. A set that
             // was still null here would stay null inside its manager, because later assignments
             // to the property never reach it.
             _buildingStructMge=new ProjectBuildingStructMge(BuildingStruct,this);
            _companiesMge=new ProjectCompaniesMge(Companies,this);
            _datasMge=new ProjectDatasMge(Datas,this);
            _exampleMappeMge=new ProjectExampleMappeMge(ExampleMappe,this);
            _exampleMge=new ProjectExampleMge(Example,this);
            _infoStoreMge=new ProjectInfoStoreMge(InfoStore,this);
            _nodeTypeMge=new ProjectNodeTypeMge(NodeType,this);
            _nodesMge=new ProjectNodesMge(Nodes,this);
            _packInfoMge=new ProjectPackInfoMge(PackInfo,this);
            _templatePacksMge=new ProjectTemplatePacksMge(TemplatePacks,this);
            _companyItemMge=new ProjectCompanyItemMge(CompanyItems,this);
            // The tree manager is built from ProjectTrees. The Nodes and NodeType sets get their
            // own managers above, so the directory tree, its nodes and its node types are handled
            // by three separate objects that share this context.
            _projectTreeMge=new ProjectTreeMge(ProjectTrees,this);
            _preInfoStoreMge=new ProjectPreInfoStoreMge(PreInfoStores,this);
            _projectDataSampTypeMge=new ProjectDataSampTypeMge(DataSampTypes,this);
            _architectureCatalogMge=new ProjectArchitectureCatalogMge(ArchitectureCatalogs,this);
            _architecturePartsMge=new ProjectArchitecturePartsMge(ArchitectureParts,this);
            _syncDataMge=new ProjectSyncDataMge(SyncData,this);
            // Every manager in this block, including the sync-flag and attachment managers,
            // receives this same instance. Work done through one manager therefore runs on the
            // same context as work done through any other.
            _dataAttachMge=new ProjectDataAttachMge(DataAttaches,this);
            // The path is stored only after all managers exist; the base constructor already
            // received it through base(dbFile), so the connection does not depend on this
            // assignment.
            DbFile = dbFile;
        }
        /// <summary>
        ///  创建数据库实体映射集合
        /// </summary>
        /// <returns>映射对象</returns>
        private IEntityMapper[] GetMappers()
        {
            // Each call creates a new list and new mapper objects, 15 in all, one per entity type
            // named here; the array comes back in this order.
            var mapper = new List<IEntityMapper>
            {
                new ProjectCompaniesMapper(),new ProjectDatasMapper(),new ProjectExampleMappeMapper(),new ProjectExampleMapper(),new ProjectInfoStoreMapper(),new ProjectNodeTypeMapper(),new ProjectNodesMapper(),new ProjectPackInfoMapper(),new ProjectTemplatePacksMapper(),new ProjectCompanyItemMapper(),new ProjectTreeMapper(),new ProjectPreInfoStoreMapper(),new ProjectDataSampTypeMapper(),new ProjectArchitectureCatalogMapper(),new ProjectArchitecturePartsMapper()
            };
            // ToArray returns a fixed-length array, and this method keeps no reference to it, so a
            // caller that changes the array does not affect later calls.
            return mapper.ToArray();
        }

       /// <summary>
       /// 数据库表和实体的映射设置
       /// </summary>
        protected override IEntityMapper[] Mappers
        {
            // Every read calls GetMappers, so two reads return different arrays holding different
            // mapper instances rather than a cached set.
            get { return GetMappers(); }
        }
        #endregion

        #region Methods  (BWM:行为(功能/方法))

        /// <summary>
       /// 初始化数据库
       /// </summary>
        protected override void Initialize(DbModelBuilder modelBuilder)
        {
            // Database.SetInitializer is static in Entity Framework. The registration applies to
            // the context type that the initializer targets, not to this one instance, and a later
            // call replaces it for every context of that type. The model builder of the current
            // pass goes to the initializer's constructor.
            Database.SetInitializer(new ProjectDbInitializer(modelBuilder));
        }
        #endregion

        #region Properties  (BWM:属性声明)
        /// <summary>
        /// 建筑结构构件目录  
        /// </summary>
        public DbSet<DbProjectBuildingStruct> BuildingStruct
        {
            // A later assignment through this setter changes what the property returns, but
            // BuildingStructMge keeps the set it was given in the constructor. The same holds for
            // every DbSet property below and its manager.
            get { return _buildingStruct; }
            set { _buildingStruct = value; }
        }
        /// <summary>
        /// 项目基本信息数据存储类  
        /// </summary>
        public DbSet<DbProjectInfoStore> InfoStore
        {
            get { return _infoStore; }
            set { _infoStore = value; }
        }
        /// <summary>
        /// 工程目录节点类型，共通模块存储  
        /// </summary>
        public DbSet<DbProjectNodeType> NodeType
        {
            get { return _nodeType; }
            set { _nodeType = value; }
        }
        /// <summary>
        /// 数据包文件导入信息  
        /// </summary>
        public DbSet<DbProjectPackInfo> PackInfo
        {
            // Data-pack import records; PackInfoMge and TemplatePackInfoMge both work on this set.
            get { return _packInfo; }
            set { _packInfo = value; }
        }
        /// <summary>
        /// 模型包文件导入信息  
        /// </summary>
        public DbSet<DbProjectTemplatePacks> TemplatePacks
        {
            // Template-pack import records, wrapped by TemplatePacksMge and, through it, by every
            // TemplateMgeFactory.
            get { return _templatePacks; }
            set { _templatePacks = value; }
        }
        /// <summary>
        /// 企业信息  
        /// </summary>
        public DbSet<DbProjectCompanies> Companies
        {
            get { return _companies; }
            set { _companies = value; }
        }
        /// <summary>
        /// 估价资料  
        /// </summary>
        public DbSet<DbProjectDatas> Datas
        {
            // Estimation data; both DatasMge and FilesMge wrap this one set.
            get { return _datas; }
            set { _datas = value; }
        }
        /// <summary>
        /// 案例数据  
        /// </summary>
        public DbSet<DbProjectExample> Example
        {
            get { return _example; }
            set { _example = value; }
        }
        /// <summary>
        /// 案例数据详细  
        /// </summary>
        public DbSet<DbProjectExampleMappe> ExampleMappe
        {
            get { return _exampleMappe; }
            set { _exampleMappe = value; }
        }
        /// <summary>
        /// 工程目录节点存储  
        /// </summary>
        public DbSet<DbProjectNodes> Nodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }
        /// <summary>
        /// 企业详细信息  
        /// </summary>
        public DbSet<DbProjectComanyItem> CompanyItems
        {
            get { return _companyItems; }
            set { _companyItems = value; }
        }
        /// <summary>
        /// 工程目录节点  
        /// </summary>
        public DbSet<DbProjectProjectTree> ProjectTrees
        {
            get { return _projectTrees; }
            set { _projectTrees = value; }
        }
        /// <summary>
        /// 工程目录信息存储  
        /// </summary>
        public DbSet<DbProjectPreInfoStore> PreInfoStores
        {
            get { return _preInfoStores; }
            set { _preInfoStores = value; }
        }
        /// <summary>
        /// 调查实例类型  
        /// </summary>
        public DbSet<DbProjectDataSampType> DataSampTypes
        {
            get { return _dataSampTypes; }
            set { _dataSampTypes = value; }
        }
        /// <summary>
        /// 模型目录数据库表  
        /// </summary>
        public DbSet<DbProjectArchitectureCatalog> ArchitectureCatalogs
        {
            get { return _architectureCatalogs; }
            set { _architectureCatalogs = value; }
        }
        /// <summary>
        /// 模型构件数据数据库表  
        /// </summary>
        public DbSet<DbProjectArchitectureParts> ArchitectureParts
        {
            get { return _architectureParts; }
            set { _architectureParts = value; }
        }
        /// <summary>
        /// 工程包数据同步标志列表  
        /// </summary>
        public DbSet<DbProjectSyncData> SyncData
        {
            // Sync-flag records; the manager built from this set in the constructor is created the
            // same way as the others, and SyncDataTableName is set from resources, not derived
            // from this set.
            get { return _syncData; }
            set { _syncData = value; }
        }
        /// <summary>
        /// 数据附件数据库类  
        /// </summary>
        public DbSet<DbProjectDataAttach> DataAttaches
        {
            // Attachment records; like SyncData, this set gets its manager in the constructor
            // together with the others.
            get { return _dataAttaches; }
            set { _dataAttaches = value; }
        }
        /// <summary>
        /// 建筑结构构件目录  
        /// </summary>
        public IProjectBuildingStructMge BuildingStructMge
        {
            // The manager fields are readonly and set once in the constructor, so this and every
            // accessor below return the same object for the context's whole lifetime.
            get { return _buildingStructMge; }
        }
        /// <summary>
        /// 企业信息  
        /// </summary>
        public IProjectCompaniesMge CompaniesMge
        {
            get { return _companiesMge; }
        }
        /// <summary>
        /// 估价资料  
        /// </summary>
        public IProjectDatasMge DatasMge
        {
            get { return _datasMge; }
        }
        /// <summary>
        /// 案例数据附件  
        /// </summary>
        public IProjectExampleMappeMge ExampleMappeMge
        {
            get { return _exampleMappeMge; }
        }
        /// <summary>
        /// 案例数据  
        /// </summary>
        public IProjectExampleMge ExampleMge
        {
            get { return _exampleMge; }
        }
        /// <summary>
        /// 工程项目信息  
        /// </summary>
        public IProjectInfoStoreMge InfoStoreMge
        {
            get { return _infoStoreMge; }
        }
        /// <summary>
        /// 工程目录节点类型  
        /// </summary>
        public IProjectNodeTypeMge NodeTypeMge
        {
            get { return _nodeTypeMge; }
        }
        /// <summary>
        /// 工程目录节点  
        /// </summary>
        public IProjectNodesMge NodesMge
        {
            get { return _nodesMge; }
        }
        /// <summary>
        /// 工程数据包导入信息  
        /// </summary>
        public IProjectPackInfoMge PackInfoMge
        {
            get { return _packInfoMge; }
        }
        /// <summary>
        /// This second name for the estimation-data manager returns the very instance DatasMge
        /// returns, so both names share one set and one context.
        /// </summary>
        public IProjectDatasMge FilesMge => _datasMge;
        /// <summary>
        /// This returns the data-pack import manager, the same object as PackInfoMge, not the
        /// template-pack manager exposed by TemplatePacksMge.
        /// </summary>
        public IProjectPackInfoMge TemplatePackInfoMge => _packInfoMge;
        /// <summary>
        /// Unlike the other accessors, this builds a new TemplateMgeFactory on every read. Each one
        /// wraps the single template-pack manager created in the constructor, so factories from
        /// separate reads still work on the same set.
        /// </summary>
        public TemplateMgeFactory TemplateMgeFactory => new TemplateMgeFactory(TemplatePacksMge);
        /// <summary>
        /// 模型数据导入信息  
        /// </summary>
        public IProjectTemplatePacksMge TemplatePacksMge
        {
            // This is the instance passed into each TemplateMgeFactory.
            get { return _templatePacksMge; }
        }
        /// <summary>
        /// 企业子项信息  
        /// </summary>
        public IProjectCompanyItemMge CompanyItemMge
        {
            get { return _companyItemMge; }
        }
        /// <summary>
        /// 工程目录树  
        /// </summary>
        public IProjectTreeMge ProjectTreeMge
        {
            // The tree manager returned here was built from ProjectTrees, not from Nodes.
            get { return _projectTreeMge; }
        }
        /// <summary>
        /// 工程预估详细信息  
        /// </summary>
        public IProjectPreInfoStoreMge PreInfoStoreMge
        {
            get { return _preInfoStoreMge; }
        }
        /// <summary>
        /// 工程调查实例类别  
        /// </summary>
        public IProjectDataSampTypeMge ProjectDataSampTypeMge
        {
            get { return _projectDataSampTypeMge; }
        }
        /// <summary>
        /// 模型目录  
        /// </summary>
        public IProjectArchitectureCatalogMge ArchitectureCatalogMge
        {
            get { return _architectureCatalogMge; }
        }
        /// <summary>
        /// 模型构件数据  
        /// </summary>
        public IProjectArchitecturePartsMge ArchitecturePartsMge
        {
            // Like every accessor above, this exposes the object built in the constructor, here
            // from ArchitectureParts, and it shares this context with all the other managers.
            get { return _architecturePartsMge; }
        }
        #endregion
    }
}
