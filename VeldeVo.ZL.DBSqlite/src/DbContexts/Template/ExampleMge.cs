/*
 * Creates and renames template example records through the shared DbOperationBase layer, using the
 * query source and DbContext passed in at construction. Add builds a complete record with a fresh
 * GUID id and creation fields, then hands it to Context.Insert. UpdateName goes through the base
 * Update with an id predicate and a partial initializer.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.BulkExtensions;
    using VeldeVo.ZL.Entity.Entities.Template;
    using VeldeVo.ZL.Entity.Enum;
    using global::System;
    using global::System.Data.Entity;
    using global::System.Linq;


    public class ExampleMge : DbOperationBase<string, DbTemplateExample>, IExample
    {
        public ExampleMge(IQueryable<DbTemplateExample> example, DbContext context) : base(example, context)
        {

        }


        /// <summary>
        /// 新增样板示例
        /// </summary>
        /// <param name="examplateName">示例名称</param>
        /// <param name="examplePath">示例路径</param>
        /// <param name="examplateType">示例类型</param>
        /// <param name="userName">用户名称</param>
        /// <returns></returns>
        public string Add(Int32 orderId, String examplateName, String examplePath, ExamplateType examplateType, String userName)
        {
            // The id is made here as a GUID string rather than by the database, so it is known
            // before Insert runs. TypeId keeps the enum's integer value, and CreateTime is local
            // time.
            var entity = new DbTemplateExample()
            {
                Id = Guid.NewGuid().ToString(),
                ExampleName = examplateName,
                ExamplePath = examplePath,
                OrderId = orderId,
                TypeId = (Int32)examplateType,
                CreateTime = DateTime.Now,
                CreateUser = userName
            };

            Context.Insert(entity);
            // Returns the id generated above so the caller can refer to the new row.
            return entity.Id;
        }

        /// <summary>
        /// 更新样板示例名称
        /// </summary>
        /// <param name="templateExampleId">模板示例ID</param>
        /// <param name="newExampleName">最新的示例名称</param>
        /// <param name="userName">用户名称</param>
        /// <returns></returns>
        public Boolean UpdateName(String templateExampleId, String newExampleName, String userName)
        {
            // Only ExampleName, ModifyUser and LastModifyTime appear in the initializer. The
            // Boolean result comes straight from the base Update overload that takes a predicate
            // and an initializer.
            return Update(e => e.Id.Equals(templateExampleId), entity => new DbTemplateExample()
            {
                ExampleName = newExampleName,
                ModifyUser = userName,
                LastModifyTime = DateTime.Now
            });
        }
    }
}
