/*
 * Binds the shared context initializer base to CellConfigDbContext and passes the model builder
 * straight through, with no extra behaviour.
 */
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer;

namespace VeldeVo.ZL.DBSqlite.Initializers
{
    internal class CellConfigDbInitializer:DbContextInitializerBase<CellConfigDbContext>
    {
        public CellConfigDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }
    }
}
