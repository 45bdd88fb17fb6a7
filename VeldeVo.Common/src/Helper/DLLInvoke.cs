using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// DLL调用
    /// </summary>
    public class DLLInvoke
    {
        /// <summary>
        /// The module handle stays zero with the default constructor. It is freed by dispose()
        /// or, when dispose() was not called, by the finalizer.
        /// </summary>
        private IntPtr hLib;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(String path);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr lib, String funcName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibrary(IntPtr lib);

        public DLLInvoke() { }

        /// <summary>
        /// 调用DLL
        /// </summary>
        /// <param name="DLLPath"></param>
        public DLLInvoke(String DLLPath)
        {
            // LoadLibrary gives IntPtr.Zero when the path cannot be loaded, and no error is raised
            // here.
            hLib = LoadLibrary(DLLPath);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~DLLInvoke()
        {
            FreeLibrary(hLib);
        }

        /// <summary>
        /// 释放dll
        /// </summary>
        public void dispose()
        {
            FreeLibrary(hLib);
            hLib = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 方法调用
        /// </summary>
        /// <param name="APIName"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public Delegate Invoke(String APIName, Type t)
        {
            return Marshal.GetDelegateForFunctionPointer(GetProcAddress(hLib, APIName), t);
        }

    }
}
