/*
 * Records the file version of a given assembly and starts the PmAutoUpdate.exe tool from that
 * assembly's folder, passing the window handle, the assembly path and the version. It also
 * forwards the lock name from CPmLockMan.
 */
using System;

using VeldeVo.General.MFCDll;
namespace VeldeVo.Common.MFCDll
{
    public class CPmAutoUpdate : IDisposable
    {
        /// <summary>
        /// Set by StartAutoUploadTool from the file version of the assembly it is given.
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
            // Null until StartAutoUploadTool has run.
            return kCurrentVersion; 
        }

        //启动自动更新程序(与sAssemblyPath同目录)；程序不在时返回false
        public static bool StartAutoUploadTool(IntPtr hWnd, string sAssemblyPath)
        {
            kCurrentVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(sAssemblyPath).FileVersion;
            string sExe = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sAssemblyPath), "PmAutoUpdate.exe");
            // Builds the command line from the handle in decimal, the quoted assembly path and the
            // version. For example, handle 0x1234 gives 4660 first. The result of Module1.StartExe
            // is returned as-is.
            return Module1.StartExe(sExe, string.Format("{0} \"{1}\" {2}", hWnd.ToInt64(), sAssemblyPath, kCurrentVersion));
        }

        //获取加密锁名称
        public static string GetRockeyName()
        {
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
