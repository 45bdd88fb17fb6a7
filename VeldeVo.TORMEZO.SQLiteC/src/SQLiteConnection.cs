global using CreateFlags = SQLite.CreateFlags;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SQLite;

namespace VeldeVo.TORMEZO.SQLiteC
{
    /// <summary>
    /// SQLite 连接：sqlite-net 的连接，补齐本库用到的调用（DataTable 查询、按类型/表名删除、忽略/替换插入、附加数据库、完整性检查）
    /// </summary>
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath) { }

        /// <summary>
        /// 执行SQL语句，结果行放入 DataTable（列按结果列名，值按 SQLite 存储类型）
        /// </summary>
        public DataTable ExecuteQuery(string query, params object[] args)
        {
            var table = new DataTable();
            var stmt = SQLite3.Prepare2(Handle, query);
            try
            {
                for (int i = 0; i < args.Length; i++)
                    Bind(stmt, i + 1, args[i]);
                int count = SQLite3.ColumnCount(stmt);
                for (int i = 0; i < count; i++)
                    table.Columns.Add(SQLite3.ColumnName16(stmt, i), typeof(object));
                SQLite3.Result r;
                while ((r = SQLite3.Step(stmt)) == SQLite3.Result.Row)
                    table.Rows.Add(Enumerable.Range(0, count).Select(i => Column(stmt, i)).ToArray());
                if (r != SQLite3.Result.Done)
                    throw SQLiteException.New((Interop.Result)r, SQLite3.GetErrmsg(Handle));
            }
            finally
            {
                SQLite3.Finalize(stmt);
            }
            return table;
        }

        private static void Bind(SQLitePCL.sqlite3_stmt stmt, int index, object value)
        {
            var code = value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
            if (value == null)
                SQLite3.BindNull(stmt, index);
            else if (value is byte[] bytes)
                SQLite3.BindBlob(stmt, index, bytes, bytes.Length, new IntPtr(-1));
            else if (code == TypeCode.Boolean || code >= TypeCode.SByte && code <= TypeCode.UInt64)
                SQLite3.BindInt64(stmt, index, Convert.ToInt64(value));
            else if (code >= TypeCode.Single && code <= TypeCode.Decimal)
                SQLite3.BindDouble(stmt, index, Convert.ToDouble(value));
            else
                SQLite3.BindText(stmt, index, value.ToString(), -1, new IntPtr(-1));
        }

        private static object Column(SQLitePCL.sqlite3_stmt stmt, int index)
        {
            switch (SQLite3.ColumnType(stmt, index))
            {
                case SQLite3.ColType.Integer: return SQLite3.ColumnInt64(stmt, index);
                case SQLite3.ColType.Float: return SQLite3.ColumnDouble(stmt, index);
                case SQLite3.ColType.Text: return SQLite3.ColumnString(stmt, index);
                case SQLite3.ColType.Blob: return SQLite3.ColumnByteArray(stmt, index);
                default: return DBNull.Value;
            }
        }

        public new List<T> Query<T>(string query, params object[] args) where T : class
        {
            return Query(GetMapping(typeof(T)), query, args).Cast<T>().ToList();
        }

        public new IEnumerable<T> DeferredQuery<T>(string query, params object[] args) where T : class
        {
            return DeferredQuery(GetMapping(typeof(T)), query, args).Cast<T>();
        }

        /// <summary>
        /// 每行为一个 object[]
        /// </summary>
        public IEnumerable<object> DeferredQuery(string query, params object[] args)
        {
            return ExecuteQuery(query, args).Rows.Cast<DataRow>().Select(r => (object)r.ItemArray);
        }

        public new TableQuery<T> Table<T>() where T : class
        {
            return new TableQuery<T>(this);
        }

        public new int CreateTable<T>(CreateFlags createFlags = CreateFlags.None)
        {
            return (int)base.CreateTable(typeof(T), createFlags);
        }

        public new int CreateTable(Type ty, CreateFlags createFlags = CreateFlags.None)
        {
            return (int)base.CreateTable(ty, createFlags);
        }

        public int DropTable(Type t)
        {
            return DropTable(GetMapping(t));
        }

        public int DropTable(string tableName)
        {
            return Execute("DROP TABLE IF EXISTS \"" + tableName + "\"");
        }

        public int DropIndex(string indexName)
        {
            return Execute("DROP INDEX IF EXISTS \"" + indexName + "\"");
        }

        public int InsertOrIgnore(object obj)
        {
            return Insert(obj, "OR IGNORE");
        }

        public int InsertOrIgnore(object obj, Type objType)
        {
            return Insert(obj, "OR IGNORE", objType);
        }

        public int InsertOrIgnoreAll(IEnumerable objects)
        {
            return InsertAll(objects, "OR IGNORE");
        }

        public int InsertOrReplaceAll(IEnumerable objects)
        {
            return InsertAll(objects, "OR REPLACE");
        }

        public int InsertOrReplaceAll(IEnumerable objects, Type objType)
        {
            int count = 0;
            RunInTransaction(() => { foreach (var obj in objects) count += Insert(obj, "OR REPLACE", objType); });
            return count;
        }

        public int DeleteAll(Type t)
        {
            return DeleteAll(GetMapping(t));
        }

        public int DeleteAll(IEnumerable objects, bool runInTransaction = true)
        {
            int count = 0;
            Action delete = () => { foreach (var obj in objects) count += Delete(obj); };
            if (runInTransaction)
                RunInTransaction(delete);
            else
                delete();
            return count;
        }

        public void RunInTransaction(Action<SQLiteConnection> act)
        {
            RunInTransaction(() => act(this));
        }

        /// <summary>
        /// 数据库中的表、索引、视图、触发器（sqlite_master）
        /// </summary>
        public DataTable GetDataBaseInfo()
        {
            return ExecuteQuery("SELECT type, name, tbl_name, sql FROM sqlite_master");
        }

        /// <summary>
        /// 各表的主键列，形如 "表1:列1,列2;表2:列1"
        /// </summary>
        public string GetTablePrimaryKey()
        {
            var tables = QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'");
            return string.Join(";", tables.Select(t => t + ":" + string.Join(",", QueryScalars<string>("SELECT name FROM pragma_table_info(?) WHERE pk > 0 ORDER BY pk", t))));
        }

        public int AttachDatabase(string databasePath, string aliasName)
        {
            return Execute("ATTACH DATABASE ? AS \"" + aliasName + "\"", databasePath);
        }

        public bool IntegrityCheck()
        {
            return ExecuteScalar<string>("PRAGMA integrity_check") == "ok";
        }
    }

    public class TableQuery<T> : SQLite.TableQuery<T>
    {
        public TableQuery(SQLite.SQLiteConnection conn) : base(conn) { }

        /// <summary>
        /// 查询使用自己打开的连接
        /// </summary>
        public TableQuery(string databasePath) : base(new SQLiteConnection(databasePath)) { }
    }

    /// <summary>
    /// 附加数据库后在同一连接上执行操作
    /// </summary>
    public class SQLite3Extend : SQLiteConnection
    {
        public SQLite3Extend(string databasePath) : base(databasePath) { }

        public T AttachDatabase<T>(string attachDb, string aliasName, Func<SQLite3Extend, T> act)
        {
            AttachDatabase(attachDb, aliasName);
            return act(this);
        }

        public void AttachDatabase(string attachDb, string aliasName, Action<SQLite3Extend> act)
        {
            AttachDatabase(attachDb, aliasName);
            act(this);
        }
    }
}
