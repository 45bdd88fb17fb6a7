using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Migrations
{
    /// <summary>
    /// Migration SQL for SQLite: creates and drops tables, adds columns, creates and drops
    /// indexes and passes raw SQL through. SQLite cannot alter or drop a column in place, so
    /// other operations are refused.
    /// </summary>
    public class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            return migrationOperations.Select(o => new MigrationStatement { Sql = Sql(o) }).ToList();
        }

        private static string Sql(MigrationOperation operation)
        {
            switch (operation)
            {
                case CreateTableOperation create:
                    var key = create.PrimaryKey == null ? string.Empty
                        : ", PRIMARY KEY (" + string.Join(", ", create.PrimaryKey.Columns.Select(Quote)) + ")";
                    return $"CREATE TABLE {Name(create.Name)} ({string.Join(", ", create.Columns.Select(Column))}{key})";
                case AddColumnOperation add:
                    return $"ALTER TABLE {Name(add.Table)} ADD COLUMN {Column(add.Column)}";
                case DropTableOperation drop:
                    return $"DROP TABLE {Name(drop.Name)}";
                case CreateIndexOperation index:
                    return $"CREATE {(index.IsUnique ? "UNIQUE " : string.Empty)}INDEX {Quote(index.Name)} ON {Name(index.Table)} ({string.Join(", ", index.Columns.Select(Quote))})";
                case DropIndexOperation index:
                    return $"DROP INDEX {Quote(index.Name)}";
                case SqlOperation sql:
                    return sql.Sql;
                default:
                    throw new NotSupportedException(operation.GetType().Name + " is not supported by SQLite migrations.");
            }
        }

        private static string Column(ColumnModel column)
        {
            var type = column.StoreType ?? column.Type.ToString();
            return $"{Quote(column.Name)} {type}{(column.IsNullable == false ? " NOT NULL" : string.Empty)}";
        }

        // Drops the "dbo." schema prefix; SQLite has no schemas.
        private static string Name(string name) => Quote(name.Substring(name.IndexOf('.') + 1));

        private static string Quote(string name) => "\"" + name + "\"";
    }
}
