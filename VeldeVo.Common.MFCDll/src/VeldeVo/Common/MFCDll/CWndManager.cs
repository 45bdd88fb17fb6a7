/*
 * Looks up the MFC CWnd for a raw window handle through Wrapper.GetWnd and acts on it: it reads
 * the enabled state, shows or hides the window, sets focus, or sends click and WM_COMMAND
 * notifications. When no CWnd is found, every action is skipped.
 */
using System;

using VeldeVo.Common.MFCDll;

namespace VeldeVo.Common.MFCDll
{
    public class CWndManager : IDisposable
    {
        #region !构造函数
        public CWndManager()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// 析构函数，所有对象在使用完毕前必须调用。
        /// </summary>
        private void Dispose1()
        {

        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose1();
            }
        }


        #endregion

        /// <summary>
        /// 检测窗体是否被禁用
        /// </summary>
        public unsafe Boolean IsEnable(IntPtr hwnd)
        {
            //开始检测窗体是否被禁用
            CWnd* pWnd = VeldeVo.General.MFCDll.Wrapper.GetWnd((HWND__*)hwnd.ToPointer());
            if (pWnd != null)
            {
                if (pWnd->IsWindowEnabled()!=0)
                    return true;
                else
                    return false;
            }
            return true;
        }


        //设置窗口是否显示
        public unsafe void SetVisible(IntPtr hwnd, Boolean bVisible)
        {
            CWnd* pWnd = VeldeVo.General.MFCDll.Wrapper.GetWnd((HWND__*)hwnd.ToPointer());
            if (pWnd != null)
            {
                if (bVisible)
                    pWnd->ShowWindow(5);
                else
                    pWnd->ShowWindow(0);
            }
        }
        //设置窗体焦点
        public unsafe void SetFocus(IntPtr hwnd)
        {
            CWnd* pWnd = VeldeVo.General.MFCDll.Wrapper.GetWnd((HWND__*)hwnd.ToPointer());
            if (pWnd != null)
            {
                pWnd->SetFocus();
            }           
        }

        //设置窗体消息
        public unsafe void SendClickMessage(IntPtr hwnd)
        {
            CWnd* pWnd = VeldeVo.General.MFCDll.Wrapper.GetWnd((HWND__*)hwnd.ToPointer());
            if (pWnd != null)
            {                
                // 0xF5 is the Win32 button-click message. It is sent to the handle itself, and the
                // CWnd lookup only decides whether it is sent at all.
                VeldeVo.General.MFCDll.Wrapper.SendMessageW((HWND__*)hwnd.ToPointer(), 0xF5, 0, 0);
            }
        }
        //设置窗体消息
        public unsafe void SendMessageN(IntPtr hWndParent, IntPtr hwnd, Int32 cmd)
        {
            CWnd* pWnd = VeldeVo.General.MFCDll.Wrapper.GetWnd((HWND__*)hwnd.ToPointer());
            if (pWnd != null)
            {
                // The control's dialog id goes in the low word and cmd in the high word. For
                // example, cmd 3 with id 1001 gives 3 * 65536 + 1001 = 197609. The control's
                // handle is passed as lParam.
                int nID = pWnd->GetDlgCtrlID();
                int lParam = hwnd.ToInt32();;
                VeldeVo.General.MFCDll.Wrapper.SendMessageW((HWND__*)hWndParent.ToPointer(), (uint)VeldeVo.General.MFCDll.Wrapper.MyWMCommandID.WM_COMMAND_ID,
                    (ulong)cmd * 65536 + (ulong)nID, lParam);                
            }
        }

        //文本编辑框消息
        public void SendTextChangeMessage(IntPtr hWndParent, IntPtr hwnd)
        {
            // The parent is notified as if this edit control's text had changed.
            SendMessageN(hWndParent, hwnd, (int)VeldeVo.General.MFCDll.Wrapper.MyWMCommandCmd.EN_CHANGE);
        }

        //选择框消息
        public void SendSelChangeMessage(IntPtr hWndParent, IntPtr hwnd, int selectIndex)
        {
            SendMessageN(hWndParent, hwnd, (int)VeldeVo.General.MFCDll.Wrapper.MyWMCommandCmd.CBN_SELCHANGE);
        }
    }
}
