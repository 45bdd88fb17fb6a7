/*
 * Keeps one database connection open for the object's lifetime, so temporary tables created on it
 * stay visible to the later inserts and queries that run on that same connection through the
 * helper. The constructor opens the connection and wraps it in a DbTranSevice, which Dispose
 * commits and then disposes. Callers create a table, fill it, query it, then dispose.
 */
using VeldeVo.TORMEZO.Data.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 为系统提供临时表的服务
    /// </summary>
    public class DbTemporaryTableService : DaoBasic, IDisposable
    {
        private readonly DbConnection _conn;
        /// <summary>
        /// 创建服务
        /// </summary>
        public DbTemporaryTableService(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            _conn = dbHelper.CreateConnection(null);
            // The connection is opened only when it is closed, so one the helper returns already
            // open is used as is.
            if(_conn.State == ConnectionState.Closed) _conn.Open();
            tranSevice = new DbTranSevice(_conn);
        }
        ~DbTemporaryTableService()
        {
            Dispose(false);
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        DbTranSevice tranSevice;
        bool _isDispose = false;
        /// <summary>
        /// 关闭连接
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing; when run from the finalizer, only
            // the flag is set.
            if(!_isDispose)
            {
                if(disposing)
                {
                    // The commit runs before the dispose, so statements run inside the transaction
                    // are kept.
                    tranSevice.Commit();
                    tranSevice.Dispose();
                    if(DbTrans != null) DbTrans.Dispose();
                }
            }
            _isDispose = true;
        }

        /// <summary>
        /// 创建一个临时表
        /// </summary>
        public void CreateTable(string tableName, string fieldName)
        {
            // The field name is written in single quotes inside the column list, giving a
            // one-column table.
            var sql = string.Format("create temporary table {0}('{1}');", tableName, fieldName);

            _dbHelper.ExecuteNonQuery(_conn, CommandType.Text, sql);
        }

        /// <summary>
        /// 初始化临时表数据
        /// </summary>
        public void InitData(string tableName, List<string> datas)
        {
            var sql = string.Format("INSERT INTO {0} VALUES(@V)", tableName);
            // One parameter object is reused, and each item runs its own insert: three strings
            // give three statements, an empty list none.
            var rel = new[] { _dbHelper.GetParam("@V", DbType.String) };
            datas.ForEach(s =>
            {
                rel[0].Value = s;
                _dbHelper.ExecuteNonQuery(_conn, CommandType.Text, sql, rel);
            });
        }

        /// <summary>
        /// 获取查询数据
        /// </summary>
        public DataTable GetDataTable(string sql, DbParameter[] commandParameters = null)
        {
            var ds = _dbHelper.ExecuteDataSet(_conn, CommandType.Text, sql, commandParameters);
            // When no result table comes back, an empty DataTable is returned instead of null.
            return ds != null && ds.Tables.Count >= 1 ? ds.Tables[0] : new DataTable();
        }
        /// <summary>
        /// 获取查询数据
        /// </summary>
        public List<dynamic> GetList(string sql, DbParameter[] commandParameters = null)
        {
            using (var dataReader = _dbHelper.ExecuteReader(_conn, CommandType.Text, sql, commandParameters))
                return ToDynamicEntity(dataReader);
        }

    }
}
