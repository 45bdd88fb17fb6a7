/*
 * Holds the parameters of one CBmEntParm-derived entity as managed fields; some are loaded from
 * the native object behind m_pImp and others are left for callers to fill. Init first runs the
 * base initialization. It then reads the mirror, symmetry and slice flags, the Dibg, Dingbg and
 * area values and the two CT sizes through NativeMethods calls that take m_pImp. The insert point,
 * X vector, pole handle and the lists are never read here, so they keep their defaults until set
 * through the properties.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;
using System.Collections.Generic;

namespace VeldeVo.Common.BmCalParm
{
    //-----------------------------------------
    public partial class CBmDulijiParm : CBmEntParm
    {
        /// <summary>
        /// Starts as a fresh point rather than null, and Init never overwrites it.
        /// </summary>
        CPoint3d m_insertPt = new CPoint3d();
        CVector3d m_vctX = new CVector3d();
        bool m_isMirror;
        double m_dibg;double m_dingbg;double m_area;
        bool m_isSymmetrical;ulong m_hdlPole;
        /// <summary>
        /// These lists have no initializer, so HdlsMtjc, ArrCT_PD, ArrCT_PD2 and ArrMidWidth return
        /// null until a caller assigns them.
        /// </summary>
        bool m_isSliceByMtjc;List<ulong> m_hdlsMtjc;List<double> m_arrCT_PD;
        List<double> m_arrCT_PD2;List<double> m_arrMidWidth;double m_ctHigh1;
        double m_ctWidth1;

        //-------------------------------------------------------
        public CPoint3d InsertPt
        { get { return m_insertPt; } set { m_insertPt = value; } }
        public CVector3d VctX
        { get { return m_vctX; } set { m_vctX = value; } }
        public bool IsMirror
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_isMirror; } [param:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_isMirror = value; } }
        public double Dibg
        { get { return m_dibg; } set { m_dibg = value; } }
        public double Dingbg
        { get { return m_dingbg; } set { m_dingbg = value; } }
        public double Area
        { get { return m_area; } set { m_area = value; } }
        public bool IsSymmetrical
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_isSymmetrical; } [param:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_isSymmetrical = value; } }
        public ulong HdlPole
        { get { return m_hdlPole; } set { m_hdlPole = value; } }
        public bool IsSliceByMtjc
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_isSliceByMtjc; } [param:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_isSliceByMtjc = value; } }
        public List<ulong> HdlsMtjc
        { get { return m_hdlsMtjc; } set { m_hdlsMtjc = value; } }
        public List<double> ArrCT_PD
        { get { return m_arrCT_PD; } set { m_arrCT_PD = value; } }
        public List<double> ArrCT_PD2
        { get { return m_arrCT_PD2; } set { m_arrCT_PD2 = value; } }
        public List<double> ArrMidWidth
        { get { return m_arrMidWidth; } set { m_arrMidWidth = value; } }
        public double CT_High1
        { get { return m_ctHigh1; } set { m_ctHigh1 = value; } }
        public double CT_Width1
        { get { return m_ctWidth1; } set { m_ctWidth1 = value; } }

        //----------------------------------------
        protected unsafe void Init()
        {
            base.Init();
            // Any nonzero native result maps to true. For example, a return of 2 gives ret = 1 and
            // m_isMirror = true, while a return of 0 gives false.
            byte ret = (NativeMethods.DulijiParm_IsMirror(m_pImp) == 0) ? (byte)0 : (byte)1;
            m_isMirror = (ret != 0);
            m_dibg = NativeMethods.DulijiParm_GetDibg(((CDulijiParm*)m_pImp));
            m_dingbg = NativeMethods.DulijiParm_GetDingbg(((CDulijiParm*)m_pImp));
            m_area = NativeMethods.DulijiParm_GetArea(((CDulijiParm*)m_pImp));
            byte ret1 = (NativeMethods.DulijiParm_IsSymmetrical(((CDulijiParm*)m_pImp)) == 0) ? (byte)0 : (byte)1;
            m_isSymmetrical = (ret1 != 0);
            byte ret2 = (NativeMethods.DulijiParm_IsSliceByMtjc(((CDulijiParm*)m_pImp)) == 0) ? (byte)0 : (byte)1;
            m_isSliceByMtjc = (ret2 != 0);
            // These two go through the CT_High1 and CT_Width1 setters instead of the fields; the
            // setters only assign, so the result is the same.
            CT_High1 = NativeMethods.DulijiParm_GetCTHigh1(((CDulijiParm*)m_pImp));
            CT_Width1 = NativeMethods.DulijiParm_GetCTWidth1(((CDulijiParm*)m_pImp));
        }
        /// <summary>
        /// With true, FreeManagedResources runs and the finally block still calls
        /// base.Dispose(true) if it throws; with false, only the base is asked to release.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposeManagedResources)
        {
            if (disposeManagedResources == true)
            {
                try { FreeManagedResources(); }
                finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
    }
}
