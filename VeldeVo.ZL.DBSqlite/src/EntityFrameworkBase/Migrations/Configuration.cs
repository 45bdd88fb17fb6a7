/*
 * Sets up Entity Framework migrations for any DbContext: schema changes apply automatically, even
 * when they drop columns or data, and SQLite connections use a custom SQL generator.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations.Sql;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Migrations
{
    public class Configuration<T> : System.Data.Entity.Migrations.DbMigrationsConfiguration<T>
        where T:DbContext
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = true;

            // Entity Framework picks this generator whenever the connection's provider invariant
            // name is System.Data.SQLite.
            SetSqlGenerator("System.Data.SQLite", new SqliteMigrationSqlGenerator());
        }
    }
}
