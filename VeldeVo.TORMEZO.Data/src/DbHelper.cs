using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;


namespace VeldeVo.TORMEZO.Data
{
    public class DbHelper
    {
        /// <summary>
        /// This is the connection string used by overloads that take none, and by the connStr
        /// overloads when their argument is null or empty.
        /// </summary>
        protected string _MainConnStr;
        protected string _ProviderName;
        /// <summary>
        /// Only the two-argument constructor sets this field. With the parameterless constructor it
        /// stays null, and any member that calls it throws NullReferenceException.
        /// </summary>
        protected DbProviderFactory _DbFactory;

        public DbHelper()
        {
            Debug.Assert(true, "不应该用到该构造函数！");
        }

        public DbHelper( string DbProvider, string DbConnectionString)
        {
            _MainConnStr =  DbConnectionString;
            _ProviderName = DbProvider;
            // GetFactory throws ArgumentException when no provider is registered under that
            // invariant name, so construction fails immediately rather than at first use.
            _DbFactory = DbProviderFactories.GetFactory(_ProviderName);
        }

        public string ConnectionString
        {
            get { return _MainConnStr; }
        }

        /// <summary>
        /// Unlike the Execute overloads, this returns an already opened connection that the caller
        /// owns and must dispose. A null or empty strMain selects the default connection string.
        /// </summary>
        public DbConnection CreateConnection(string strMain = null)
        {
            DbConnection conn = _DbFactory.CreateConnection();
            if (string.IsNullOrEmpty(strMain))
                conn.ConnectionString = _MainConnStr;
            else
                conn.ConnectionString = strMain;

            conn.Open();

            return conn;
        }
        
        /// <summary>
        /// Maps a CLR type to DbType by matching the type name against enum member names, ignoring
        /// case. Int32 maps to DbType.Int32, Byte[] to DbType.Binary, and a type whose name is not
        /// a DbType member falls back to DbType.String.
        /// </summary>
        static private DbType GetDbType(Type type)
        {
            string typeName = type.Name;
            DbType dbType = DbType.String;
            // The Name of a byte array type is "Byte[]", which matches no DbType member, so it is
            // handled before Enum.Parse.
            if (type == typeof(byte[]))
                return DbType.Binary;
            try
            {
                // Enum.Parse throws ArgumentException for names such as "DBNull" or a user class
                // name, and the empty catch turns that into the String default.
                dbType = (DbType)Enum.Parse(typeof(DbType), typeName, true);
            }
            catch (Exception)
            {
            }
            return dbType;
        }

        public DbParameter GetParam2(string paramName, object obj)
        {
            DbParameter param = _DbFactory.CreateParameter();

            param.ParameterName = paramName;
            // obj must not be null, because its runtime type picks the DbType. A string gives
            // DbType.String, an int gives DbType.Int32, a long gives DbType.Int64, and
            // DBNull.Value falls back to DbType.String.
            param.DbType = GetDbType(obj.GetType());
            param.Value = obj;
            return param;
        }


        /// <summary>
        /// 创建一个参数
        /// </summary>
        /// <param name="paramName">命名</param>
        /// <param name="type">数据库类型</param>
        /// <returns></returns>
        public DbParameter GetParam(string paramName, System.Data.DbType type)
        {
            DbParameter param = _DbFactory.CreateParameter();

            param.ParameterName = paramName;
            param.DbType = type;
            return param;
        }


        public DbParameter GetParam(string paramName, System.Data.DbType type, object value)
        {
            // The typed parameter is built first and then given its value, so the DbType comes
            // from the caller instead of being inferred as in GetParam2.
            DbParameter param = GetParam(paramName, type);
            param.Value = value;
            return param;
        }


        public int AttachDatabase(DbConnection conn, string businessDb, string aliasName)
        {
            // A SQLiteCommand is built directly rather than through the factory. conn must
            // therefore be an open SQLiteConnection: any other connection type fails the cast with
            // InvalidCastException.
            DbCommand mCmd = new SQLiteCommand((SQLiteConnection)conn);
            // The file path is bound as @businessDb, while aliasName goes into the text as the
            // schema name and so must be a valid SQLite identifier. The attachment lasts only as
            // long as this connection.
            mCmd.CommandText = "ATTACH Database @businessDb AS " + aliasName;
            mCmd.Parameters.Add(new SQLiteParameter("@businessDb", businessDb));

            return mCmd.ExecuteNonQuery();

        }


