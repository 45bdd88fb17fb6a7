/*
 * Provides one shared, lazily created instance that hands out three locations: two file paths read
 * from Entity.Constant.Variable and a folder under the application directory. The constructor is
 * private, so Instance is the only way to get an object. No property caches its value, so each
 * read goes back to its source.
 */
using System.Runtime.CompilerServices;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.Service.Configuration
{
    internal class CodeConfiguration : IEnvironment
    {
        private static CodeConfiguration _instance;
        private static readonly object Lock = new object();


        [MethodImpl(MethodImplOptions.NoInlining)]
        private CodeConfiguration()
        {
        }


        /// <summary>
        /// LockeyDll加密文件路径
        /// </summary>
        public string LockeyDllFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Entity.Constant.Variable.PmRockeyLogCtrlDllFile; }
        }

        /// <summary>
        /// LockeyIni文件路径
        /// </summary>
        public string LockeyIniFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Entity.Constant.Variable.JencliIniFile; }
        }

        /// <summary>
        /// Lockey加密信息存放文件夹路径
        /// </summary>
        public string LockeyFolder
        {
            // Built on every read as <app path>\Config\Lockey with backslash separators; for an
            // app path of C:\App this gives C:\App\Config\Lockey.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return $@"{Library.IO.FileHelper.GetAppPath()}\Config\Lockey"; }
        }

        public static CodeConfiguration Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The unlocked test keeps reads cheap once the instance exists; the second test
                // inside the lock stops two threads that both saw null from each creating an
                // instance.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CodeConfiguration();
                        }
                    }
                }
                return _instance;
            }
        }
    }
}
