/*
 * Builds SQLite INSERT statement text for entity objects by reflection: the table name comes from
 * the type's TableAttribute, the column list from its public properties not marked NotMapped, and
 * each value from GetValue, which turns it into a SQL literal. InsertSql handles one object, while
 * BulkInsertSql joins many row tuples into one multi-row statement. Columns and values are paired
 * by position, both in GetProperties order with the same NotMapped filter. When the type has no
 * TableAttribute or no mapped columns, an empty string is returned instead of SQL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.BulkExtensions
{
    internal static class SqlBuilderHelper
    {

        // insert into [table]([col]) values([val])
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string InsertSql<T>(T t) where T : class
        {

            // Example: a type marked Table("Cells") with Id=5, Name="A" and Ok=true yields insert
            // into Cells(Id,Name,Ok)values(5,'A',1).
            Attribute tableAttribute = typeof(T).GetCustomAttribute(typeof(TableAttribute));
            if (tableAttribute == null) return string.Empty;
            string tableName = (tableAttribute as TableAttribute)?.Name;
            string colmonsStr = GetColmons<T>();
            if (string.IsNullOrEmpty(colmonsStr))
            {
                return string.Empty;
            }
            string valuesStr = GetValues<T>(t);
            // A null object gives an empty values string, so no statement is produced.
            if (string.IsNullOrEmpty(valuesStr))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into " + tableName);
            sb.Append("(" + colmonsStr + ")");
            sb.Append("values" + "(" + valuesStr + ")");
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BulkInsertSql<T>(IEnumerable<T> objs) where T : class
        {

            Attribute tableAttribute = typeof(T).GetCustomAttribute(typeof(TableAttribute));
            if (tableAttribute == null) return string.Empty;
            string tableName = (tableAttribute as TableAttribute)?.Name;
            string colmonsStr = GetColmons<T>();
            if (string.IsNullOrEmpty(colmonsStr))
            {
                return string.Empty;
            }
            // Each object becomes its own parenthesised tuple, so two rows give
            // values(1,'a'),(2,'b'); a null element becomes () and an empty sequence leaves
            // nothing after values.
            string valuesStr = String.Join(",", objs.Select(p => string.Format("({0})", GetValues(p))).ToArray());
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into " + tableName);
            sb.Append("(" + colmonsStr + ")");
            sb.Append("values" + valuesStr + "");
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetColmons<T>()
        {
            return string.Join(",", typeof(T).GetProperties().Where(p => p.GetCustomAttribute<NotMappedAttribute>() == null).Select(p => p.Name).ToList());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetValues<T>(T obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            return string.Join(",", obj.GetType().GetProperties().Where(p => p.GetCustomAttribute<NotMappedAttribute>() == null).Select(p => string.Format("{0}", GetValue(p, obj))).ToArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetValue(PropertyInfo p, object obj)
        {
            if (p.PropertyType == typeof(bool))
            {
                // Booleans are written as the integers 1 or 0.
                if ((bool)p.GetValue(obj))
                    return 1;
                else
                    return 0;
            }
            else if (p.PropertyType == typeof(string))
            {
                string tempStr = (string)p.GetValue(obj);
                // Null and empty strings alike become the unquoted keyword null, so an empty
                // string is stored as SQL NULL.
                if (string.IsNullOrEmpty(tempStr))
                    return "null";
                else
                {
                    // Embedded single quotes are doubled, so it's becomes 'it''s'.
                    tempStr = string.Format("'{0}'", tempStr.Replace("'", "''"));
                    return tempStr;
                }
            }
            else if (p.PropertyType == typeof(int) || p.PropertyType == typeof(short) || p.PropertyType == typeof(double) || p.PropertyType == typeof(float))
            {
                // These numeric types are returned boxed and rendered by string.Format without
                // quotes.
                return p.GetValue(obj);
            }
            else
            {
                // Any other type, including nullable and DateTime values, is rendered as text and
                // quoted; a null value becomes ''.
                string text = string.Format("{0}", p.GetValue(obj));
                return string.Format("'{0}'", text.Replace("'", "''")); //sqlite中都按字符串处理
            }
        }
    }
}
