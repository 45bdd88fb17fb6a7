/*
 * Wraps a native plane that each instance owns. Every constructor allocates a 16-byte block,
 * builds the plane in it and keeps the pointer; Dispose later runs the native destructor and frees
 * the block. Queries, the set and get overloads and the transforms forward to Module1 functions,
 * casting the pointer when the function belongs to a more general native type. The set overloads
 * return this for chaining, the get overloads and getCoordSystem fill caller-supplied objects, and
 * every method ends with GC.KeepAlive(this) so the wrapper outlives the native call.
 */
using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.CADBase
{
    public class CPlane : IDisposable
    {
        internal unsafe AcGePlane* m_pImp;

        /// <summary>
        /// The four coefficients go to the native constructor unchanged.
        /// </summary>
        public unsafe CPlane(double a, double b, double c, double d)
        {
            // The block is allocated first and the plane constructed in it second. If the native
            // constructor throws, constructed is still false, so the finally block frees the block
            // and m_pImp is never assigned.
            AcGePlane* pMem = (AcGePlane*)Module1.@new(16UL);
            bool constructed = false;
            AcGePlane* pPlane;
            try
            {
                // If allocation returned null, construction is skipped and m_pImp ends up null;
                // later calls pass that null straight to the native functions.
                pPlane = pMem != null ? Module1.AcGePlaneConstruct(pMem, a, b, c, d) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete(pMem, 16UL);
            }
            m_pImp = pPlane;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same allocate, construct and free-on-failure pattern as above, building the plane from
        /// an origin and two axis vectors.
        /// </summary>
        public unsafe CPlane(CPoint3d org, CVector3d uAxis, CVector3d vAxis)
        {
            AcGePlane* pMem = (AcGePlane*)Module1.@new(16UL);
            bool constructed = false;
            AcGePlane* pPlane;
            try
            {
                pPlane = pMem != null ? Module1.AcGePlaneConstruct(pMem, org.m_pImp, uAxis.m_pImp, vAxis.m_pImp) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete(pMem, 16UL);
            }
            m_pImp = pPlane;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Of the three points, the origin is the middle argument, not the first.
        /// </summary>
        public unsafe CPlane(CPoint3d pntU, CPoint3d org, CPoint3d pntV)
        {
            AcGePlane* pMem = (AcGePlane*)Module1.@new(16UL);
            bool constructed = false;
            AcGePlane* pPlane;
            try
            {
                pPlane = pMem != null ? Module1.AcGePlaneConstruct(pMem, pntU.m_pImp, org.m_pImp, pntV.m_pImp) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete(pMem, 16UL);
            }
            m_pImp = pPlane;
            GC.KeepAlive(this);
        }

        public unsafe CPlane(CPoint3d origin, CVector3d normal)
        {
            AcGePlane* pMem = (AcGePlane*)Module1.@new(16UL);
            bool constructed = false;
            AcGePlane* pPlane;
            try
            {
                pPlane = pMem != null ? Module1.AcGePlaneConstruct(pMem, origin.m_pImp, normal.m_pImp) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete(pMem, 16UL);
            }
            m_pImp = pPlane;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds a new native plane from src in its own freshly allocated block, so each CPlane
        /// holds its own pointer and both must be disposed.
        /// </summary>
        public unsafe CPlane(CPlane src)
        {
            AcGePlane* pMem = (AcGePlane*)Module1.@new(16UL);
            bool constructed = false;
            AcGePlane* pPlane;
            try
            {
                pPlane = pMem != null ? Module1.AcGePlaneConstruct(pMem, src.m_pImp) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete(pMem, 16UL);
            }
            m_pImp = pPlane;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Destructs through the entity-level native destructor, frees the 16 bytes, then nulls the
        /// pointer so a repeated Dispose does nothing.
        /// </summary>
        private unsafe void DestroyNative()
        {
            var acGePlanePtr = m_pImp;
            if (acGePlanePtr != null)
            {
                Module1.AcGeEntity3dDestruct((AcGeEntity3d*)acGePlanePtr);
                Module1.delete(acGePlanePtr, 16UL);
                m_pImp = null;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The result comes straight from the native call; its sign tells which side of the plane
        /// pnt lies on.
        /// </summary>
        public unsafe double signedDistanceTo(CPoint3d pnt)
        {
            var signedDistance = Module1.AcGePlaneSignedDistanceTo(m_pImp, pnt.m_pImp);
            GC.KeepAlive(this);
            return signedDistance;
        }

        public unsafe void getCoordSystem(CPoint3d origin, CVector3d axis1, CVector3d axis2)
        {
            Module1.AcGePlanarEntGetCoordSystem((AcGePlanarEnt*)m_pImp, origin.m_pImp, axis1.m_pImp, axis2.m_pImp);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads the value through the surface-level native function by casting the plane pointer;
        /// the result is returned as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool isNormalReversed()
        {
            var isReversed = Module1.AcGeSurfaceIsNormalReversed((AcGeSurface*)m_pImp);
            GC.KeepAlive(this);
            return isReversed;
        }

        public unsafe void reverseNormal()
        {
            Module1.AcGeSurfaceReverseNormal((AcGeSurface*)m_pImp);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each set overload reshapes this plane in place from the same inputs as the matching
        /// constructor, then returns this.
        /// </summary>
        public unsafe CPlane set(CPoint3d org, CVector3d uAxis, CVector3d vAxis)
        {
            Module1.AcGePlaneSet(m_pImp, org.m_pImp, uAxis.m_pImp, vAxis.m_pImp);
            GC.KeepAlive(this);
            return this;
        }

        public unsafe CPlane set(double a, double b, double c, double d)
        {
            Module1.AcGePlaneSet(m_pImp, a, b, c, d);
            GC.KeepAlive(this);
            return this;
        }

        public unsafe CPlane set(CPoint3d pntU, CPoint3d org, CPoint3d pntV)
        {
            Module1.AcGePlaneSet(m_pImp, pntU.m_pImp, org.m_pImp, pntV.m_pImp);
            GC.KeepAlive(this);
            return this;
        }

        public unsafe CPlane set(CPoint3d pnt, CVector3d normal)
        {
            Module1.AcGePlaneSet(m_pImp, pnt.m_pImp, normal.m_pImp);
            GC.KeepAlive(this);
            return this;
        }

        /// <summary>
        /// Both get overloads write into the objects passed in rather than returning new ones; this
        /// one fills three points, the other an origin and two vectors.
        /// </summary>
        public unsafe void get(CPoint3d pntU, CPoint3d origin, CPoint3d pntV)
        {
            Module1.AcGePlanarEntGet((AcGePlanarEnt*)m_pImp, pntU.m_pImp, origin.m_pImp, pntV.m_pImp);
            GC.KeepAlive(this);
        }

        public unsafe void get(CPoint3d origin, CVector3d uVec, CVector3d vVec)
        {
            Module1.AcGePlanarEntGet((AcGePlanarEnt*)m_pImp, origin.m_pImp, uVec.m_pImp, vVec.m_pImp);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The transforms change this plane in place through the entity-level native functions.
        /// </summary>
        public unsafe void transformBy(CMatrix3d xfm)
        {
            Module1.AcGeEntity3dTransformBy((AcGeEntity3d*)m_pImp, xfm.m_pImp);
            GC.KeepAlive(this);
        }

        public unsafe void translateBy(CVector3d translateVec)
        {
            Module1.AcGeEntity3dTranslateBy((AcGeEntity3d*)m_pImp, translateVec.m_pImp);
            GC.KeepAlive(this);
        }

        public unsafe void rotateBy(double angle, CVector3d vec, CPoint3d wrtPoint)
        {
            Module1.AcGeEntity3dRotateBy((AcGeEntity3d*)m_pImp, angle, vec.m_pImp, wrtPoint.m_pImp);
            GC.KeepAlive(this);
        }

        public unsafe void mirror(CPlane pln)
        {
            Module1.AcGeEntity3dMirror((AcGeEntity3d*)m_pImp, pln.m_pImp);
            GC.KeepAlive(this);
        }

        public unsafe void scaleBy(double scaleFactor, CPoint3d wrtPoint)
        {
            Module1.AcGeEntity3dScaleBy((AcGeEntity3d*)m_pImp, scaleFactor, wrtPoint.m_pImp);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// disposing is true only when called from Dispose().
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DestroyNative();
        }

        /// <summary>
        /// Frees the native plane, then tells the GC that no finalization is needed for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
