/*
 * VectorView holds a native dialog pointer that starts null; SetFocus does nothing while it is
 * null, and disposal calls Release. VectorViewParmsOpr loads parameters from a memory buffer into
 * the shared parameter instance and converts native strings to .NET strings.
 */
using System;

using ATL;

namespace VeldeVo.Common.MFCDll
{
    public partial class VectorView : IDisposable
    {
        protected unsafe CVectorViewDlg* m_pDlg;

        #region !构造函数
        public unsafe VectorView()
        {
            m_pDlg = null;
        }

        private void Dispose1()
        {
            Release();
        }
        #endregion

        //设置焦点
        public unsafe void SetFocus()
        {
            if (m_pDlg != null)
            {
                // Moves keyboard focus to the dialog window (a dialog is a CWnd).
                ((CWnd*)m_pDlg)->SetFocus();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Calls Release directly rather than through Dispose1; the effect is the same.
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region !测试委托对象
        public delegate void test();
        #endregion
    }

    public partial class VectorViewParmsOpr : IDisposable
    {
        #region !构造函数
        public VectorViewParmsOpr()
        {
        }

        private void Dispose1()
        {
        }
        #endregion

        //从内存数据加载
        public static unsafe int LoadFile(IntPtr pBuffer, int iBufferSize)
        {
            // The int size is cast to uint, so a negative size such as -1 becomes 4294967295.
            return LoadBuffer(GetParmsInstance(), (byte*)pBuffer.ToPointer(), (uint)iBufferSize);
        }

        //转换为.NET字符串
        protected static unsafe void Trans2NetString(CPmStr* str, ref string netStr)
        {
            // Same conversion as ComnFun.ChangeStr, but the result is returned through a ref
            // parameter.
            if (str->IsEmpty())
                netStr = string.Empty;
            else
                netStr = new string(str->GetString());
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
