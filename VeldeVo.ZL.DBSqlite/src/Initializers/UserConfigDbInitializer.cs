/*
 * After base initialization of UserConfigDbContext, inserts one print-options row and saves it, so
 * the table starts with a record.
 */
using System;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    internal class UserConfigDbInitializer:DbContextInitializerBase<UserConfigDbContext>
    {
        public UserConfigDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }

        public override void InitializeDatabase(UserConfigDbContext context)
        {
            base.InitializeDatabase(context);

            // Only the Id is set, to a fresh GUID string; the other fields keep their defaults.
            context.PrintOptions.Add(new DbSystemPrintOption()
            {
                Id = Guid.NewGuid().ToString()
            });
            // Without this save, the added option would stay only in memory.
            context.SaveChanges();
        }
    }
}
