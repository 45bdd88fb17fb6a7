/*
 * Exposes the project context's two sub-manager objects and its database file path, each backed by
 * a private field hidden from the debugger.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using System.Data.Entity;
using System.Diagnostics;
using System.Data.Entity.Infrastructure;
using SQLite.CodeFirst;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        #region Sub Manager
        /// <summary>
        /// Readonly, so only a constructor of this class can assign it; SyncDataMge returns this
        /// same instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IProjectSyncDataMge _syncDataMge;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IProjectDataAttachMge _dataAttachMge;

        public IProjectSyncDataMge SyncDataMge => _syncDataMge;

        public IProjectDataAttachMge DataAttachMge => _dataAttachMge;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _dbFile;


        public string DbFile
        {
            get
            {
                return _dbFile;
            }

            // Private, so only this class can change the path.
            private set
            {
                _dbFile = value;
            }
        }
        #endregion

    }
}
