/*
 * Wraps a native line that this object owns. The axis getters and the set overloads forward to
 * Module1 native calls, and Dispose destroys and frees the native line through DestroyNative.
 * Callers must dispose each instance, including every line returned by the axis properties.
 */
using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.CADBase
{
    public partial class CLine3d : CLinearEnt3d, IDisposable
    {
        internal unsafe AcGeLine3d* m_pImp;

        /// <summary>
        /// Runs the native destructor before freeing the 16-byte block, then clears the pointer, so
        /// a second call finds null and does nothing.
        /// </summary>
        private unsafe void DestroyNative()
        {
            var acGeLine3dPtr = m_pImp;
            if (acGeLine3dPtr != null)
            {
                Module1.AcGeEntity3dDestruct((AcGeEntity3d*)acGeLine3dPtr);
                Module1.delete(acGeLine3dPtr, 16UL);
                m_pImp = null;
            }

            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Each read builds a new line through the origin along (1, 0, 0). Nothing is cached, so
        /// two reads give two separate native objects, each needing its own Dispose.
        /// </summary>
        public static CLine3d kXAxis
        {
            get
            {
                var vec = new CVector3d(1.0, 0.0, 0.0);
                return new CLine3d(new CPoint3d(0.0, 0.0, 0.0), vec);
            }
        }

        public static CLine3d kYAxis
        {
            get
            {
                var vec = new CVector3d(0.0, 1.0, 0.0);
                return new CLine3d(new CPoint3d(0.0, 0.0, 0.0), vec);
            }
        }

        public static CLine3d kZAxis
        {
            get
            {
                var vec = new CVector3d(0.0, 0.0, 1.0);
                return new CLine3d(new CPoint3d(0.0, 0.0, 0.0), vec);
            }
        }

        /// <summary>
        /// Changes this line in place and returns this so calls can be chained.
        /// </summary>
        public unsafe CLine3d set(CPoint3d pnt1, CPoint3d pnt2)
        {
            Module1.AcGeLine3dSet(this.m_pImp, pnt1.m_pImp, pnt2.m_pImp);
            GC.KeepAlive(this);
            return this;
        }

        public unsafe CLine3d set(CPoint3d pnt, CVector3d vec)
        {
            Module1.AcGeLine3dSet(this.m_pImp, pnt.m_pImp, vec.m_pImp);
            GC.KeepAlive(this);
            return this;
        }

        /// <summary>
        /// disposing is true only when called from Dispose(). With false nothing is released.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                this.DestroyNative();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
