using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.RevitClass.Keyboard
{
    /// <summary>
    /// 向宿主主窗口发送按键
    /// </summary>
    public static class RevitKeyboardCommand
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int VK_ESCAPE = 0x1B;

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// 发送 Esc，结束宿主中正在进行的命令，使外部事件得以执行；宿主没有主窗口时不发送
        /// </summary>
        public static void PostEscCommand()
        {
            IntPtr hWnd = Autodesk.Windows.ComponentManager.ApplicationWindow;
            if (hWnd == IntPtr.Zero)
            {
                return;
            }
            PostMessage(hWnd, WM_KEYDOWN, VK_ESCAPE, 0);
            PostMessage(hWnd, WM_KEYUP, VK_ESCAPE, 0);
        }
    }
}