        /// <summary>
        /// 执行一条SQL命令，返回受影响的行数。
        /// </summary>
        /// <param name="cmdType">SQL命令类型(存储过程, T-SQL语句等)</param>
        /// <param name="cmdText">存储过程名称或T-SQL命令行</param>
        /// <param name="connStr">数据库连接字符串，为空时使用默认连接字符串</param>
        /// <param name="commandParameters">执行命令所用参数的集合</param>
        /// <returns>返回受影响的行数</returns>
        public int ExecuteNonQuery(CommandType cmdType, string cmdText, string connStr, params DbParameter[] commandParameters)
        {
            // Each call gets a fresh connection: PrepareCommand opens it and the using block
            // closes it, so nothing, including a transaction or an attached database, carries over
            // between calls.
            using (DbConnection conn = _DbFactory.CreateConnection())
            {
                if (string.IsNullOrEmpty(connStr))
                    conn.ConnectionString = _MainConnStr;
                else
                    conn.ConnectionString = connStr;
                using (DbCommand cmd = _DbFactory.CreateCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    return cmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// 执行一条SQL命令，返回受影响的行数。
        /// </summary>
        /// <param name="cmdType">SQL命令类型(存储过程, T-SQL语句等)</param>
        /// <param name="cmdText">存储过程名称或T-SQL命令行</param>
        /// <param name="timeout">命令超时时间</param>
        /// <param name="commandParameters">执行命令所用参数的集合</param>
        /// <returns>返回受影响的行数</returns>
        public int ExecuteNonQuery(CommandType cmdType, string cmdText, int timeout, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _DbFactory.CreateConnection())
            {
                
                    // This overload always uses the default connection string; only the command
                    // timeout, in seconds, can be set.
                    conn.ConnectionString = _MainConnStr;
                
                using (DbCommand cmd = _DbFactory.CreateCommand())
                {
                    cmd.CommandTimeout = timeout;
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    return cmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// 在事务中执行一条SQL命令，返回受影响的行数。
        /// </summary>
        /// <param name="trans">数据库事务</param>
        /// <param name="cmdType">SQL命令类型(存储过程, T-SQL语句等)</param>
        /// <param name="cmdText">存储过程名称或T-SQL命令行</param>
        /// <param name="commandParameters">执行命令所用参数的集合</param>
        /// <returns>返回受影响的行数</returns>
        public int ExecuteNonQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _DbFactory.CreateCommand())
            {
                // The command runs on the transaction's own connection and is enlisted in it.
                // Committing or rolling back stays with the caller.
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
                return cmd.ExecuteNonQuery();
            }
      
        }

        public int ExecuteNonQuery(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // conn.CreateCommand ties the command to this connection, which is opened if it was
            // closed and left open afterwards for the caller.
            using (DbCommand cmd = conn.CreateCommand())
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                return cmd.ExecuteNonQuery();
            }
        }


        public DbDataReader ExecuteReader(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                // CommandBehavior.Default leaves the connection open when the reader is closed, so
                // the caller must close both.
                return cmd.ExecuteReader(CommandBehavior.Default);
            }

        }


        #region ExecuteReader
        /// <summary>
        /// 在事务中执行一条返回结果集的命令。
        /// </summary>
        /// <param name="tran">数据库事务</param>
        /// <param name="cmdType">命令类型(存储过程, 文本, 等等.)</param>
        /// <param name="cmdText">存储过程名称或者T-SQL命令行, 例如 Select * from Products</param>
        /// <param name="commandParameters">执行命令所用参数的集合</param>
        /// <returns>包含结果的读取器</returns>
        public DbDataReader ExecuteReader(DbTransaction tran, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _DbFactory.CreateCommand())
            {

                // The reader reads inside the caller's transaction, and the transaction's
                // connection stays open after the reader is closed.
                PrepareCommand(cmd, tran.Connection, tran, cmdType, cmdText, commandParameters);

                return cmd.ExecuteReader(CommandBehavior.Default);
            }

        }


