/*
 * Exposes one facade over SQLiteConnection that forwards each table, index, row, query and attach
 * operation either to a single supplied connection or to a short-lived connection opened on a
 * stored file path. The _isShareConnection flag picks the branch in every forwarding method, and
 * SQLiteConn holds the connection used in that branch. In path mode SQLiteConn stays null except
 * while RunInTransaction(Action) lends it a transaction connection. Most methods let connection
 * exceptions propagate unchanged, while the DbContext-based methods rewrap them. Disposing this
 * object disposes SQLiteConn when it is set, which in connection mode is the caller's own
 * connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using VeldeVo.TORMEZO.SQLiteC.Interop;

namespace VeldeVo.TORMEZO.SQLiteC
{
    /// <summary>
    /// Wraps SQLite access in one of two modes. Built from a path, every call opens its own
    /// connection and disposes it before returning, except deferred queries, which keep it until
    /// enumeration ends. Built from a connection, every call reuses that
    /// one connection.
    /// </summary>
    public class SQLiteDaoBasic : IDisposable
    {
        /// <summary>
        /// Set by the connection constructor, or temporarily by RunInTransaction(Action) in path
        /// mode; otherwise null in path mode.
        /// </summary>
        private SQLiteConnection SQLiteConn { get; set; }
        /// <summary>
        /// Read only when _isShareConnection is false; each such call opens a new SQLiteConnection
        /// on this path.
        /// </summary>
        protected string dbPath = string.Empty;
        /// <summary>
        /// Chooses the branch in every forwarding method: true sends the call to SQLiteConn, false
        /// opens a connection on dbPath for that one call.
        /// </summary>
        protected bool _isShareConnection = false;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="path"></param>
        public SQLiteDaoBasic(string path) {
            // Null and empty paths are rejected with a plain Exception before anything is stored.
            if (string.IsNullOrEmpty(path)) {
                throw new Exception("未能识别的数据库路径,请确认后重新操作!");
            }
            dbPath = path;
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="con"></param>
        public SQLiteDaoBasic(SQLiteConnection con) {
            // A null connection is rejected with the same message as the path constructor; dbPath
            // stays empty for this object, and the flag set below keeps every method off the path
            // branch.
            if (con == null) {
                throw new Exception("未能识别的数据库路径,请确认后重新操作!");
            }
            this.SQLiteConn = con;
            // Nothing in this class clears the flag for an object built this way, because
            // RunInTransaction only toggles it when it starts out false, so every call goes to
            // con.
            this._isShareConnection = true;
        }
        /// <summary>
        /// 执行实体SQL语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public int Execute(string query, params object[] args)
        {
            // The catch only rethrows with throw;, which keeps the original exception and stack
            // trace; the same pattern repeats in the forwarding methods below.
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Execute(query, args);
                }
                // The using block disposes the connection once the result is returned, so each
                // path-mode call opens and closes its own connection and inherits no
                // per-connection state, such as attached databases, from earlier calls.
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Execute(query, args);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 执行SQL语句[返回DataTable]
        /// </summary>
        /// <param name="query"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public DataTable ExecuteQuery(string query, params object[] args)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.ExecuteQuery(query, args);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.ExecuteQuery(query, args);
                }
            }
            catch (Exception) { throw; }
        }

        public T ExecuteScalar<T>(string query, params object[] args)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.ExecuteScalar<T>(query, args);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.ExecuteScalar<T>(query, args);
                }
            }
            catch (Exception) { throw; }
        }

        public List<T> Query<T>(string query, params object[] args) where T : class
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Query<T>(query, args);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    // Query returns a List, so its rows already exist when the using block
                    // disposes the connection; DeferredQuery below instead keeps the connection
                    // open for as long as the caller enumerates.
                    return conn.Query<T>(query, args);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// In path mode the connection is opened when the caller enumerates the results and is
        /// disposed when enumeration ends.
        /// </summary>
        public IEnumerable<T> DeferredQuery<T>(string query, params object[] args) where T : class
        {
            try
            {
                if (this._isShareConnection)
                {
                    // In connection mode the sequence reads from the shared connection, so that
                    // connection has to stay undisposed until the caller finishes enumerating.
                    return this.SQLiteConn.DeferredQuery<T>(query, args);
                }
                // No connection is opened here: EnumerateOnOwnConnection is an iterator, so its
                // body, including the new connection, runs only when the caller starts
                // enumerating. Errors from opening or querying therefore surface in the caller's
                // loop, not in this try block.
                return this.EnumerateOnOwnConnection(c => c.DeferredQuery<T>(query, args));
            }
            catch (Exception) { throw; }
        }

        public IEnumerable<object> DeferredQuery(string query, params object[] args)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DeferredQuery(query, args);
                }
                // Same deferred path as the generic overload, yielding untyped rows.
                return this.EnumerateOnOwnConnection(c => c.DeferredQuery(query, args));
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Iterator method: the connection is created on the first MoveNext and disposed when the
        /// loop finishes, when the caller's foreach exits early, or when the enumerator is
        /// disposed. Enumerating the returned sequence twice opens two separate connections and
        /// runs the query twice.
        /// </summary>
        private IEnumerable<TItem> EnumerateOnOwnConnection<TItem>(Func<SQLiteConnection, IEnumerable<TItem>> run)
        {
            using (var conn = new SQLiteConnection(this.dbPath))
            {
                // run receives the freshly opened connection, so the query it builds is bound to a
                // connection that lives exactly as long as this loop.
                foreach (var item in run(conn))
                {
                    yield return item;
                }
            }
        }

        public TableQuery<T> Table<T>() where T : class
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Table<T>();
                }
                // In path mode no connection is opened here; the path is handed to TableQuery,
                // which decides when to connect.
                return new TableQuery<T>(this.dbPath);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Builds an SQLite3Extend on the given path, regardless of this object's mode, its shared
        /// connection or its own path; the parameter hides the dbPath field inside this method. Any
        /// exception is rethrown as a plain Exception carrying only the message, so the original
        /// type and stack trace are not kept.
        /// </summary>
        public SQLite3Extend DbContext(string dbPath)
        {
            try
            {
                return new SQLite3Extend(dbPath);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// Chains DbContext with SQLite3Extend.AttachDatabase, so the attach runs against the
        /// dbPath argument and never against this object's connection or stored path; exceptions
        /// are rewrapped the same way as in DbContext.
        /// </summary>
        public T AttachDatabase<T>(string dbPath, string attachDb, string aliasName, Func<SQLite3Extend, T> act)
        {
            try
            {
                return this.DbContext(dbPath).AttachDatabase<T>(attachDb, aliasName, act);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the generic overload, for an act that returns nothing.
        /// </summary>
        public void AttachDatabase(string dbPath, string attachDb, string aliasName, Action<SQLite3Extend> act)
        {
            try
            {
                this.DbContext(dbPath).AttachDatabase(attachDb, aliasName, act);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The finalizer calls Dispose, so a connection still held in SQLiteConn is disposed when
        /// the object is finalized, even without an explicit Dispose call.
        /// </summary>
        ~SQLiteDaoBasic()
        {
            this.Dispose();
        }

        /// <summary>
        /// Only SQLiteConn is disposed. In path mode it is null outside RunInTransaction(Action),
        /// so this does nothing there; in connection mode it disposes the connection passed to the
        /// constructor.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.SQLiteConn != null)
            {
                this.SQLiteConn.Dispose();
            }
        }


        /// <summary>
        /// 删除该表
        /// </summary>
        /// <returns></returns>
        public int DropTable<T>()
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DropTable<T>();
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DropTable<T>();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 删除该表
        /// </summary>
        /// <returns></returns>
        public int DropTable(Type t)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DropTable(t);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DropTable(t);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 删除该表
        /// </summary>
        /// <returns></returns>
        public int DropTable(string tableName)
        {
            try
            {
                if (this._isShareConnection)
                {
                    // The table is picked by name instead of from a mapped type as in the two
                    // overloads above.
                    return this.SQLiteConn.DropTable(tableName);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DropTable(tableName);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <returns></returns>
        public int CreateTable<T>(CreateFlags createFlags = CreateFlags.None)
        {
            try
            {
                if (this._isShareConnection)
                {
                    // createFlags is passed through unchanged, and the returned count comes
                    // straight from the connection.
                    return this.SQLiteConn.CreateTable<T>(createFlags);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.CreateTable<T>(createFlags);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <returns></returns>
        public int CreateTable(Type ty, CreateFlags createFlags = CreateFlags.None)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.CreateTable(ty, createFlags);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.CreateTable(ty, createFlags);
                }
            }
            catch (Exception) { throw; }
        }

        public int CreateIndex(string indexName, string tableName, string[] columnNames, bool unique = false)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.CreateIndex(indexName, tableName, columnNames, unique);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.CreateIndex(indexName, tableName, columnNames, unique);
                }
            }
            catch (Exception) { throw; }
        }

        public int CreateIndex(string indexName, string tableName, string columnName, bool unique = false)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.CreateIndex(indexName, tableName, columnName, unique);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.CreateIndex(indexName, tableName, columnName, unique);
                }
            }
            catch (Exception) { throw; }
        }

        public int CreateIndex(string tableName, string columnName, bool unique = false)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.CreateIndex(tableName, columnName, unique);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.CreateIndex(tableName, columnName, unique);
                }
            }
            catch (Exception) { throw; }
        }

        public int CreateIndex(string tableName, string[] columnNames, bool unique = false)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.CreateIndex(tableName, columnNames, unique);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.CreateIndex(tableName, columnNames, unique);
                }
            }
            catch (Exception) { throw; }
        }

        public void CreateIndex<T>(Expression<Func<T, object>> property, bool unique = false)
        {
            try
            {
                // This method returns nothing, so it uses if/else in place of the early return
                // used by the other forwarding methods.
                if (this._isShareConnection)
                {
                    this.SQLiteConn.CreateIndex<T>(property, unique);
                }
                else
                {
                    using (var conn = new SQLiteConnection(this.dbPath))
                    {
                        conn.CreateIndex<T>(property, unique);
                    }
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        public int DropIndex(string indexName)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DropIndex(indexName);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DropIndex(indexName);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 插入数据【IEnumerable 是否在事物管理中】
        /// </summary>
        /// <returns></returns>
        public int InsertAll(IEnumerable objects, bool runInTransaction = true)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertAll(objects, runInTransaction);
                }
                // In path mode runInTransaction can only group the rows inside this one temporary
                // connection; to group this call with other calls on this object, wrap them in
                // RunInTransaction(Action).
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertAll(objects, runInTransaction);
                }
            }
            catch (Exception) { throw; }
        }

        public int InsertAll(IEnumerable objects, string extra, bool runInTransaction = true)
        {
            try
            {
                if (this._isShareConnection)
                {
                    // extra is forwarded as given, together with the transaction flag.
                    return this.SQLiteConn.InsertAll(objects, extra, runInTransaction);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertAll(objects, extra, runInTransaction);
                }
            }
            catch (Exception) { throw; }
        }

        public int InsertAll(IEnumerable objects, Type objType, bool runInTransaction = true)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertAll(objects, objType, runInTransaction);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertAll(objects, objType, runInTransaction);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 忽略插入多个数据
        /// </summary>
        /// <param name="objects"></param>
        /// <returns></returns>
        public int InsertOrIgnoreAll(IEnumerable objects)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrIgnoreAll(objects);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrIgnoreAll(objects);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 可忽略插入表数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int InsertOrIgnore(object obj)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrIgnore(obj);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrIgnore(obj);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 可忽略插入表数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int InsertOrIgnore(object obj,Type objType)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrIgnore(obj, objType);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrIgnore(obj, objType);
                }
            }
            catch (Exception) { throw; }
        }

        public int Insert(object obj)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Insert(obj);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Insert(obj);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 当对象在表中存在时，替换【对象必须存在主键】
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int InsertOrReplace(object obj)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrReplace(obj);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrReplace(obj);
                }
            }
            catch (Exception) { throw; }
        }


        /// <summary>
        /// 当对象在表中存在时，替换【对象必须存在主键】
        /// </summary>
        /// <param name="objects"></param>
        /// <returns></returns>
        public int InsertOrReplaceAll(IEnumerable objects)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrReplaceAll(objects);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrReplaceAll(objects);
                }
            }
            catch (Exception) { throw; }
        }

        public int Insert(object obj, Type objType)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Insert(obj, objType);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Insert(obj, objType);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 当实体主键在表存在时替换之
        /// </summary>
        /// <param name="obj">实体对象</param>
        /// <param name="objType">必须的字段,实体对象的主键不可以为空</param>
        /// <returns></returns>
        public int InsertOrReplace(object obj, Type objType)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrReplace(obj, objType);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrReplace(obj, objType);
                }
            }
            catch (Exception) { throw; }
        }


        /// <summary>
        ///插入多个时替换之
        /// </summary>
        /// <param name="objects"></param>
        /// <param name="objType"></param>
        /// <returns></returns>
        public int InsertOrReplaceAll(IEnumerable objects,Type objType)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.InsertOrReplaceAll(objects, objType);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.InsertOrReplaceAll(objects, objType);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="extra">sql append</param>
        /// <returns></returns>
        public int Insert(object obj, string extra)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Insert(obj, extra);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Insert(obj, extra);
                }
            }
            catch (Exception) { throw; }
        }

        public int Insert(object obj, string extra, Type objType)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Insert(obj, extra, objType);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Insert(obj, extra, objType);
                }
            }
            catch (Exception) { throw; }
        }

        public int Update(object obj)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Update(obj);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Update(obj);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="objType"></param>
        /// <returns></returns>
        public int Update(object obj, Type objType)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Update(obj, objType);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Update(obj, objType);
                }
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// 更新表
        /// </summary>
        /// <param name="objects"></param>
        /// <param name="runInTransaction"></param>
        /// <returns></returns>
        public int UpdateAll(IEnumerable objects, bool runInTransaction = true)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.UpdateAll(objects, runInTransaction);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.UpdateAll(objects, runInTransaction);
                }
            }
            catch (Exception) { throw; }
        }


        /// <summary>
        /// 实体删除表中的数据
        /// </summary>
        /// <param name="objectToDelete"></param>
        /// <returns></returns>
        public int Delete(object objectToDelete)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.Delete(objectToDelete);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Delete(objectToDelete);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 按主键删除指定行
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="primaryKey"></param>
        /// <returns></returns>
        public int Delete<T>(object primaryKey)
        {
            try
            {
                if (this._isShareConnection)
                {
                    // primaryKey is forwarded unchanged; the table is taken from T by the
                    // connection.
                    return this.SQLiteConn.Delete<T>(primaryKey);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.Delete<T>(primaryKey);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 删除表数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public int DeleteAll<T>()
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DeleteAll<T>();
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DeleteAll<T>();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        ///  删除表数据
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public int DeleteAll(Type t)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DeleteAll(t);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DeleteAll(t);
                }
            }
            catch (Exception) { throw; }
        }

        public int DeleteAll(IEnumerable objects, bool runInTransaction = true)
        {
            try
            {
                if (this._isShareConnection)
                {
                    return this.SQLiteConn.DeleteAll(objects, runInTransaction);
                }
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    return conn.DeleteAll(objects, runInTransaction);
                }
            }
            catch (Exception) { throw; }
        }


        public List<SQLiteConnection.ColumnInfo> GetTableInfo(string tableName)
        {
            // No try block here, so exceptions from the connection propagate directly, just as the
            // rethrow-only blocks above let them.
            if (this._isShareConnection)
            {
                return this.SQLiteConn.GetTableInfo(tableName);
            }
            using (var conn = new SQLiteConnection(this.dbPath))
            {
                return conn.GetTableInfo(tableName);
            }
        }

        public DataTable GetDataBaseInfo()
        {
            if (this._isShareConnection)
            {
                return this.SQLiteConn.GetDataBaseInfo();
            }
            using (var conn = new SQLiteConnection(this.dbPath))
            {
                return conn.GetDataBaseInfo();
            }
        }

        /// <summary>
        /// 附加数据库
        /// </summary>
        /// <param name="businessDb"></param>
        /// <param name="aliasName"></param>
        /// <param name="act"></param>
        public void AttachDatabase(string businessDb, string aliasName, Action<SQLiteConnection> act)
        {
            // In connection mode the database is attached to the shared connection before act
            // runs, and this method issues no detach, so later calls on that connection still see
            // the alias; in path mode the attachment ends when the temporary connection is
            // disposed.
            if (this._isShareConnection)
            {
                this.SQLiteConn.AttachDatabase(businessDb, aliasName);
                // act should work through the connection it is given; in path mode, calls back
                // into this object would open new connections that lack the attachment.
                act(this.SQLiteConn);
            }
            else
            {
                using (var conn = new SQLiteConnection(this.dbPath))
                {
                    conn.AttachDatabase(businessDb, aliasName);
                    act(conn);
                }
            }
        }

        /// <summary>
        /// Same flow as the Action overload, returning act's result; T is limited to reference
        /// types.
        /// </summary>
        public T AttachDatabase<T>(string businessDb, string aliasName, Func<SQLiteConnection, T> act) where T : class
        {
            if (this._isShareConnection)
            {
                this.SQLiteConn.AttachDatabase(businessDb, aliasName);
                return act(this.SQLiteConn);
            }
            else
            using (var conn = new SQLiteConnection(this.dbPath))
            {
                conn.AttachDatabase(businessDb, aliasName);
                return act(conn);
            }
        }

        /// <summary>
        /// In path mode the other calls on this object inside act share the transaction's
        /// connection while act runs, so their writes are rolled back with it.
        /// </summary>
        public void RunInTransaction(Action act)
        {
            if (this._isShareConnection)
            {
                // In connection mode act runs in a transaction on the shared connection, and calls
                // on this object inside act already go to that connection.
                this.SQLiteConn.RunInTransaction(act);
            }
            else
                using (var conn = new SQLiteConnection(this.dbPath))
            {
                // Lends conn to this object by switching it into connection mode: if act calls
                // Insert(x), that call takes the shared branch and runs on conn inside the
                // transaction instead of opening its own connection.
                this.SQLiteConn = conn;
                this._isShareConnection = true;
                try
                {
                    conn.RunInTransaction(act);
                }
                finally
                {
                    // The finally restores path mode even when act throws, and it runs before the
                    // using block disposes conn, so SQLiteConn is cleared before conn is disposed
                    // and a later Dispose on this object will not touch it.
                    this.SQLiteConn = null;
                    this._isShareConnection = false;
                }
            }
        }

        public void RunInTransaction(Action<SQLiteConnection> act)
        {
            if (this._isShareConnection)
            {
                this.SQLiteConn.RunInTransaction(act);
            }
            else
                using (var conn = new SQLiteConnection(this.dbPath))
            {
                // Unlike the Action overload, path mode does not lend conn to this object: act
                // receives it as an argument, and calls back into this object inside act open
                // separate connections outside the transaction.
                conn.RunInTransaction(act);
            }
        }

        public bool IntegrityCheck()
        {
            if (this._isShareConnection)
            {
                return this.SQLiteConn.IntegrityCheck();
            }
            else
            using (var conn = new SQLiteConnection(this.dbPath))
            {
                return conn.IntegrityCheck();
            }
        }

        /// <summary>
        /// Takes no table argument; which key is returned is decided entirely by the connection.
        /// </summary>
        public string GetTablePrimaryKey()
        {
            if (this._isShareConnection)
            {
                return this.SQLiteConn.GetTablePrimaryKey();
            }
            else
            using (var conn = new SQLiteConnection(this.dbPath))
            {
                return conn.GetTablePrimaryKey();
            }
        }
    }
}
