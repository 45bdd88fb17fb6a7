/*
 * Runs ADO.NET commands through one DbProviderFactory, chosen by the provider name of the
 * "ConnStr_Read" configuration entry. Every Execute method creates a command from that factory and
 * hands it to PrepareCommand. PrepareCommand opens the connection if needed, attaches any
 * transaction, sets text and type and adds the parameters; the method then runs the command and
 * clears its parameters. The overloads differ in who owns the connection. With a connection string
 * the method creates the connection and closes it itself. With a DbConnection or DbTransaction the
 * caller's connection is used. GetParam builds parameters from the same factory, so commands and
 * parameters belong to one provider.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// Ado.net database helper
    /// </summary>
    public abstract class DbHelper
    {
        /// <summary>
        /// Set once by the static constructor and shared by all methods; it fixes the concrete
        /// connection, command, parameter and adapter types.
        /// </summary>
        private static DbProviderFactory _DbFactory = null;
        /// <summary>
        /// These static fields read configuration at type initialization, so a missing entry makes
        /// the first use of DbHelper fail with a TypeInitializationException.
        /// </summary>
        public static readonly string ConnStr_Read = ConfigurationManager.ConnectionStrings["ConnStr_Read"].ConnectionString;
        public static readonly string ConnStr_Write = ConfigurationManager.ConnectionStrings["ConnStr_Write"].ConnectionString;
        /// <summary>
        /// The provider of the read connection string is used for every factory object, including
        /// commands run against ConnStr_Write.
        /// </summary>
        public static readonly string ProviderName = ConfigurationManager.ConnectionStrings["ConnStr_Read"].ProviderName;

        public static string DBType = ConfigurationManager.AppSettings["DBType"];
        static DbHelper()
        {
            // GetFactory throws when the provider name is not registered, and that also surfaces
            // as a type initialization failure.
            _DbFactory = DbProviderFactories.GetFactory(ProviderName);
        }

        public static DbConnection CreateConnection()
        {
            return _DbFactory.CreateConnection();
        }

        /// <summary>
        /// Gives a parameter a name and type but no value, for callers that set the value or
        /// direction later.
        /// </summary>
        public static DbParameter GetParam(string paramName, DbType type)
        {
            DbParameter p = _DbFactory.CreateParameter();
            p.ParameterName = paramName;
            p.DbType = type;
            return p;
        }

        public static DbParameter GetParam(string paramName, DbType type, object value)
        {
            DbParameter p = _DbFactory.CreateParameter();
            p.ParameterName = paramName;
            p.DbType = type;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// No DbType is set, so the provider infers it from the value. Both null and "" become
        /// DBNull.Value, so an empty string is stored as NULL, while " " is kept as is.
        /// </summary>
        public static DbParameter GetParam(string paramName, object value)
        {
            DbParameter p = _DbFactory.CreateParameter();
            p.ParameterName = paramName;

            if (value == null)
            {
                p.Value = DBNull.Value;
            }
            else if (value.GetType() == typeof(string))
            {
                if (string.IsNullOrEmpty((string)value))
                {
                    p.Value = DBNull.Value;
                }
                else
                {
                    p.Value = value;
                }
            }
            else
            {
                p.Value = value;
            }

            return p;
        }

        /// <summary>
        /// Execute command that doesn't result in a resultset
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns>items count be affected</returns>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            // The using block disposes the connection when the method returns or throws, so it
            // never outlives the call.
            DbCommand cmd = _DbFactory.CreateCommand();

            using (DbConnection conn = _DbFactory.CreateConnection())
            {
                conn.ConnectionString = connectionString;
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                int val = cmd.ExecuteNonQuery();
                // Clearing detaches the parameters from this command, so the same DbParameter
                // objects can be added to another command later. SqlClient, for one, rejects a
                // parameter that still belongs to another command's collection.
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// Execute command with an existing db connection that doesn't result in a resultset
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(DbConnection connection, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // The caller's connection is opened if closed and left open afterwards; closing it is
            // up to the caller.
            DbCommand cmd = _DbFactory.CreateCommand();

            PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// Execute command with an existing db transaction that doesn't result in a resultset
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // Runs on trans.Connection inside the transaction; commit or rollback stays with the
            // caller.
            DbCommand cmd = _DbFactory.CreateCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// Execute command that results in a resultset
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DbDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            // The connection is not in a using block because it must stay open while the caller
            // reads. CommandBehavior.CloseConnection closes it when the returned reader is closed,
            // so the caller must close or dispose the reader.
            DbCommand cmd = _DbFactory.CreateCommand();
            DbConnection conn = _DbFactory.CreateConnection();
            conn.ConnectionString = connectionString;
            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                DbDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                // On failure no reader exists that could close the connection, so it is closed
                // here before the exception is rethrown.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// Execute command that results in a resultset
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DbDataReader ExecuteReader(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            DbCommand cmd = _DbFactory.CreateCommand();
            try
            {
                PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
                // With Default behavior, closing the reader leaves the transaction's connection
                // open for more commands in the same transaction.
                DbDataReader rdr = cmd.ExecuteReader(CommandBehavior.Default);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                // A failure closes the transaction's connection, so the caller's transaction
                // cannot be used after this exception.
                trans.Connection.Close();
                throw;
            }
        }

        /// <summary>
        /// Execute command that results in a resultset
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DbDataReader ExecuteReader(DbConnection connection, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            DbCommand cmd = _DbFactory.CreateCommand();
            try
            {
                PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
                // The connection belongs to the caller, yet CloseConnection makes closing the
                // reader close it too, and a failure closes it at once.
                DbDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// Execute command that results in a single value
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            DbCommand cmd = _DbFactory.CreateCommand();
            using (DbConnection connection = CreateConnection())
            {
                // The connection lives only for this call. ExecuteScalar returns the first column
                // of the first row, null when there are no rows, and DBNull.Value for a NULL
                // value.
                connection.ConnectionString = connectionString;
                PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// Execute command with a connection that results in a single value
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static object ExecuteScalar(DbConnection connection, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            DbCommand cmd = _DbFactory.CreateCommand();
            // The caller's connection is opened if needed and left open.
            PrepareCommand(cmd, connection, null, cmdType, cmdText, commandParameters);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// Execute command with a transaction that results in a single value
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {

            DbCommand cmd = _DbFactory.CreateCommand();
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return val;
        }

        private static void PrepareCommand(DbCommand cmd, DbConnection conn, DbTransaction trans, CommandType cmdType, string cmdText, DbParameter[] cmdParms)
        {
            // Only a closed connection is opened, so a connection the caller or a transaction
            // already opened is reused as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            // The transaction overloads pass trans.Connection as conn, so the command's connection
            // and transaction always match.
            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            // A null array, as when a caller passes null explicitly for the params argument, adds
            // no parameters; calling with no arguments gives an empty array.
            if (cmdParms != null)
            {
                foreach (DbParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }

        /// <summary>
        /// Execute command that results in a resultset
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string connectionString, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            // Fill loads all result sets into the DataSet, one table per result set, so the
            // connection is not needed once the method returns.
            DbConnection conn = _DbFactory.CreateConnection();
            conn.ConnectionString = connectionString;
            DbCommand cmd = _DbFactory.CreateCommand();
            DataSet ds = new DataSet();

            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                DbDataAdapter dbadapter = _DbFactory.CreateDataAdapter();
                // CommandTimeout is in seconds, so queries may run up to five minutes instead of
                // the provider's default.
                cmd.CommandTimeout = 300;
                dbadapter.SelectCommand = cmd;
                dbadapter.Fill(ds);
                cmd.Parameters.Clear();
                // The connection is closed both on success and in the catch, since the DataSet
                // needs no open connection.
                conn.Close();
                return ds;
            }
            catch
            {
                conn.Close();
                throw;
            }

        }

        /// <summary>
        /// Execute command that results in a resultset
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            DbCommand cmd = _DbFactory.CreateCommand();
            DataSet ds = new DataSet();
            // The caller's connection is opened if needed and left open, on success and on
            // failure.
            PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
            DbDataAdapter dbadapter = _DbFactory.CreateDataAdapter();
            cmd.CommandTimeout = 300;
            dbadapter.SelectCommand = cmd;
            dbadapter.Fill(ds);
            cmd.Parameters.Clear();

            return ds;
        }

        /// <summary>
        /// Execute command that results in a resultset
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="commandType"></param>
        /// <param name="commandText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] commandParameters)
        {
            DbCommand cmd = _DbFactory.CreateCommand();
            DataSet ds = new DataSet();
            // Fills inside the caller's transaction. Unlike ExecuteReader with a transaction, a
            // failure here leaves the connection open.
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            DbDataAdapter dbadapter = _DbFactory.CreateDataAdapter();
            cmd.CommandTimeout = 300;
            dbadapter.SelectCommand = cmd;
            dbadapter.Fill(ds);
            cmd.Parameters.Clear();
            
            return ds;
        }
    }
}
