/*
 * Wraps one database transaction together with its connection, so callers can commit or roll back
 * and then release both through Dispose. Either constructor begins the transaction immediately.
 * Dispose closes and disposes the connection in both cases, even one the caller passed in.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace VeldeVo.TORMEZO.Data.Common
{
    public class DbTranSevice : IDisposable
    {
        private DbConnection _conn = null;

        public DbTransaction DbTrans { get; }

        #region ==IDisposable对象销毁
        private bool _isDispose = false;
        public DbTranSevice(DbHelper dbHelper)
        {
            _conn = dbHelper.CreateConnection();//创建连接
            if (_conn.State == System.Data.ConnectionState.Closed)
                _conn.Open();
            //生成 事务
            DbTrans = _conn.BeginTransaction();
        }

        public DbTranSevice(DbConnection dbConn)
        {
            _conn = dbConn;
            // The connection is not opened here, so dbConn must already be open before
            // BeginTransaction is called.
            DbTrans = _conn.BeginTransaction();
        }

        //析构函数
        ~DbTranSevice()
        {
            Dispose(false);
        }
        //手动析构方法对象
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);//不调用析构方法
        }

        #region ==析构方法回收时的操作：
        //重载析构方法
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDispose)//尚未回收
            {
                // On the finalizer path (disposing false), the transaction and connection are left
                // untouched.
                if (disposing)//代码编写析构
                {
                    //代码编写析构时执行的代码
                    if (DbTrans != null)
                        DbTrans.Dispose();
                    if (_conn != null)
                    {
                        _conn.Close();
                        _conn.Dispose();
                    }
                }
            }
            // This is set on both paths, so a Dispose call after finalization does nothing.
            _isDispose = true;
        }
        #endregion
        #endregion ==

        /// <summary>
        /// Call Commit or Rollback before Dispose, because disposal releases DbTrans and closes its
        /// connection.
        /// </summary>
        public void Commit()
        {
            DbTrans.Commit();
        }

        public void Rollback()
        {
            DbTrans.Rollback();
        }
    }
}
