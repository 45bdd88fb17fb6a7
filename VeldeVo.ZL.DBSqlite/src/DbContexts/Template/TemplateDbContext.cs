/*
 * Serves an Entity Framework context over a SQLite database file for template data: nodes,
 * bindings, examples, info stores, pack info, formulas and report settings. The constructor wraps
 * each entity set in a manager object that receives both the set and this context, so managers and
 * the custom queries below share one connection and change tracker. The base class gets its
 * entity-to-table mappings from the Mappers property and its database initializer through
 * Initialize. Tree, pack and example lookups use raw SQL or LINQ and wait synchronously on
 * asynchronous list calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.Mappers.Template;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 模板操作上下文
    /// </summary>
    public partial class TemplateDbContext : SqliteContextBase, ITemplateMge
    {
        #region 重写方法区

        /// <summary>
        /// 获取实体类与数据集映射关系
        /// </summary>
        protected override IEntityMapper[] Mappers
        {
            get
            {
                // Delegates to GetMappers, so every read of this property builds and returns a new
                // array of mapper instances.
                return GetMappers();

            }
        }

        #endregion

        #region 成员区

        #region 实体Set区

        /// <summary>
        /// 模板配置节点集
        /// </summary>
        public DbSet<DbTemplateNodes> Nodes { get; set; }

        /// <summary>
        /// 模板分栏项集
        /// </summary>
        public DbSet<DbTemplateBuildingStruct> BuildingStruct { get; set; }

        /// <summary>
        /// 模板绑定表(将单元格与数据值、公式值对应起来)
        /// </summary>
        public DbSet<DbTemplateDatas> Datas { get; set; }

        /// <summary>
        /// 样例集
        /// </summary>
        public DbSet<DbTemplateExample> Example { get; set; }

        /// <summary>
        /// 样本集
        /// </summary>
        public DbSet<DbTemplateExampleMappe> ExampleMappe { get; set; }

        /// <summary>
        /// 信息库
        /// </summary>
        public DbSet<DbTemplateInfoStore> InfoStore { get; set; }

        /// <summary>
        /// 节点属性映射
        /// </summary>
        public DbSet<DbTemplateNodeMappe> NodeMappe { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        public DbSet<DbTemplateNodeType> NodeType { get; set; }

        /// <summary>
        /// 模板包信息
        /// </summary>
        public DbSet<DbTemplatePackInfo> PackInfo { get; set; }

        /// <summary>
        /// 前置信息库
        /// </summary>
        public DbSet<DbTemplatePreInfoStore> PreInfoStores { get; set; }

        /// <summary>
        ///架构目录
        /// </summary>
        public DbSet<DbTemplateArchitectureCatalog> ArchitectureCatalogs { get; set; }
        /// <summary>
        ///架构明细
        /// </summary>
        public DbSet<DbTemplateArchitectureParts> ArchitectureParts { get; set; }
        /// <summary>
        /// 模板计算公式
        /// </summary>
        public DbSet<DbTemplateFormula> Formulas { get; set; }

        /// <summary>
        /// 报表配置管理
        /// </summary>
        public DbSet<DbTemplateReportManageMapper> ReportManageMappers { get; set; }

        /// <summary>
        /// 报表配置明细
        /// </summary>
        public DbSet<DbTemplateReportManagement> ReportManagements { get; set; }

        #endregion

        #region 实体数据接口

        /// <summary>
        /// The manager properties are get-only and are assigned exactly once, in the constructor.
        /// </summary>
        public INode NodeMge { get; }

        public IData DataMge { get; }

        public IFormula FormulaMge { get; }

        public IBuildingStruct BuildingStructMge { get; }

        public IExample ExampleMge { get; }

        public IExampleMappe ExampleMappeMge { get; }

        public IInfoStore InfoStoreMge { get; }

        public INodeMappe NodeMappeMge { get; }

        public INodeType NodeTypeMge { get; }

        public IPackInfo PackInfoMge { get; }

        public IPreInfoStore PreInfoStoreMge { get; }
        public ITemplateArchitectureCatalogMge ArchitectureCatalogMge { get; }
        public ITemplateArchitecturePartsMge ArchitecturePartsMge { get; }

        /// <summary>
        /// 报表配置管理
        /// </summary>
        public IReportManageMapperMge ReportManageMapperMge { get; }

        /// <summary>
        /// 报表配置明细
        /// </summary>
        public IReportManagementMge ReportManagementMge { get; }

        #endregion

        /// <summary>
        /// 数据库文件
        /// </summary>
        public string DbFile { get; private set; }

        #endregion

        #region 构造函数区

        /// <summary>
        /// 模板上下文构造函数
        /// </summary>
        public TemplateDbContext(string dbFile) : base(dbFile)
        {
            // Runs after base(dbFile), and each manager is handed the set property as it stands at
            // that point together with this context.
            NodeMge = new NodeMge(Nodes, this);
            DataMge = new DataMge(Datas, this);
            BuildingStructMge = new BuildingStructMge(BuildingStruct, this);
            ExampleMge = new ExampleMge(Example, this);
            ExampleMappeMge = new ExampleMappeMge(ExampleMappe, this);
            InfoStoreMge = new InfoStoreMge(InfoStore, this);
            NodeMappeMge = new NodeMappeMge(NodeMappe, this);
            NodeTypeMge = new NodeTypeMge(NodeType, this);
            PackInfoMge = new PackInfoMge(PackInfo, this);
            PreInfoStoreMge = new PreInfoStoreMge(PreInfoStores, this);
            ArchitectureCatalogMge = new TemplateArchitectureCatalogMge(ArchitectureCatalogs, this);
            ArchitecturePartsMge = new TemplateArchitecturePartsMge(ArchitectureParts, this);
            FormulaMge = new FormulaMge(Formulas, this);
            ReportManageMapperMge = new ReportManageMapperMge(ReportManageMappers, this);
            ReportManagementMge = new ReportManagementMge(ReportManagements, this);
            // The same path given to the base constructor is kept here for callers.
            this.DbFile = dbFile;
        }
        #endregion

        #region 方法区

        #region 数据库初始化相关

        /// <summary>
        /// Collects thirteen mapper instances in a list and converts it to an array for the base
        /// class.
        /// </summary>
        private IEntityMapper[] GetMappers()
        {
            List<IEntityMapper> maps = new List<IEntityMapper>()
            {
                new TemplateBuildingStructMapper(),
                new TemplateDatasMapper(),
                new TemplateExampleMappeMapper(),
                new TemplateExampleMapper(),
                new TemplateInfoStoreMapper(),
                new TemplateNodeMappeMapper(),
                new TemplateNodeTypeMapper(),
                new TemplateNodesMapper(),
                new TemplatePackInfoMapper(),
                new TemplatePreInfoStoreMapper(),
                new TemplateFormulaMapper(),
                new TemplateReportManageMapperMapper(),
                new TemplateReportManagementMapper()
            };
            return maps.ToArray();
        }

        #endregion

        #region 自定义查询方法

        /// <summary>
        /// 根据节点ID获取其父节点信息
        /// </summary>
        public DbTemplateTreeNode[] GetParentNodes(int nodeId)
        {
            // A zero or negative id yields null rather than an empty array, so callers must check
            // for null.
            if (nodeId <= 0)
            {
                return null;
            }
            // The common table expression unions four sources: INFO_ElemInfoStore rows whose
            // DataNodeId text equals nodeId, timed by HIS_ElemInfoStore; node-mapper rows for
            // nodeId paired with the 'Node' type row; archived HIS_TemplateNodeMapper rows for
            // nodeId; and PREF_ElemInfoStore rows whose DataNodeId is the empty-Guid text, which
            // are included whatever nodeId is. Rows keyed 'Value' are then dropped and the rest
            // sorted by ModTime. nodeId is an int, so only digits are interpolated.
            string sql =
                "with t as (\r\n  select b.[CreatedTime] ModTime,\r\n  a.[ID] NodeId ,a.[Name] as \"Key\" ,a.[Value] as \"Value\" ,a.[DataNodeId] as \"TemplateId\" , a.[TypeId] as \"TypeId\"\r\n   from  [INFO_ElemInfoStore]  as a left outer join [HIS_ElemInfoStore] as b on a.ID=b.ID " +
                $"where a.[DataNodeId]='{nodeId}'\r\n union all \r\n select b.[ModifiedTime] ModTime,\r\n  a.[NodeId] NodeId ,a.[PropertyKey] as \"Key\" ,a.[KeyValue] as \"Value\" ,a.[TemplateId] as \"TemplateId\" , c.[ID] as \"TypeId\" \r\n from  [TZI_TemplateNodeMapper] as a , [PREF_TemplateNode] as b ,[TZI_TemplateNodeType] c where NodeId={nodeId} and c.[TypeKey]='Node' \r\n union all \r\n select ArchiveTime as ModTime,[NodeId] NodeId ,[Key] as \"Key\" , [Value] as \"Value\" ,[TemplateId] as \"TemplateId,\" ,[TypeId] as \"TypeId\" from  [HIS_TemplateNodeMapper] where NodeId={nodeId}" +
                "\r\n union all \r\n select b.[CreatedTime] ModTime,\r\n  a.[ID] NodeId ,a.[Name] as \"Key\" ,a.[Value] as \"Value\" ,a.[DataNodeId] as \"TemplateId\"  , a.[TypeId] as \"TypeId\"\r\n   from [PREF_ElemInfoStore]  as a left outer join [PREF_ElemHisStore] as b on a.ID=b.ID where a.[DataNodeId]=" +
                $"'{Guid.Empty.ToString()}'" +
                "\r\n )\r\n select [NodeId] ,[Key] ,[Value] ,[TemplateId] ,[TypeId] from t where  Key<>'Value' order by ModTime ";
            // Rows are materialised by matching the selected column names to DbTemplateTreeNode
            // properties.
            var query = Database.SqlQuery<DbTemplateTreeNode>(sql);
            var listTask = query.ToListAsync();
            // Reading Result blocks the calling thread until the query finishes.
            List<DbTemplateTreeNode> nodes = listTask.Result;
            // Drops every row that belongs to the requested node itself; for nodeId 7, an element
            // row with ID 12 and DataNodeId '7' is kept, while any row whose NodeId is 7 is
            // removed.
            nodes.RemoveAll((x) => x.NodeId == nodeId);
            return nodes.ToArray();
        }

        public List<DbTemplatePackInfo> GetAllPackInfo()
        {
            // The always-true predicate makes the manager return every pack info row.
            return PackInfoMge.Get(p => true).ToList();
        }

        /// <summary>
        /// 获取第一个包的信息
        /// </summary>
        public DbTemplatePackInfo GetFirstPackInfo()
        {
            // With no pack info row the method returns null.
            string sql = "select * from [PackBaseInfo]";
            // The raw query reads PackBaseInfo directly; it has no ORDER BY, so which row counts
            // as first depends on the order SQLite returns.
            var query = Database.SqlQuery<DbTemplatePackInfo>(sql);
            // All rows are loaded before the first one is taken.
            var x = query.ToListAsync().Result;
            DbTemplatePackInfo rm= x.FirstOrDefault();
            return rm;
        }

        /// <summary>
        /// 当前数据库模型和实体模型发送更改后
        /// </summary>
        protected override void Initialize(DbModelBuilder modelBuilder)
        {
            // Entity Framework keeps one initializer per context type, so each call replaces the
            // initializer registered for TemplateDbContext with a new one built from this model
            // builder.
            Database.SetInitializer(new DBSqlite.Initializers.TemplateDbInitializer(modelBuilder));
        }

        public List<DbTemplateExample> GetExamplePath(string nodeId)
        {
            // Left outer join of the node's example mappings to examples on ExampleId equals Id.
            // The projection is anonymous because LINQ to Entities cannot construct a mapped
            // entity type inside a query.
            var query = ExampleMappe.Where(x => x.NodeId == nodeId)
                .GroupJoin(Example, x => x.ExampleId, x => x.Id, (a, b) => new { e = a, fistJoin = b })
                .SelectMany(a => a.fistJoin.DefaultIfEmpty(), (a, x) =>
                 new
                {
                    ExamplePath = x.ExamplePath,
                    ExampleName = x.ExampleName,
                    Id = x.Id,
                    TypeId = x.TypeId,
                    OrderId = x.OrderId
                });
            // ToList runs the SQL, and only then are DbTemplateExample objects built in memory
            // from the projected values.
            var lst = query.ToList().Select(x => new DbTemplateExample()
            {
                ExamplePath = x.ExamplePath,
                ExampleName = x.ExampleName,
                Id = x.Id,
                TypeId = x.TypeId,
                OrderId = x.OrderId
            });

            // Sorting by OrderId happens in memory after the query has run.
            return lst.OrderBy(x => x.OrderId).ToList();
        }

        public DbTemplateTreeNode GetFirstTreeNodeByTypeAndParentId(int parentId, int typeId)
        {
            var lst = GetCldTreeNodes(parentId);
            // Tolerates a null child list; returns the first child whose TypeId matches, or null
            // when none does.
            var t= lst?.FirstOrDefault(m => m.TypeId == typeId);
            return t;
        }

        public List<DbTemplateTreeNodeInfor> GetAllChildren(string templateId)
        {

            // Recursive query: the anchor takes every INFO_ElemInfoStore row (3=3 is always true),
            // with Name as Id, Model as ParentId and Num 0. Each recursive step adds rows whose ID
            // equals the DataNodeId of a row already found and raises Num by one. Only rows whose
            // Id or ParentId equals templateId are returned.
            string sql =
                "WITH  N(ID, Id ,ParentId,[Name],Key ,[Value],[DataNodeId],[TypeId],Num) AS (select ID, [Name] Id ,[Model] ParentId ,[Name],null Key ,null [Value],null [DataNodeId],[TypeId], 0 from [INFO_ElemInfoStore] where 3=3 union all SELECT a.ID, a.[ID] Id ,a.[ID] ParentId ,a.[Name],a.Name Key ,a.Value [Value],a.[DataNodeId],a.[TypeId],Num+1 from [INFO_ElemInfoStore] a,[N] as c where a.[ID]=c.DataNodeId )SELECT ID,[Id],ParentId,[Name],Key ,[Value],[DataNodeId],[TypeId],[Num] FROM N where Id=@templateId or ParentId= @templateId";
            // A null templateId is sent as DBNull; comparing with NULL is never true in SQL, so
            // the result is then an empty list.
            var query = Database.SqlQuery<DbTemplateTreeNodeInfor>(sql, new SQLiteParameter("@templateId", (object)templateId ?? DBNull.Value));
            // Blocks until all rows are read, as in the other raw queries.
            return query.ToListAsync().Result;
        }
        #endregion
        #endregion
    }
}
