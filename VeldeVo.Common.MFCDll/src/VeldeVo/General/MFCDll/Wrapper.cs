using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VeldeVo.General.MFCDll
{
    /// <summary>
    /// Window helpers over user32: GetWnd gives the CWnd block that stands for a window handle.
    /// </summary>
    internal static unsafe class Wrapper
    {
        internal enum MyWMCommandID : uint
        {
            WM_COMMAND_ID = 0x0111,
        }

        internal enum MyWMCommandCmd
        {
            CBN_SELCHANGE = 1,
            EN_CHANGE = 0x0300,
        }

        /// <summary>
        /// One block per handle, kept for the process like MFC's handle map; the block holds the
        /// handle in its first eight bytes.
        /// </summary>
        private static readonly Dictionary<IntPtr, IntPtr> kWndMap = new Dictionary<IntPtr, IntPtr>();

        //句柄不是窗口时返回null
        internal static CWnd* GetWnd(HWND__* hWnd)
        {
            if (IsWindow(hWnd) == 0)
                return null;
            IntPtr pWnd;
            if (!kWndMap.TryGetValue((IntPtr)hWnd, out pWnd))
            {
                pWnd = (IntPtr)NativeModule.AllocMemory(sizeof(CWnd));
                *(HWND__**)pWnd.ToPointer() = hWnd;
                kWndMap[(IntPtr)hWnd] = pWnd;
            }
            return (CWnd*)pWnd;
        }

        [DllImport("user32.dll")]
        internal static extern HWND__* GetFocus();

        [DllImport("user32.dll")]
        internal static extern long SendMessageW(HWND__* hWnd, uint Msg, ulong wParam, long lParam);

        [DllImport("user32.dll")]
        private static extern int IsWindow(HWND__* hWnd);

        [DllImport("user32.dll")]
        internal static extern int IsWindowEnabled(HWND__* hWnd);

        [DllImport("user32.dll")]
        internal static extern int ShowWindow(HWND__* hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        internal static extern HWND__* SetFocus(HWND__* hWnd);

        [DllImport("user32.dll")]
        internal static extern int GetDlgCtrlID(HWND__* hWnd);
    }
}

/// <summary>
/// The CWnd calls CWndManager makes, on the handle the block holds.
/// </summary>
internal unsafe partial struct CWnd
{
    public int IsWindowEnabled()
    {
        return VeldeVo.General.MFCDll.Wrapper.IsWindowEnabled((HWND__*)data);
    }

    public int ShowWindow(int nCmdShow)
    {
        return VeldeVo.General.MFCDll.Wrapper.ShowWindow((HWND__*)data, nCmdShow);
    }

    public void SetFocus()
    {
        VeldeVo.General.MFCDll.Wrapper.SetFocus((HWND__*)data);
    }

    public int GetDlgCtrlID()
    {
        return VeldeVo.General.MFCDll.Wrapper.GetDlgCtrlID((HWND__*)data);
    }
}