        public DbDataReader ExecuteReader(CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            // The connection is not in a using block because it must outlive this method.
            // CloseConnection makes closing the returned reader close the connection, and if
            // preparation or execution throws, the connection is disposed here before the
            // exception is rethrown.
            DbConnection conn = _DbFactory.CreateConnection();
            conn.ConnectionString = _MainConnStr;
            using (DbCommand cmd = _DbFactory.CreateCommand())
            {

                DbDataReader val;
                try
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    val = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch
                {
                    conn.Dispose();
                    throw;
                }

                return val;
            }

        }

        #endregion

        #region ExecuteScalar

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        /// <param name="cmdText">T-SQL命令行</param>
        /// <returns>返回查询结果</returns>
        public object ExecuteScalar(string cmdText)
        {
            using (DbConnection conn = _DbFactory.CreateConnection())
            {
                conn.ConnectionString = _MainConnStr;
                using (DbCommand cmd = _DbFactory.CreateCommand())
                {
                    DbParameter[] commandParameters = null;
                    PrepareCommand(cmd, conn, null, CommandType.Text, cmdText, commandParameters);
                    return cmd.ExecuteScalar();
                }
            }

        }




        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// 例如：Object obj = ExecuteScalar(CommandType.Text, "select count(*) from emp where sal>@sal and comm>@comm;",GetParam("@sal",DbType.Decimal,1500),GetParam("@comm",DbType.Decimal,200));
        /// </summary>
        /// <param name="cmdType">SQL命令类型(存储过程, T-SQL语句等)</param>
        /// <param name="cmdText">存储过程名称或T-SQL命令行</param>
        /// <param name="commandParameters">执行命令所用参数的集合</param>
        /// <returns>返回查询结果</returns>
        public object ExecuteScalar(CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _DbFactory.CreateConnection())
            {
                conn.ConnectionString = _MainConnStr;
                using (DbCommand cmd = _DbFactory.CreateCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    return cmd.ExecuteScalar();
                }
            }

        }

        public object ExecuteScalar(CommandType cmdType, string cmdText, string  connStr, params DbParameter[] commandParameters)
        {
            using (DbConnection conn = _DbFactory.CreateConnection())
            {
                if (string.IsNullOrEmpty(connStr))
                    conn.ConnectionString = _MainConnStr;
                else
                    conn.ConnectionString = connStr;
                using (DbCommand cmd = _DbFactory.CreateCommand())
                {
                    PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                    return cmd.ExecuteScalar();
                }
            }

        }

