using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.BulkExtensions
{
    /// <summary>
    /// Insert helpers on a context.
    /// </summary>
    public static class DbContextExtensions
    {
        /// <summary>
        /// Queues the item for insert; SaveChanges writes it.
        /// </summary>
        public static void Insert<T>(this DbContext context, T item) where T : class
        {
            context.Set<T>().Add(item);
        }

        /// <summary>
        /// Writes all items with one INSERT statement built by SqlBuilderHelper; returns the rows written.
        /// </summary>
        public static int BulkInsert<T>(this DbContext context, IEnumerable<T> items) where T : class
        {
            var list = items?.ToList();
            if (list == null || list.Count == 0)
                return 0;
            return context.Database.ExecuteSqlCommand(SqlBuilderHelper.BulkInsertSql(list));
        }
    }
}
