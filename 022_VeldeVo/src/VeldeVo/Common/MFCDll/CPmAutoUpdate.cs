using System;

using VeldeVo.General.MFCDll;
namespace VeldeVo.Common.MFCDll
{
    public class CPmAutoUpdate : IDisposable
    {
        /// <summary>
        /// Never assigned here, so GetCurrentFileVersion returns null unless something else sets
        /// it.
        /// </summary>
        static string kCurrentVersion = null;

        #region !构造函数
        public CPmAutoUpdate()
        {
        }

        /// <summary>
        /// 析构函数，所有对象在使用完毕前必须调用。
        /// </summary>
        private void Dispose1()
        {

        }


        #endregion

        //获取当前版本
        public static String GetCurrentFileVersion() { 
            return kCurrentVersion; 
        }

        //获取加密锁名称
        public static string GetRockeyName()
        {
            // Forwards to the lock manager singleton.
            return CPmLockMan.Instance().GetRockeyName();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose1();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
