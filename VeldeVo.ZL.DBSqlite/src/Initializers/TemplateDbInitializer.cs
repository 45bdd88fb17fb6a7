using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    /// <summary>
    /// Creates the template database through the shared base and adds no seed rows.
    /// </summary>
    internal class TemplateDbInitializer:DbContextInitializerBase<TemplateDbContext>
    {
        public TemplateDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }
    }
}
