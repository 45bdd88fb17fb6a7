using System;
using System.Runtime.InteropServices;

namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// 动态加载本机DLL并取其导出函数（Windows kernel32）
    /// </summary>
    public static class DllLoader
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string moduleName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr module);

        /// <summary>
        /// DLL是否已加载到本进程
        /// </summary>
        public static bool IsLoad(string fileName)
        {
            return GetModuleHandle(fileName) != IntPtr.Zero;
        }

        /// <summary>
        /// 加载DLL，返回模块句柄，失败时为0
        /// </summary>
        public static int LoadDll(string fileName)
        {
            return LoadLibrary(fileName).ToInt32();
        }

        /// <summary>
        /// 释放已加载的DLL
        /// </summary>
        public static void FreeDll(string fileName)
        {
            IntPtr module = GetModuleHandle(fileName);
            if (module != IntPtr.Zero)
            {
                FreeLibrary(module);
            }
        }

        /// <summary>
        /// 取DLL导出函数并包装成指定的委托类型，函数不存在时为null
        /// </summary>
        public static Delegate GetFunction(int module, string functionName, Type delegateType)
        {
            IntPtr address = GetProcAddress(new IntPtr(module), functionName);
            return address == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(address, delegateType);
        }
    }
}
