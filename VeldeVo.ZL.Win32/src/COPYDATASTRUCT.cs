/*
 * Declares the Win32 COPYDATASTRUCT with sequential layout, so its fields marshal in declared
 * order.
 */
using System;
using System.Runtime.InteropServices;
namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// 结构 COPYDATASTRUCT
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }


}
