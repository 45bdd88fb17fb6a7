/*
 * Declares the Win32 SECURITY_ATTRIBUTES with sequential layout for native marshalling.
 */
using System;
using System.Runtime.InteropServices;
namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// 结构 SECURITY_ATTRIBUTES
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        /// <summary>
        /// Nonzero makes the created handle inheritable.
        /// </summary>
        public int bInheritHandle;
    }


}
