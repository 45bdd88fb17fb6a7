/*
 * Gives a SQLite-backed Entity Framework context over two tables: template examples and the
 * mappings that attach each example to a template node. The constructor wraps both DbSets in
 * manager objects that share this context. So writes made through the managers run on the same
 * connection and transaction. Add creates an example and its mapping together in one transaction.
 * GetExamplePath reads back the examples mapped to a node, ordered by their OrderId.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Data.Entity;
    using global::System.Data.SQLite;
    using global::System.Diagnostics;
    using global::System.Linq;
    using DBSqlite.EntityFrameworkBase.Context;
    using DBSqlite.Initializers;
    using DBSqlite.Mappers.Template;
    using Entity.EntityFrameworkBase.Entity;
    using Entity.Entities.Template;
    using Entity.Enum;


    public class UserTemplateDbContext : SqliteContextBase, IUserTemplateMge
    {
        /// <summary>
        /// Backing fields are hidden from the debugger window, so inspection shows the public
        /// properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DbSet<DbTemplateExample> _example;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DbSet<DbTemplateExampleMappe> _exampleMappe;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IExample _exampleMge;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IExampleMappe _exampleMappeMge;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _dbFile;


        public UserTemplateDbContext(string dbFile)
            : base(dbFile)
        {
            // The managers receive the DbSet properties and this context, so the sets must already
            // be assigned when this runs.
            _exampleMge = new ExampleMge(Example, this);
            _exampleMappeMge = new ExampleMappeMge(ExampleMappe, this);
            DbFile = dbFile;
        }
        /// <summary>
        /// 示例表
        /// </summary>
        public DbSet<DbTemplateExample> Example
        {
            get { return _example; }
            set
            {
                _example = value;
            }
        }

        /// <summary>
        /// 示例节点影射表
        /// </summary>
        public DbSet<DbTemplateExampleMappe> ExampleMappe
        {
            get
            {
                return _exampleMappe;
            }
            set
            {
                _exampleMappe = value;
            }
        }

        /// <summary>
        /// 示例对象
        /// </summary>
        public IExample ExampleMge
        {
            get
            {
                return _exampleMge;
            }
        }

        public IExampleMappe ExampleMappeMge { get { return _exampleMappeMge; } }

        /// <summary>
        /// 数据库文件
        /// </summary>
        public string DbFile
        {
            get => _dbFile;
            private set => _dbFile = value;
        }


        /// <summary>
        /// Each read builds a fresh array holding the two mappers that configure the mapping table
        /// and the example table.
        /// </summary>
        protected override VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.IEntityMapper[] Mappers
        {
            get
            {
                return GetMappers();
            }
        }

        private VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.IEntityMapper[] GetMappers()
        {
            var mappers = new List<VeldeVo.ZL.Entity.EntityFrameworkBase.Entity.IEntityMapper>
            {
                   new TemplateExampleMappeMapper (),
                     new TemplateExampleMapper(),
            };
            return mappers.ToArray();

        }
        /// <summary>
        /// Registers an initializer built from the model builder, instead of configuring the model
        /// directly here.
        /// </summary>
        protected override void Initialize(DbModelBuilder modelBuilder)
        {
            Database.SetInitializer(new UserTemplateDbInitializer(modelBuilder));
        }

        public List<DbTemplateExample> GetExamplePath(string nodeId)
        {
            List<DbTemplateExample> list = null;

            var examples = Example as DbSet<DbTemplateExample>;
            var mappers = ExampleMappe as DbSet<DbTemplateExampleMappe>;

            var mapperStart = mappers
                .Where(mapper => mapper.NodeId == nodeId);
            // Each mapping for the node is group-joined to the examples whose Id equals its
            // ExampleId.
            var groupJoin = mapperStart.GroupJoin(examples,
                mapper => mapper.ExampleId, example => example.Id
                , (mapper, tem) => new
                {
                    e = tem,
                    fistJoin = mapper,
                });
            // Flattening with DefaultIfEmpty makes a left join, so a mapping keeps its row even
            // when no example matches. The anonymous projection is materialized by ToList before
            // DbTemplateExample objects are created, because Entity Framework cannot construct
            // mapped entity types inside a query. Sorting then happens in memory, so examples with
            // OrderId 3 and 1 come back as 1, then 3.
            list = groupJoin.SelectMany(mapper => mapper.e.DefaultIfEmpty()
            , (v1, tem) => new
            {
                ExamplePath = tem.ExamplePath,
                ExampleName = tem.ExampleName,
                Id = tem.Id,
                TypeId = tem.TypeId,
                OrderId = tem.OrderId
            })
              .ToList().Select(
                    mapper => new DbTemplateExample
                    {
                        ExampleName = mapper.ExampleName,
                        ExamplePath = mapper.ExamplePath,
                        Id = mapper.Id,
                        TypeId = mapper.TypeId,
                        OrderId = mapper.OrderId
                    }).OrderBy(mapper => mapper.OrderId).ToList();

            return list;
        }

        /// <summary>
        /// 添加示例以及示例目录关联
        /// </summary>
        /// <param name="nodeId">示例目录</param>
        /// <param name="orderId">顺序号</param>
        /// <param name="examplateName">示例名称</param>
        /// <param name="examplePath">示例路径</param>
        /// <param name="examplateType">类型</param>
        /// <param name="userName">用户名称</param>
        /// <returns>示例Id 成功，可以Empty,失败必须是Empty</returns>
        public string Add(string nodeId, int orderId, string examplateName,
            string examplePath, ExamplateType examplateType, string userName)
        {
            var exampleid = string.Empty;
            try
            {
                // The example insert and the mapping insert share this transaction, so a failure
                // in either undoes both.
                BeginTransation();
                var id = ExampleMge.Add(orderId, examplateName, examplePath, examplateType, userName);
                if (!string.IsNullOrEmpty(id))
                {
                    // A mapping is only written when an example id came back. If the id is empty,
                    // the transaction still commits and the method returns empty.
                    ExampleMappeMge.Add(nodeId, id);
                }
                Commit();
                exampleid = id;
            }
            catch (Exception)
            {
                // Exceptions are swallowed after the rollback. The method therefore returns the
                // initial empty string, and callers must treat empty as failure.
                RollBack();
            }


            return exampleid;


        }

    }


}
