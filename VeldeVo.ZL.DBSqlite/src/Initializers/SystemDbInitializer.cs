/*
 * Initializes SystemDbContext through the shared base and then persists the context.
 */
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    internal class SystemDbInitializer : DbContextInitializerBase<SystemDbContext>
    {
        public SystemDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }

        public override void InitializeDatabase(SystemDbContext context)
        {
            base.InitializeDatabase(context);
            // Saving after the base call writes any entities the context is tracking by that
            // point.
            context.SaveChanges();
        }
    }
}
