using System;
using System.Runtime.InteropServices;

namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// user32.dll 中用到的函数
    /// </summary>
    public static class User32
    {
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rect lpRect);

        [DllImport("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd, ref System.Drawing.Point lpPoint);
    }
}
