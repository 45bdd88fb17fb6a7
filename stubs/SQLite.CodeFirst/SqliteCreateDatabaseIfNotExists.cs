// Stand-in for SQLite.CodeFirst: creates the tables, primary keys and indexes of an EF6 model in a new SQLite database file.
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;

namespace SQLite.CodeFirst
{
    /// <summary>
    /// Database initializer: when the file holds no table yet, creates every table of the model
    /// built by the given model builder, then calls Seed.
    /// </summary>
    public class SqliteCreateDatabaseIfNotExists<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        private const string IndexAnnotation = "http://schemas.microsoft.com/ado/2013/11/edm/customannotation:Index";

        protected readonly DbModelBuilder ModelBuilder;

        public SqliteCreateDatabaseIfNotExists(DbModelBuilder modelBuilder)
        {
            ModelBuilder = modelBuilder;
        }

        public virtual void InitializeDatabase(TContext context)
        {
            var tables = context.Database.SqlQuery<long>("SELECT count(*) FROM sqlite_master WHERE type = 'table'").Single();
            if (tables > 0)
                return;
            var model = ModelBuilder.Build(context.Database.Connection);
            using (var transaction = context.Database.BeginTransaction())
            {
                foreach (var sql in CreateSql(model.StoreModel))
                    context.Database.ExecuteSqlCommand(sql);
                transaction.Commit();
            }
            Seed(context);
        }

        protected virtual void Seed(TContext context)
        {
        }

        private static IEnumerable<string> CreateSql(EdmModel store)
        {
            foreach (var set in store.Container.EntitySets)
            {
                var table = set.Table ?? set.Name;
                var type = set.ElementType;
                var columns = type.Properties.Select(p => Column(p, type)).ToList();
                columns.Add("PRIMARY KEY (" + string.Join(", ", type.KeyProperties.Select(k => Quote(k.Name))) + ")");
                yield return "CREATE TABLE " + Quote(table) + " (" + string.Join(", ", columns) + ")";

                var indexes = new Dictionary<string, List<(int Order, string Column, bool Unique)>>();
                foreach (var property in type.Properties)
                {
                    var annotation = property.MetadataProperties.FirstOrDefault(m => m.Name == IndexAnnotation)?.Value as IndexAnnotation;
                    if (annotation == null)
                        continue;
                    foreach (var index in annotation.Indexes)
                    {
                        var name = index.Name ?? "IX_" + table + "_" + property.Name;
                        if (!indexes.ContainsKey(name))
                            indexes[name] = new List<(int, string, bool)>();
                        indexes[name].Add((index.Order, property.Name, index.IsUnique));
                    }
                }
                foreach (var index in indexes)
                {
                    var unique = index.Value.Any(c => c.Unique) ? "UNIQUE " : string.Empty;
                    var cols = string.Join(", ", index.Value.OrderBy(c => c.Order).Select(c => Quote(c.Column)));
                    yield return $"CREATE {unique}INDEX {Quote(index.Key)} ON {Quote(table)} ({cols})";
                }
            }
        }

        private static string Column(EdmProperty property, EntityType type)
        {
            var sql = new StringBuilder(Quote(property.Name)).Append(' ').Append(property.TypeName);
            if (!property.IsMaxLengthConstant && property.MaxLength.HasValue)
                sql.Append('(').Append(property.MaxLength.Value).Append(')');
            if (!property.Nullable || type.KeyProperties.Contains(property))
                sql.Append(" NOT NULL");
            return sql.ToString();
        }

        private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }
}
