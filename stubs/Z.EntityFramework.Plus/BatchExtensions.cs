// Stand-in for Z.EntityFramework.Plus: batch Update/Delete that run one UPDATE/DELETE statement on the rows an EF6 query matches.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Z.EntityFramework.Plus
{
    public static class BatchExtensions
    {
        /// <summary>
        /// Deletes the rows the query matches; returns the number of rows deleted.
        /// </summary>
        public static int Delete<T>(this IQueryable<T> query) where T : class
        {
            var target = new Target<T>(query);
            return target.Execute("DELETE FROM " + target.Table + " WHERE " + target.Match, new List<DbParameter>());
        }

        /// <summary>
        /// Sets the members bound in updateFactory (x => new T { A = ... }) on the rows the query
        /// matches; the bound values may not read x. Returns the number of rows updated.
        /// </summary>
        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> updateFactory) where T : class
        {
            var target = new Target<T>(query);
            var init = updateFactory.Body as MemberInitExpression
                       ?? throw new NotSupportedException("The update expression must be a member initializer.");
            var values = new List<DbParameter>();
            var sets = new List<string>();
            foreach (var binding in init.Bindings.Cast<MemberAssignment>())
            {
                var value = Expression.Lambda(Expression.Convert(binding.Expression, typeof(object)), updateFactory.Parameters).Compile().DynamicInvoke(new object[] { null });
                var parameter = target.NewParameter("zp" + values.Count, value);
                values.Add(parameter);
                sets.Add(Quote(target.Column(binding.Member.Name)) + " = " + parameter.ParameterName);
            }
            if (sets.Count == 0)
                return 0;
            return target.Execute("UPDATE " + target.Table + " SET " + string.Join(", ", sets) + " WHERE " + target.Match, values);
        }

        private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>
        /// The table behind a LINQ to Entities query, and the SQL that picks the rows it selects.
        /// </summary>
        private class Target<T> where T : class
        {
            private readonly ObjectQuery<T> _query;
            private readonly ObjectContext _context;
            private readonly Dictionary<string, string> _columns;

            public Target(IQueryable<T> query)
            {
                _query = ObjectQueryOf(query);
                _context = _query.Context;
                var metadata = _context.MetadataWorkspace;
                var items = (ObjectItemCollection)metadata.GetItemCollection(DataSpace.OSpace);
                var objectType = metadata.GetItems<EntityType>(DataSpace.OSpace).Single(e => items.GetClrType(e) == typeof(T));
                var mapping = metadata.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single().EntitySetMappings
                    .Single(s => s.EntitySet.ElementType.Name == objectType.Name);
                var fragment = mapping.EntityTypeMappings.Single().Fragments.Single();
                var store = fragment.StoreEntitySet;
                Table = Quote(store.Table ?? store.Name);
                _columns = fragment.PropertyMappings.OfType<ScalarPropertyMapping>().ToDictionary(p => p.Property.Name, p => p.Column.Name);
                var keys = mapping.EntitySet.ElementType.KeyMembers.Select(k => k.Name).ToList();
                // The query's own SQL aliases each column by its property name.
                Match = "EXISTS (SELECT 1 FROM (" + _query.ToTraceString() + ") AS zq WHERE "
                        + string.Join(" AND ", keys.Select(k => "zq." + Quote(k) + " = " + Table + "." + Quote(Column(k)))) + ")";
            }

            public string Table { get; }

            public string Match { get; }

            public string Column(string property) => _columns[property];

            public DbParameter NewParameter(string name, object value)
            {
                var store = ((EntityConnection)_context.Connection).StoreConnection;
                using (var command = store.CreateCommand())
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@" + name;
                    parameter.Value = value ?? DBNull.Value;
                    return parameter;
                }
            }

            public int Execute(string sql, List<DbParameter> parameters)
            {
                parameters.AddRange(_query.Parameters.Select(p => NewParameter(p.Name, p.Value)));
                return _context.ExecuteStoreCommand(sql, parameters.Cast<object>().ToArray());
            }

            private static ObjectQuery<T> ObjectQueryOf(IQueryable<T> query)
            {
                if (query is ObjectQuery<T> objectQuery)
                    return objectQuery;
                // DbQuery<T> keeps its ObjectQuery in an internal query object.
                var internalQuery = query.GetType().GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(query)
                                    ?? throw new NotSupportedException("Batch operations need a LINQ to Entities query.");
                return (ObjectQuery<T>)internalQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Public | BindingFlags.Instance).GetValue(internalQuery);
            }
        }
    }
}
