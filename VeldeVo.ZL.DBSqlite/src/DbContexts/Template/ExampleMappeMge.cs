namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System;
    using global::System.Data.Entity;
    using global::System.Linq;
    using EntityFrameworkBase.BulkExtensions;
    using Entity.Entities.Template;

    /// <summary>
    /// 示例节点影射表
    /// </summary>
    public class ExampleMappeMge : DbOperationBase<int, DbTemplateExampleMappe>, IExampleMappe
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExampleMappeMge" /> class.
        /// </summary>
        /// <param name="exampleMappe">The example mappe.</param>
        /// <param name="context">The context.</param>
        public ExampleMappeMge(IQueryable<DbTemplateExampleMappe> exampleMappe, DbContext context)
            : base(exampleMappe, context)
        {
        }

        /// <summary>
        /// 添加一个示例目录关联记录
        /// </summary>
        /// <param name="templateNodeId">模板节点Id</param>
        /// <param name="examplateId">示例Id</param>
        /// <returns>示例目录关联记录的ID</returns>
        public int Add(string templateNodeId, string examplateId)
        {
            // The new Id is the current maximum plus one, for example existing Ids 3 and 7 give 8.
            // The first record gets 1.
            var mapper = new DbTemplateExampleMappe { Id = GetMaxId() + 1, ExampleId = examplateId, NodeId = templateNodeId };
            Context.Insert(mapper);
            return mapper.Id;
        }

        /// <summary>
        /// Gets the maximum identifier.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int GetMaxId()
        {
            // Max over an empty table fails in Entity Framework because the SQL result is null and
            // cannot become an int. Checking the count first makes an empty table return 0. This
            // costs two queries instead of one.
            if (_Entities.Count() > 0)
            {
                return _Entities.Max(mapper => mapper.Id);
            }
            else return 0;
        }
    }
}
