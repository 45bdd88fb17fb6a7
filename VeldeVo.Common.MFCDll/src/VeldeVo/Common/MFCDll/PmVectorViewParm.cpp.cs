/*
 * Wraps a native 24-byte 2D point. The point is allocated with op_New when a CPoint2d is built and
 * freed by destructing and then deleting it on Dispose. The x property reads and writes the first
 * double in the native memory directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using ATL;
using VeldeVo.Common.MFCDll;

namespace VeldeVo.Common.MFCDll
{
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct CGePoint2d 
    {
#pragma warning disable 169
        /// <summary>
        /// Only this field is declared here. The declared 24-byte size comes from the StructLayout
        /// attribute.
        /// </summary>
        private Int64 ptr;
#pragma warning restore 169
        #region !构造函数
        /// <summary>
        /// 赋值函数，将source的内容复制到target。
        /// </summary>
        [SpecialName]
        public static void op_Assign(CGePoint2d* target, CGePoint2d* source)
        {
            // Copies the native point from source into target.
            NativeCopy(target, source);
        }


        /// <summary>
        /// 析构函数，所有对象在使用完毕前必须调用。
        /// </summary>
        [SpecialName]
        public static void op_Destruct(CGePoint2d* target)
        {
            NativeDestruct(target);
        }
        #endregion
    }

    public class CPoint2d: IDisposable
    {
        /// <summary>
        /// The native point this object owns. It is null after Dispose.
        /// </summary>
        internal unsafe CGePoint2d* m_pImp;
        #region !构造函数
        public unsafe CPoint2d()
        {
            m_pImp = CGePoint2d.op_New();
        }


        private unsafe void Dispose1()
        {
            CGePoint2d* p = m_pImp;

            if (p != null)
            {
                // The field is cleared before the point is freed, so a second Dispose finds null
                // and does nothing.
                m_pImp = null;
                CGePoint2d.op_Destruct(p);
                CGePoint2d.op_Delete(p);
            }
        }


        #endregion

        #region ! 手动添加的函数

        public unsafe double x 
        { 
            get
            {
                // The native memory is read as an array of doubles, with x at index 0. After
                // Dispose the pointer is null, so x must not be used then.
                double* coordinates = (double*)m_pImp;
                return coordinates[0];
            }
            set
            {
                double* coordinates = (double*)m_pImp;
                coordinates[0] = value;
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                Dispose1();
            }
            else
            {
                // get rid of unmanaged resources
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
