/*
 * Wraps a SQLite-backed cell configuration store, tracking the current database file name and the
 * manager object that reads it. Open reuses the existing manager when given the same file.
 * Otherwise it disposes the manager and builds a new context for the new path before opening it.
 * Close and Dispose both clear the manager reference, so the next Open creates a fresh context.
 */
using System;
using VeldeVo.ZL.DBSqlite.DbContexts.CellConfig;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;

namespace VeldeVo.ZL.GARTEREL.Pack
{
    class CellConfig : ICellConfig
    {
        #region UV_数据成员
        string m_uvDbFile;
        ICellConfigMge m_uvDbMge;
        #endregion


        #region UF_函数处理
        /// <summary>
        /// 构造函数
        /// </summary>
        public CellConfig()
        {
            DbFile = string.Empty;
            DbMge = null;
        }
        /// <summary>
        /// 创建单元格配置信息对象
        /// </summary>
        public static ICellConfig Create()
        {
            return new CellConfig();
        }

        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <param name="dbname">数据库全文件名</param>
        public void Open(string dbname)
        {
            // The same file name with a live manager keeps the current context; a new name or a
            // cleared manager forces a rebuild.
            if (dbname != DbFile || DbMge == null)
            {
                Dispose();
                DbMge = new CellConfigDbContext(dbname);
            }

            ((ISqliteOperation)DbMge)?.Open();
            // Recorded only after opening, so the next Open compares against this name.
            DbFile = dbname;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)DbMge)?.Dispose();
            DbMge = null;
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void Close()
        {
            ((ISqliteOperation)DbMge)?.Close();
            // With the reference cleared, a later Open on the same file still builds a new
            // context.
            DbMge = null;
        }
        #endregion

        #region UP_属性处理
        /// <summary>
        /// 配置数据库文件名
        /// </summary>
        public string DbFile
        {
            get => m_uvDbFile;
            private set => m_uvDbFile = value;
        }

        /// <summary>
        /// 数据库管理对象
        /// </summary>
        public ICellConfigMge DbMge
        {
            get => m_uvDbMge;
            set => m_uvDbMge = value;
        }
        #endregion
    }
}
