/*
 * Holds a CBmEntParm-derived parameter set made of a BlBtmBG value, a type code, a host value kept
 * as an int, a base point, two polylines and an area. Init runs the base initialization and then
 * copies BtmBG, DwhType, IsHost and Area from the native CDwhEnt_DiffParm behind m_pImp. PtBase,
 * PlyCent and PlyEdge are not loaded there and stay as the fresh objects their initializers
 * create.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //----------------------------------------------
    public partial class CBmDwhEnt_DiffParm : CBmEntParm
    {
        /// <summary>
        /// m_isHost is an int, not a bool, so the native value passes through unchanged rather than
        /// being reduced to 0 or 1 as the bool flags in the other classes are.
        /// </summary>
        double m_blBtmBG;int m_dwhType;int m_isHost;
        CPoint3d m_ptBase = new CPoint3d();
        CPolyline m_plyCent = new CPolyline();
        CPolyline m_plyEdge = new CPolyline();
        double m_blArea;
        //------------------------------------------
        public double BlBtmBG
        { get { return m_blBtmBG; } set { m_blBtmBG = value; } }
        public int DwhType
        { get { return m_dwhType; } set { m_dwhType = value; } }
        public int IsHost
        { get { return m_isHost; } set { m_isHost = value; } }
        public CPoint3d PtBase
        { get { return m_ptBase; } set { m_ptBase = value; } }
        public CPolyline PlyCent
        { get { return m_plyCent; } set { m_plyCent = value; } }
        public CPolyline PlyEdge
        { get { return m_plyEdge; } set { m_plyEdge = value; } }
        public double BlArea
        { get { return m_blArea; } set { m_blArea = value; } }

        //----------------------
        protected unsafe void Init()
        {
            base.Init();
            m_blBtmBG = NativeMethods.DwhEnt_DiffParm_GetBtmBG(((CDwhEnt_DiffParm*)m_pImp));
            m_dwhType = NativeMethods.DwhEnt_DiffParm_GetDwhType(((CDwhEnt_DiffParm*)m_pImp));
            m_isHost = NativeMethods.DwhEnt_DiffParm_GetIsHost(((CDwhEnt_DiffParm*)m_pImp));
            m_blArea = NativeMethods.DwhEnt_DiffParm_GetArea(((CDwhEnt_DiffParm*)m_pImp));
        }
        /// <summary>
        /// On true, managed resources are freed first, and base.Dispose(true) follows in finally
        /// even when that step throws.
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