        public object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = _DbFactory.CreateCommand())
            {
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
                object retval = cmd.ExecuteScalar();
                // Parameters are cleared after the scalar is read, which detaches the caller's
                // DbParameter objects from this command's collection.
                cmd.Parameters.Clear();
                return retval;
            }

        }


        public object ExecuteScalar(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                object retval = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return retval;
            }

        }


        #endregion



        #region PrepareCommand
        /// <summary>
        /// 为执行命令准备参数
        /// </summary>
        /// <param name="cmd">SqlCommand 命令</param>
        /// <param name="conn">已经存在的数据库连接</param>
        /// <param name="trans">数据库事物处理</param>
        /// <param name="cmdType">SqlCommand命令类型 (存储过程, T-SQL语句, 等等) </param>
        /// <param name="cmdText">Command text，T-SQL语句 例如 Select * from Products</param>
        /// <param name="cmdParms">返回带参数的命令</param>
        private void PrepareCommand(DbCommand cmd, DbConnection conn, DbTransaction trans, CommandType cmdType, string cmdText, DbParameter[] cmdParms)
        {

            // Opening here lets callers pass a closed connection. One that is already open, such
            // as a transaction's connection, is used as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            // The transaction is attached only when one is given, and it must belong to conn. The
            // transaction overloads ensure this by passing trans.Connection as conn.
            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;
            // Parameters are added in array order, and a null array adds none.
            if (cmdParms != null)
            {
                foreach (DbParameter parameter in cmdParms)
                    cmd.Parameters.Add(parameter);
            }
        }
        #endregion


        #region ExecuteDataSet
        /// <summary>
        /// 构造一个数据集合
        /// </summary>
        public DataSet ExecuteDataSet(CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // The adapter fills one DataTable per result set the command returns. PrepareCommand
            // opens the connection, and the using block disposes it when Fill has finished.
            using (DbConnection connection = _DbFactory.CreateConnection())
            {
                connection.ConnectionString = _MainConnStr;
                try
                {
                    using (DbCommand command = _DbFactory.CreateCommand())
                    {
                        DataSet ds = new DataSet();
                        PrepareCommand(command, connection, null, cmdType, cmdText, commandParameters);
                        DbDataAdapter adapter = _DbFactory.CreateDataAdapter();
                        // The 300-second timeout is set after PrepareCommand but before Fill, so
                        // it applies to the query that Fill runs.
                        command.CommandTimeout = 300;
                        adapter.SelectCommand = command;
                        adapter.Fill(ds);
                        return ds;

                    }

                }
                catch (DbException e)
                {
                    throw e;
                }

            }
        }

        /// <summary>
        /// 构造一个数据集合
        /// </summary>
        public DataSet ExecuteDataSet(DbTransaction tran, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand command = _DbFactory.CreateCommand())
            {
                try
                {
                    DataSet ds = new DataSet();
                    PrepareCommand(command, tran.Connection, tran, cmdType, cmdText, commandParameters);
                    DbDataAdapter adapter = _DbFactory.CreateDataAdapter();
                    command.CommandTimeout = 300;
                    adapter.SelectCommand = command;
                    adapter.Fill(ds);
                    return ds;
                }
                catch (DbException e)
                {
                    throw e;
                }
            }
        }


        public DataSet ExecuteDataSet(CommandType cmdType, string cmdText, string strConn, params DbParameter[] commandParameters)
        {
            using (DbConnection connection = _DbFactory.CreateConnection())
            {
                try
                {
                    // strConn is used exactly as given, with no fallback to the default connection
                    // string, unlike the connStr overloads of ExecuteNonQuery and ExecuteScalar.
                    connection.ConnectionString = strConn;
                    using (DbCommand command = _DbFactory.CreateCommand())
                    {
                        DataSet ds = new DataSet();
                        PrepareCommand(command, connection, null, cmdType, cmdText, commandParameters);
                        DbDataAdapter adapter = _DbFactory.CreateDataAdapter();
                        command.CommandTimeout = 300;
                        adapter.SelectCommand = command;
                        adapter.Fill(ds);
                        return ds;

                    }

                }
                catch (DbException e)
                {
                    throw e;
                }

            }
        }


        public DataSet ExecuteDataSet(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            using (DbCommand command = _DbFactory.CreateCommand())
            {
                try
                {
                    DataSet ds = new DataSet();
                    // The caller's connection is opened here if needed and stays open after Fill.
                    PrepareCommand(command, conn, null, cmdType, cmdText, commandParameters);
                    DbDataAdapter adapter = _DbFactory.CreateDataAdapter();
                    command.CommandTimeout = 300;
                    adapter.SelectCommand = command;
                    adapter.Fill(ds);
                    return ds;
                }
                catch (DbException e)
                {
                    throw e;
                }
            }
        }


        #endregion


        /// <summary>
        /// 判断表是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
       public bool IsExist(string tableName)
        {
            // Both sides are lower-cased, so 'ModelPin' and 'modelpin' both match. Only entries of
            // type 'table' in the main schema's sqlite_master are counted, so a view gives false.
            // tableName must not be null, because ToLower is called on it.
            string countSql
                = "SELECT COUNT(*) FROM sqlite_master where type = 'table' and lower(name) = @tableName";
            object result = ExecuteScalar(CommandType.Text, countSql, GetParam2("@tableName", tableName.ToLower()));
            // COUNT(*) comes back as a 64-bit integer. SQLite table names are unique per schema
            // regardless of case, so the count is 0 or 1.
            return  Convert.ToInt16(result) == 1;
        }




        /// <summary>
        /// 设置同步
        /// </summary>
        /// <param name="dbSynchronous"></param>
        public void SetSynchronous(DBSynchronous dbSynchronous)
       {
           var sql = string.Format("PRAGMA synchronous =  {0}", dbSynchronous);
           ExecuteScalar(sql);
       }




        /// <summary>
        /// 设置缓存大小
        /// </summary>
        /// <param name="dbCacheSize"></param>
        public void SetCacheSize(DBCacheSize dbCacheSize)
        {
            var sql = string.Format("PRAGMA cache_size  =  {0}", (int)dbCacheSize);
            ExecuteScalar(sql);
        }
    }




}
