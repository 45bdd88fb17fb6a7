/*
 * Wraps ADO.NET access to one password-protected SQLite file. The constructor builds a connection
 * string from the file path and a password constant, and resolves the provider factory that later
 * supplies connections, commands, parameters and adapters. Each Execute* family has overloads that
 * work in one of three ways: they open and dispose their own connection (from the main string or a
 * supplied one), run on a caller's connection, or join a caller's transaction. Every Execute*
 * overload goes through PrepareCommand, which opens the connection if needed and binds the text,
 * type, transaction and parameters. AttachDatabase, DetachDatabase and IsExist build
 * SQLite-specific statements on top of this.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.Common;
using VeldeVo.Common.LogHelper;
using VeldeVo.ZL.Entity;
using SQLite.CodeFirst;

namespace VeldeVo.ZL.DBSqlite.DbHelper
{
    /// <summary>
    /// 数据库访问帮助类
    /// 描述：提供数据库操作帮助方法。
    /// </summary>
    internal class DbHelper
    {
        /// <summary>
        /// The factory is resolved from this provider name once per instance in the constructor,
        /// and it creates nearly every ADO.NET object used below.
        /// </summary>
        public static readonly string PROVIDER_NAME = DbProviderNames.Sqlite;

        #region 私有成员
        /// <summary>主连接字符串
        /// </summary>
        protected string _mainConnStr;

        /// <summary>提供程序名称
        /// </summary>
        protected string _providerName;

        /// <summary>数据库连接工厂
        /// </summary>
        protected DbProviderFactory _dbFactory;

        #endregion

        #region 构造函数（DbHelper）
        /// <summary>构造函数
        /// </summary>
        public DbHelper(string dbFile)
        {
            try
            {
                // The connection string holds both the file path and a password from a shared
                // constant, so every connection built from _mainConnStr opens the file with that
                // password. A connection string passed to the overloads below must carry its own
                // password.
                SQLiteConnectionStringBuilder cb = new SQLiteConnectionStringBuilder()
                {
                    DataSource = dbFile,
                    Password = ZLWork3_PackGlobal.CONST_SQLITE_PASSWORD,
                };
                _mainConnStr = cb.ConnectionString;

                _providerName = PROVIDER_NAME;
                // GetFactory throws if this provider name is not registered with
                // DbProviderFactories, and that failure, like a builder failure, lands in the
                // catch below.
                _dbFactory = DbProviderFactories.GetFactory(_providerName);
            }
            catch (Exception ex)
            {
                // Failures are logged through the AddCurrentLogInfo extension and then rewrapped
                // with a message naming this constructor, so the real cause is in InnerException.
                ex.AddCurrentLogInfo();
                throw new Exception("VeldeVo.ZL.DbHelperSqlite.DbHelper.DbHelper", ex);
            }
        }
        #endregion

        #region 创建连接对象（CreateConnection）
        /// <summary>创建连接对象
        /// </summary>
        public DbConnection CreateConnection(string strMain = null)
        {
            // Unlike the Execute* helpers, this returns an already open connection that the caller
            // owns and must dispose. A null or empty strMain selects the main connection string.
            DbConnection conn = _dbFactory.CreateConnection();
            if (string.IsNullOrEmpty(strMain))
                conn.ConnectionString = _mainConnStr;
            else
                conn.ConnectionString = strMain;
            conn.Open();

            return conn;
        }
        #endregion


        #region 数据库表 公用方法

        #region 获取字段类型（GetDbType）
        /// <summary>转换参数类型
        /// 描述：将System类型转换为DbType类型
        /// </summary>
        private static DbType GetDbType(Type type)
        {
            // Maps a CLR type to a DbType by matching its short name against DbType member names,
            // ignoring case. For example, Int32 gives DbType.Int32 and Guid gives DbType.Guid,
            // while a name with no DbType member, such as TimeSpan, falls back to String.
            string sTypeName = type.Name;
            DbType sDbType = DbType.String;
            // byte[] is checked first because its name, Byte[], matches no DbType member and would
            // otherwise fall back to String.
            if (type == typeof(byte[]))
                return DbType.Binary;

            try
            {
                // Enum.Parse throws for a name it cannot match, and the empty catch turns that
                // into the String default set above.
                sDbType = (DbType)Enum.Parse(typeof(DbType), sTypeName, true);
            }
            catch (Exception) { }

            return sDbType;
        }
        #endregion


        #region 生成参数（GetParam）
        /// <summary>获取参数，传入参数类型将会成为参数的类型
        /// </summary>
        public DbParameter GetParam2(string paramName, object obj)
        {
            DbParameter param = _dbFactory.CreateParameter();
            param.ParameterName = paramName;
            // obj must not be null, because its runtime type picks the DbType. DBNull.Value is
            // accepted, but its type name matches nothing, so it yields DbType.String.
            param.DbType = GetDbType(obj.GetType());
            param.Value = obj;

            return param;
        }

        /// <summary>获取参数
        /// </summary>
        public DbParameter GetParam(string paramName, DbType type)
        {
            // Creates a typed parameter with no value. Callers either set Value later or use the
            // three-argument overload, which builds on this one.
            DbParameter param = _dbFactory.CreateParameter();
            param.ParameterName = paramName;
            param.DbType = type;
            return param;
        }

        /// <summary>生成参数
        /// </summary>
        public DbParameter GetParam(string paramName, DbType type, object value)
        {
            DbParameter param = GetParam(paramName, type);
            param.Value = value;
            return param;
        }
        #endregion

        #endregion

        #region 添加/移除数据库（AttachDatabase / DetachDatabase）
        //ATTACH DATABASE 'DatabaseFilename' AS 'Alias-Name';
        /// <summary>增加数据库
        /// </summary>
        public int AttachDatabase(DbConnection conn, string businessDb, string aliasName)
        {
            // The cast requires a System.Data.SQLite connection; any other DbConnection throws
            // InvalidCastException here.
            DbCommand cmd = new SQLiteCommand((SQLiteConnection)conn);
            // The file path is bound as a parameter, but the alias is spliced into the text,
            // because SQLite takes an expression for the file and an identifier for the schema
            // name. The attachment lasts only for this connection, so queries that use the alias
            // and the matching DetachDatabase must run on the same conn.
            cmd.CommandText = "ATTACH DATABASE @businessDb AS " + aliasName;
            cmd.Parameters.Add(GetParam("@businessDb", DbType.String, businessDb));

            return cmd.ExecuteNonQuery();
        }

        //DETACH DATABASE 'Alias-Name';
        /// <summary>移除数据库
        /// </summary>
        public int DetachDatabase(DbConnection conn, string aliasName)
        {
            DbCommand cmd = new SQLiteCommand((SQLiteConnection)conn);
            // Must run on the same connection that attached aliasName; the alias goes into the
            // statement text exactly as given.
            cmd.CommandText = "DETACH DATABASE " + aliasName;

            return cmd.ExecuteNonQuery();
        }
        #endregion


        #region ExecuteNonQuery

        /// <summary>执行sql命令,返回行数
        /// </summary>
        public int ExecuteNonQuery(CommandType cmdType, string cmdText, string connStr, params DbParameter[] commandParameters)
        {
            // Builds a private connection that the using block disposes after the command has run.
            // A null or empty connStr falls back to the main string, and PrepareCommand does the
            // actual Open.
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                if (string.IsNullOrEmpty(connStr))
                    conn.ConnectionString = _mainConnStr;
                else
                    conn.ConnectionString = connStr;


                using (DbCommand cmd = _dbFactory.CreateCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                    int result = cmd.ExecuteNonQuery();

                    return result;
                }
            }
        }

        /// <summary>执行sql命令，可设置执行超时时间，返回行数
        /// </summary>
        public int ExecuteNonQuery(CommandType cmdType, string cmdText, int timeout, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                // This overload always uses the main connection string. The timeout is in seconds
                // and is set before the command runs.
                conn.ConnectionString = _mainConnStr;

                using (DbCommand cmd = _dbFactory.CreateCommand())
                {
                    cmd.CommandTimeout = timeout;

                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                    int result = cmd.ExecuteNonQuery();

                    return result;
                }
            }
        }

        /// <summary>执行事务中的SQL命令，返回行数
        /// </summary>
        public int ExecuteNonQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _dbFactory.CreateCommand())
            {
                // Runs on the transaction's own connection and leaves both open; committing or
                // rolling back, and closing, stay with the caller.
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);

                int result = cmd.ExecuteNonQuery();

                return result;
            }
        }

        /// <summary>使用指定的数据库连接执行SQL命令，返回行数
        /// </summary>
        public int ExecuteNonQuery(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // PrepareCommand opens the caller's connection if it is closed and leaves it open
            // afterwards; only the command is disposed here.
            using (DbCommand cmd = conn.CreateCommand())
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                int result = cmd.ExecuteNonQuery();

                return result;
            }
        }
        #endregion

        #region ExecuteReader

        /// <summary>使用执行的数据库连接执行sql命令,返回 数据表
        /// </summary>
        public DbDataReader ExecuteReader(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // Returns a reader over the caller's connection. With CommandBehavior.Default, closing
            // the reader does not close conn, so the caller must dispose both.
            using (DbCommand cmd = conn.CreateCommand())
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                DbDataReader dr = cmd.ExecuteReader(CommandBehavior.Default);

                return dr;
            }
        }

        /// <summary>执行查询的SQL命令，返回 数据表
        /// </summary>
        public DbDataReader ExecuteReader(DbTransaction tran, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _dbFactory.CreateCommand())
            {
                // Executes inside tran on its connection; closing the reader and the connection is
                // left to the caller.
                PrepareCommand(cmd, tran.Connection, tran, cmdType, cmdText, commandParameters);

                DbDataReader dr = cmd.ExecuteReader(CommandBehavior.Default);

                return dr;
            }
        }

        /// <summary>执行sql命令,返回 数据表
        /// </summary>
        public DbDataReader ExecuteReader(CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // This connection is deliberately not in a using block, because ownership passes to
            // the returned reader.
            DbConnection conn = _dbFactory.CreateConnection();
            conn.ConnectionString = _mainConnStr;

            using (DbCommand cmd = _dbFactory.CreateCommand())
            {
                DbDataReader dr;
                try
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                    // CloseConnection ties the connection's lifetime to the reader, so disposing
                    // the reader also closes the connection that PrepareCommand opened.
                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    // If opening or executing fails, there is no reader to close the connection,
                    // so it is disposed here before the exception is rethrown.
                    conn.Dispose();
                    throw;
                }

                return dr;
            }
        }
        #endregion

        #region ExecuteScalar

        /// <summary>执行查询语句，返回第一条记录的第一个字段
        /// </summary>
        public object ExecuteScalar(string cmdText)
        {
            // Runs plain text with no parameters on a private main connection. ExecuteScalar
            // yields null when no row comes back and DBNull.Value when the first column is SQL
            // NULL; the PackBaseInfo getters in ProjectDbHelper and TemplateDbHelper handle both.
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                conn.ConnectionString = _mainConnStr;

                using (DbCommand cmd = _dbFactory.CreateCommand())
                {
                    // Passing null as the parameter array makes PrepareCommand skip its parameter
                    // loop.
                    PrepareCommand(cmd, conn, null, CommandType.Text, cmdText, null);

                    object obj = cmd.ExecuteScalar();

                    return obj;
                }
            }
        }

        /// <summary>执行sql命令，返回首行首列
        /// </summary>
        public object ExecuteScalar(CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                conn.ConnectionString = _mainConnStr;

                using (DbCommand cmd = _dbFactory.CreateCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                    object obj = cmd.ExecuteScalar();

                    return obj;
                }
            }
        }

        /// <summary>使用指定的连接字符串执行sql命令，返回首行首列
        /// </summary>
        public object ExecuteScalar(CommandType cmdType, string cmdText, string connStr, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                // A null or empty connStr falls back to the main connection string, the same rule
                // as the matching ExecuteNonQuery overload.
                if (string.IsNullOrEmpty(connStr))
                    conn.ConnectionString = _mainConnStr;
                else
                    conn.ConnectionString = connStr;

                using (DbCommand cmd = _dbFactory.CreateCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                    object obj = cmd.ExecuteScalar();

                    return obj;
                }
            }
        }

        /// <summary>执行命令并返回结果的第一行第一列,返回object
        /// </summary>
        public object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _dbFactory.CreateCommand())
            {
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);

                object obj = cmd.ExecuteScalar();
                // Clearing the collection after execution detaches the caller's DbParameter
                // objects from this command before it is disposed.
                cmd.Parameters.Clear();

                return obj;
            }
        }

        /// <summary>执行命令并返回结果的第一行第一列,返回object
        /// </summary>
        public object ExecuteScalar(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();

                return obj;
            }
        }
        #endregion

        #region PrepareCommand
        /// <summary>设置执行SQL的准备工作
        /// </summary>
        private void PrepareCommand(DbCommand cmd, DbConnection conn, DbTransaction trans, CommandType cmdType, string cmdText, DbParameter[] cmdParms)
        {
            // Open is skipped for a connection that is already open, so caller-supplied and
            // transaction connections are reused as they are. A closed connection is opened here,
            // and closing it is left to whoever owns it.
            if (conn.State != ConnectionState.Open)
                conn.Open();


            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            // A null transaction leaves the command's Transaction untouched; every overload that
            // takes no transaction passes null.
            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            // An overload called with no parameters passes an empty params array, not null; null
            // only arrives here from the parameterless ExecuteScalar.
            if (cmdParms != null)
            {
                foreach (DbParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }
        #endregion

        #region ExecuteDataSet

        /// <summary>用户查询方法 返回数据集DataSet
        /// </summary>
        public DataSet ExecuteDataSet(CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                conn.ConnectionString = _mainConnStr;

                try
                {
                    using (DbCommand cmd = _dbFactory.CreateCommand())
                    {
                        DataSet ds = new DataSet();
                        PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                        // The adapter fills one DataTable per result set. Fill runs on the
                        // connection PrepareCommand already opened, and the using block closes
                        // that connection afterwards.
                        DbDataAdapter adapter = _dbFactory.CreateDataAdapter();
                        // The 300-second timeout is set after PrepareCommand but still before Fill
                        // executes the query, so it applies.
                        cmd.CommandTimeout = 300;
                        adapter.SelectCommand = cmd;
                        adapter.Fill(ds);

                        return ds;
                    }
                }
                catch (DbException ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>用户查询方法 返回数据集DataSet
        /// </summary>
        public DataSet ExecuteDataSet(DbTransaction tran, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _dbFactory.CreateCommand())
            {
                try
                {
                    DataSet ds = new DataSet();
                    // Runs inside tran on its connection, which stays open for the caller.
                    PrepareCommand(cmd, tran.Connection, tran, cmdType, cmdText, commandParameters);

                    DbDataAdapter adapter = _dbFactory.CreateDataAdapter();
                    cmd.CommandTimeout = 300;
                    adapter.SelectCommand = cmd;
                    adapter.Fill(ds);

                    return ds;
                }
                catch (DbException ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>用户查询方法 返回数据集DataSet
        /// </summary>
        public DataSet ExecuteDataSet(CommandType cmdType, string cmdText, string strConn, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _dbFactory.CreateConnection())
            {
                try
                {
                    // strConn is used as given, with no fallback to the main string, so it must
                    // name the file and any password itself.
                    conn.ConnectionString = strConn;

                    using (DbCommand cmd = _dbFactory.CreateCommand())
                    {
                        DataSet ds = new DataSet();
                        PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                        DbDataAdapter adapter = _dbFactory.CreateDataAdapter();
                        cmd.CommandTimeout = 300;
                        adapter.SelectCommand = cmd;
                        adapter.Fill(ds);

                        return ds;
                    }
                }
                catch (DbException ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>用户查询方法 返回数据集DataSet
        /// </summary>
        public DataSet ExecuteDataSet(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _dbFactory.CreateCommand())
            {
                try
                {
                    DataSet ds = new DataSet();
                    // Uses the caller's connection, opening it if it is closed and leaving it open
                    // afterwards.
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                    DbDataAdapter adapter = _dbFactory.CreateDataAdapter();
                    cmd.CommandTimeout = 300;
                    adapter.SelectCommand = cmd;
                    adapter.Fill(ds);

                    return ds;
                }
                catch (DbException ex)
                {
                    throw ex;
                }
            }
        }
        #endregion



        #region IsExist
        /// <summary>查询指定表名是否存在
        /// </summary>
        public bool IsExist(string tableName)
        {
            // sqlite_master lists every schema object, and filtering on type 'table' leaves out
            // indexes, views and triggers. SQLite's LIKE compares ASCII letters
            // case-insensitively, so the lower-cased name still matches a mixed-case table.
            string strSql = @"SELECT COUNT(*) AS TOTALCOUNT FROM sqlite_master WHERE type = 'table' AND tbl_name LIKE @tableName";
            object obj = ExecuteScalar(CommandType.Text, strSql, GetParam("@tableName", DbType.String, tableName.ToLower()));

            // Returns true only when exactly one table matches; Convert.ToInt16 narrows the COUNT
            // value before the comparison.
            return Convert.ToInt16(obj) == 1;
        }

        /// <summary>查询指定表的指定字段是否存在
        /// </summary>
        public bool IsExist(string tableName, string fieldName)
        {
            using (DbConnection conn = this.CreateConnection())
            {

                // GetSchema("Columns") returns one row per table column, including TABLE_NAME and
                // COLUMN_NAME. Select filters those rows in memory, and Any reports whether at
                // least one row matched.
                DataTable dt = conn.GetSchema("Columns");
                return dt.Select(string.Format("TABLE_NAME = '{0}' AND COLUMN_NAME = '{1}'", tableName, fieldName)).Any();
            }
        }
        #endregion

    }
}
