using System.Data.Entity;
using System.IO;
using SQLite.CodeFirst;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Initializer
{
    /// <summary>
    /// Creates a new database file from the model, then runs the script shipped for the context
    /// (embedded resource named after the context, e.g. SystemDbContext.sql), if there is one.
    /// </summary>
    public abstract class DbContextInitializerBase<TContext> : SqliteCreateDatabaseIfNotExists<TContext> where TContext : DbContext
    {
        protected DbContextInitializerBase(DbModelBuilder modelBuilder) : base(modelBuilder)
        {
        }

        protected override void Seed(TContext context)
        {
            using (var stream = typeof(TContext).Assembly.GetManifestResourceStream(typeof(TContext).Name + ".sql"))
            {
                if (stream == null)
                    return;
                using (var reader = new StreamReader(stream))
                {
                    context.Database.ExecuteSqlCommand(reader.ReadToEnd());
                }
            }
        }
    }
}
