/*
 * Keeps the parameters of a CBmEntParm-derived entity in managed fields and properties, loading
 * part of them from native code. Init runs the base initialization and then copies DiBG,
 * DwhHeight, the IsLeftIsOutter flag, FrameH, FrameB and the HasBottomEdge flag from the
 * CDwhFrameParm that m_pImp points to. The three polylines start as new objects, ArrEdgeInfo
 * starts null and HdlDwh starts at zero. Init touches none of these, so they change only through
 * their setters.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;
using System.Collections.Generic;

namespace VeldeVo.Common.BmCalParm
{
    //-------------------------------------------------
    public partial class CBmDwhFrameParm : CBmEntParm
    {
        double m_diBG;double m_dwhHeight;CPolyline m_plyCent = new CPolyline();
        bool m_isLeftIsOutter;CPolyline m_plyDwhJM = new CPolyline();
        CPolyline m_plyOutterJM = new CPolyline();
        /// <summary>
        /// ArrEdgeInfo has no initializer, so it returns null until assigned, and readers must
        /// check it before iterating.
        /// </summary>
        List<int> m_arrEdgeInfo;double m_blFrameH;
        double m_blFrameB;bool m_hasBottomEdge;
        ulong m_hdlDwh;
        
        //----------------------------------------
        public double DiBG
        { get { return m_diBG; } set { m_diBG = value; } }
        public double DwhHeight
        { get { return m_dwhHeight; } set { m_dwhHeight = value; } }
        public CPolyline PlyCent
        { get { return m_plyCent; } set { m_plyCent = value; } }
        public bool IsLeftIsOutter
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_isLeftIsOutter; } [param:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_isLeftIsOutter = value; } }
        public CPolyline PlyDwhJM
        { get { return m_plyDwhJM; } set { m_plyDwhJM = value; } }
        public CPolyline PlyOutterJM
        { get { return m_plyOutterJM; } set { m_plyOutterJM = value; } }
        public List<int> ArrEdgeInfo
        { get { return m_arrEdgeInfo; } set { m_arrEdgeInfo = value; } }
        public double BlFrameH
        { get { return m_blFrameH; } set { m_blFrameH = value; } }
        public double BlFrameB
        { get { return m_blFrameB; } set { m_blFrameB = value; } }
        public bool HasBottomEdge
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_hasBottomEdge; } [param:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_hasBottomEdge = value; } }
        public ulong HdlDwh
        { get { return m_hdlDwh; } set { m_hdlDwh = value; } }

        //------------------------------
        protected unsafe void Init()
        {
            base.Init();
            m_diBG = NativeMethods.DwhFrameParm_GetDiBG(((CDwhFrameParm*)m_pImp));
            m_dwhHeight = NativeMethods.DwhFrameParm_GetDwhHeight(((CDwhFrameParm*)m_pImp));
            // The native flag is narrowed to 0 or 1 before it becomes a bool, so any nonzero
            // value, say 5, yields true.
            byte canret = (NativeMethods.DwhFrameParm_IsLeftIsOutter(((CDwhFrameParm*)m_pImp)) == 0) ? (byte)0 : (byte)1;
            m_isLeftIsOutter = (canret != 0);
            // The native FrameH and FrameB values feed the Bl-prefixed fields, so BlFrameH and
            // BlFrameB reflect the native object after Init.
            m_blFrameH = NativeMethods.DwhFrameParm_GetFrameH(((CDwhFrameParm*)m_pImp));
            m_blFrameB = NativeMethods.DwhFrameParm_GetFrameB(((CDwhFrameParm*)m_pImp));
            byte ret = (NativeMethods.DwhFrameParm_HasBottomEdge(((CDwhFrameParm*)m_pImp)) == 0) ? (byte)0 : (byte)1;
            m_hasBottomEdge = (ret != 0);
        }
        /// <summary>
        /// FreeManagedResources runs only on the true path. It sits inside try so that the base
        /// disposal in finally still happens if it throws.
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
