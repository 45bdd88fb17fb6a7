using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VeldeVo.MainModel.Service
{
    /// <summary>
    /// 工程库、系统库与模型库（SQLite）中按行读写的表：列名即数据类的属性名（不分大小写）
    /// </summary>
    public static class PmSQLiteTable
    {
        public static SQLiteConnection Open(string dbPath)
        {
            var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = dbPath }.ConnectionString);
            connection.Open();
            return connection;
        }

        public static bool Exists(SQLiteConnection connection, string table)
        {
            using (var cmd = new SQLiteCommand("select count(*) from sqlite_master where type='table' and name=@name", connection))
            {
                cmd.Parameters.AddWithValue("@name", table);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// 查询结果；库文件或表不存在时为空表
        /// </summary>
        public static DataTable Select(string dbPath, string table, string sql)
        {
            var result = new DataTable(table);
            if (!File.Exists(dbPath))
            {
                return result;
            }
            using (SQLiteConnection connection = Open(dbPath))
            {
                if (Exists(connection, table))
                {
                    using (var adapter = new SQLiteDataAdapter(sql, connection))
                    {
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 表的各行，按列名填入 T 的同名属性
        /// </summary>
        public static List<T> Read<T>(string dbPath, string table) where T : new()
        {
            return Rows<T>(Select(dbPath, table, "select * from " + table));
        }

        public static List<T> Rows<T>(DataTable data) where T : new()
        {
            var props = typeof(T).GetProperties().Where(p => p.CanWrite).ToList();
            var list = new List<T>();
            foreach (DataRow row in data.Rows)
            {
                T item = new T();
                foreach (DataColumn column in data.Columns)
                {
                    PropertyInfo p = props.FirstOrDefault(x => string.Equals(x.Name, column.ColumnName, StringComparison.OrdinalIgnoreCase));
                    if (p != null && row[column] != DBNull.Value)
                    {
                        p.SetValue(item, Convert.ChangeType(row[column], p.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 写入各行：表不存在时按 T 的属性建表；bReplace 为真时先清空表。一个事务
        /// </summary>
        public static void Write<T>(string dbPath, string table, IEnumerable<T> rows, bool bReplace)
        {
            var props = typeof(T).GetProperties().Where(p => p.CanRead).ToList();
            using (SQLiteConnection connection = Open(dbPath))
            using (SQLiteTransaction tran = connection.BeginTransaction())
            {
                string columns = string.Join(",", props.Select(p => p.Name + (p.PropertyType == typeof(string) ? " text" : p.PropertyType == typeof(int) ? " integer" : " real")));
                Execute(connection, "create table if not exists " + table + " (" + columns + ")");
                if (bReplace)
                {
                    Execute(connection, "delete from " + table);
                }
                string sql = "insert into " + table + " (" + string.Join(",", props.Select(p => p.Name)) + ") values (" + string.Join(",", props.Select(p => "@" + p.Name)) + ")";
                foreach (T row in rows)
                {
                    using (var cmd = new SQLiteCommand(sql, connection, tran))
                    {
                        foreach (PropertyInfo p in props)
                        {
                            cmd.Parameters.AddWithValue("@" + p.Name, p.GetValue(row) ?? DBNull.Value);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
        }

        public static void Execute(SQLiteConnection connection, string sql, params SQLiteParameter[] parameters)
        {
            using (var cmd = new SQLiteCommand(sql, connection))
            {
                cmd.Parameters.AddRange(parameters);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
