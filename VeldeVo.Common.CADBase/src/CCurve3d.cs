/*
 * Wraps a native curve held through a raw pointer. Every public method forwards to one Module1
 * function on that pointer, then calls GC.KeepAlive(this) so the wrapper stays reachable until the
 * native call has returned. The transform methods reach entity-level native functions by casting
 * the curve pointer. The class has no public constructor and never frees its pointer; only derived
 * classes can supply one.
 */
using System.Runtime.InteropServices;

namespace VeldeVo.Common.CADBase
{
    public class CCurve3d
    {
        /// <summary>
        /// Native curve used by every method here. Derived classes declare their own m_pImp fields,
        /// which hide this one rather than share it, so these methods read only the value stored by
        /// the protected constructor.
        /// </summary>
        internal unsafe AcGeCurve3d* m_pImp;

        public unsafe double length(double fromParam, double toParam, double dTol)
        {
            var arcLength = Module1.AcGeCurve3dLength(m_pImp, fromParam, toParam, dTol);
            System.GC.KeepAlive(this);
            return arcLength;
        }

        /// <summary>
        /// posParamDir is marshalled as a one-byte bool; the datum, length and tolerance reach the
        /// native call unchanged.
        /// </summary>
        public unsafe double paramAtLength(double datumParam, double dLength, [MarshalAs(UnmanagedType.U1)] bool posParamDir,
            double dTol)
        {
            var param = Module1.AcGeCurve3dParamAtLength(m_pImp, datumParam, dLength, posParamDir,
                dTol);
            System.GC.KeepAlive(this);
            return param;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool hasStartPoint(CPoint3d startPnt)
        {
            var hasPoint = Module1.AcGeCurve3dHasStartPoint(m_pImp, startPnt.m_pImp);
            System.GC.KeepAlive(this);
            return hasPoint;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool hasEndPoint(CPoint3d endPnt)
        {
            var hasPoint = Module1.AcGeCurve3dHasEndPoint(m_pImp, endPnt.m_pImp);
            System.GC.KeepAlive(this);
            return hasPoint;
        }

        public unsafe void transformBy(CMatrix3d xfm)
        {
            Module1.AcGeEntity3dTransformBy((AcGeEntity3d*)m_pImp, xfm.m_pImp);
            System.GC.KeepAlive(this);
        }

        public unsafe void translateBy(CVector3d translateVec)
        {
            Module1.AcGeEntity3dTranslateBy((AcGeEntity3d*)m_pImp, translateVec.m_pImp);
            System.GC.KeepAlive(this);
        }

        public unsafe void rotateBy(double angle, CVector3d vec, CPoint3d wrtPoint)
        {
            Module1.AcGeEntity3dRotateBy((AcGeEntity3d*)m_pImp, angle, vec.m_pImp, wrtPoint.m_pImp);
            System.GC.KeepAlive(this);
        }

        public unsafe void mirror(CPlane plane)
        {
            Module1.AcGeEntity3dMirror((AcGeEntity3d*)m_pImp, plane.m_pImp);
            System.GC.KeepAlive(this);
        }

        public unsafe void scaleBy(double scaleFactor, CPoint3d wrtPoint)
        {
            Module1.AcGeEntity3dScaleBy((AcGeEntity3d*)m_pImp, scaleFactor, wrtPoint.m_pImp);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Stores the pointer exactly as given; null is not rejected.
        /// </summary>
        private protected unsafe CCurve3d(AcGeCurve3d* pImp)
        {
            m_pImp = pImp;
        }
    }
}
