/*
 * Initializer for UserTemplateDbContext.
 */
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    internal class UserTemplateDbInitializer:DbContextInitializerBase<UserTemplateDbContext>
    {
        public UserTemplateDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }

        /// <summary>
        /// The override only calls the base, so it behaves exactly like the inherited method and
        /// marks where context-specific setup could go.
        /// </summary>
        public override void InitializeDatabase(UserTemplateDbContext context)
        {
            base.InitializeDatabase(context);
        }
    }
}
