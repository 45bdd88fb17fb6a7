/*
 * Binds the shared initializer base to ProjectDbContext and forwards the model builder, adding no
 * behaviour of its own.
 */
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    internal class ProjectDbInitializer:DbContextInitializerBase<ProjectDbContext>
    {
        public ProjectDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }
    }
}
