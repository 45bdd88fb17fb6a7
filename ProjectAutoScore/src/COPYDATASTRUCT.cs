/*
 * Mirrors the native COPYDATASTRUCT field order, which marshalling depends on; lpData travels as
 * an ANSI string pointer.
 */
using System;
using System.Runtime.InteropServices;
namespace ProjectAutoScore
{
    //添加用于与user32的SendMessage函数交互的结构
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;       // 传递数据
        public Int32 cbData;        //字符串大小
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;       //传递的字符串
    }
}
