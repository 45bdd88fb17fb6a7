/*
 * Writes a list of objects into a SQL Server table in one bulk operation. Copy maps each public
 * property of T to a column of the same name, turns the list into a DataTable through
 * BaseLib.ToDataTable and sends it with SqlBulkCopy. It connects with the string held in _connStr,
 * which comes from the "ConnStr_Write" configuration entry unless the second constructor replaces
 * it.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace VeldeVo.Common.Helper
{
    public class BulkCopyHelper
    {
        /// <summary>
        /// The initializer runs for both constructors, so the "ConnStr_Write" entry is read even
        /// when a connection string is passed in. A missing entry makes construction throw.
        /// </summary>
        private string _connStr = System.Configuration.ConfigurationManager.ConnectionStrings["ConnStr_Write"].ConnectionString;

        public BulkCopyHelper()
        {
        }

        public BulkCopyHelper(string connStr)
        {
            _connStr = connStr;
        }
        /// <summary>
        /// 将集合批量写入数据表
        /// </summary>
        /// <typeparam name="T">集合的项类型</typeparam>
        /// <param name="objs">集合</param>
        /// <param name="tableName">目标表名</param>
        public void Copy<T>(List<T> objs, string tableName)
        {
            this.Copy(objs, tableName, false);
        }

        /// <summary>
        /// 将集合批量写入数据表
        /// </summary>
        /// <typeparam name="T">集合的项类型</typeparam>
        /// <param name="objs">集合</param>
        /// <param name="tableName">目标表名</param>
        /// <param name="fireTriggers">是否触发触发器</param>
        public void Copy<T>(List<T> objs, string tableName, bool fireTriggers)
        {
            // An empty list returns at once and opens no connection.
            if (objs.Count > 0)
            {
                SqlBulkCopyOptions option = SqlBulkCopyOptions.Default;
                if (fireTriggers)
                {
                    option = SqlBulkCopyOptions.FireTriggers;
                }
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(_connStr, option))
                {
                    // All rows go in a single batch; with 500 items, BatchSize is 500.
                    bulkCopy.BatchSize = objs.Count;
                    bulkCopy.DestinationTableName = tableName;
                    // Mappings are by name, so every public property of T needs a destination
                    // column with the same name.
                    foreach (PropertyInfo p in typeof(T).GetProperties())
                    {
                        bulkCopy.ColumnMappings.Add(p.Name, p.Name);
                    }

                    bulkCopy.WriteToServer(BaseLib.ToDataTable<T>(objs));
                    bulkCopy.Close();
                }
            }
        }
    }
}
