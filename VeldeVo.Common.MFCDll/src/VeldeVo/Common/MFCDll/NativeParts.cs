using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.MFCDll
{
    /// <summary>
    /// Managed point block: x, y and a spare double, as CPoint2d reads it.
    /// </summary>
    internal unsafe partial struct CGePoint2d
    {
        public static CGePoint2d* op_New()
        {
            CGePoint2d* p = (CGePoint2d*)NativeModule.AllocMemory(sizeof(CGePoint2d));
            *p = default(CGePoint2d);
            return p;
        }

        public static void op_Delete(CGePoint2d* target)
        {
            NativeModule.FreeMemory(target);
        }

        private static void NativeCopy(CGePoint2d* target, CGePoint2d* source)
        {
            *target = *source;
        }

        //点不占其他资源
        private static void NativeDestruct(CGePoint2d* target)
        {
        }
    }

    /// <summary>
    /// Native CAD version collector; its native half (once in this same DLL) is gone and nothing
    /// here creates one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct CCollectDWGInfo2Server
    {
        private Int64 ptr;

        [DllImport("VeldeVo.Common.MFCDll.dll")]
        public static extern void op_Destruct(CCollectDWGInfo2Server* A_0);

        [DllImport("VeldeVo.Common.MFCDll.dll")]
        public static extern void op_Delete(CCollectDWGInfo2Server* A_0);
    }

    /// <summary>
    /// Native vector view dialog; the native half is gone and nothing here creates one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct CVectorViewDlg
    {
        private Int64 ptr;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CPmVectorViewParms
    {
        private Int64 ptr;
    }

    public partial class VectorView
    {
        //释放对话框(本程序集里没有创建对话框的地方)
        public unsafe void Release()
        {
            m_pDlg = null;
        }
    }

    //参数对象在本地部分(同一DLL)，已不在
    public partial class VectorViewParmsOpr
    {
        [DllImport("VeldeVo.Common.MFCDll.dll")]
        private static extern unsafe CPmVectorViewParms* GetParmsInstance();

        [DllImport("VeldeVo.Common.MFCDll.dll")]
        private static extern unsafe int LoadBuffer(CPmVectorViewParms* pParms, byte* pBuffer, uint nBufferSize);
    }
}
