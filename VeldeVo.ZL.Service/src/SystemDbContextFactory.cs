/*
 * Keeps one system database context and one user configuration context for the whole process. Each
 * is created on first access from a path in Entity.Constant.Variable and then returned to every
 * later caller. The two contexts have separate locks, so creating one never waits on the other.
 * ServiceVariable builds two database paths under the application's Config folder on each read,
 * while the factory reads its own paths from Variable.
 */
using System.Runtime.CompilerServices;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.Service
{
    /// <summary> 系统数据库访问工厂类 </summary>
    public static class SystemDbContextFactory
    {
        private static SystemDbContext _instance;
        private static readonly object Lock = new object();

        /// <summary> 系统配置数据库操作 </summary>
        public static SystemDbContext Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Double-checked: the outer test avoids locking once the context exists, and the
                // inner test stops two racing threads from each opening a context.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            // The path is read only at creation, so a later change to
                            // Variable.SystemDbFile does not move the context that already exists.
                            _instance = new SystemDbContext(Variable.SystemDbFile);
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary> 用户配置库 </summary>
        private static UserConfigDbContext _userInstance;
        private static readonly object LockUser = new object();

        public static UserConfigDbContext UserInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_userInstance == null)
                {
                    // Same double-checked pattern as Instance, guarded by its own lock object.
                    lock (LockUser)
                    {
                        if (_userInstance == null)
                        {
                            _userInstance = new UserConfigDbContext(Variable.UserConfigDbFile);
                        }
                    }
                }
                return _userInstance;
            }
        }

    }

    /// <summary> 系统变量 </summary>
    /// <remarks>
    /// Another version of two paths of Entity.Constant.Variable; named apart so that every caller of
    /// Variable, in this assembly and beside it, reaches that fuller class.
    /// </remarks>
    public static class ServiceVariable
    {
        public static string SystemDbFile
        {
            // Recomputed from the current application path on every read.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return $@"{Library.IO.FileHelper.GetAppPath()}\Config\MDGDecorationSystem.db"; }
        }

        public static string UserConfigDbFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return $@"{Library.IO.FileHelper.GetAppPath()}\Config\MDGDecorationUserConfig.db"; }
        }
    }
}
