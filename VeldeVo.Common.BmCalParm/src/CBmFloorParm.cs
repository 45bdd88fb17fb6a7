/*
 * Holds a parameter set on top of CBmEntParm: a polyline, five points, a type flag, a BgForNoXie
 * value, a room com id and a list of polylines shared with the base. The constructor installs this
 * class's own list as the base's ArrBD, and the ArrBD property reads and writes the base's
 * reference directly. Init runs the base initialization and then loads the type flag, BgForNoXie
 * and room com id from the native CFloorParm. The polyline and points stay as newly created
 * objects.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;
using System.Collections.Generic;

namespace VeldeVo.Common.BmCalParm
{
    //------------------------------------------
    public partial class CBmFloorParm : CBmEntParm
    {
        CPolyline m_plPl = new CPolyline();
        double m_dBgForNoXie ;bool m_bType ;
        CPoint3d m_pt1 = new CPoint3d();
        CPoint3d m_pt2 = new CPoint3d();
        CPoint3d m_pt3 = new CPoint3d();
        CPoint3d m_ptTopMost = new CPoint3d();
        CPoint3d m_ptBotMost = new CPoint3d();
        int m_roomComId ;
        /// <summary>
        /// This starts as an empty list, so callers can add to it without a null check unless it is
        /// replaced with null. The constructor hands it to the base, which holds the list.
        /// </summary>
        List<CPolyline> m_arrBD = new List<CPolyline>();

        public CBmFloorParm()
        {
            // After this line the base and m_arrBD refer to one list, so an add through either is
            // seen by both. A later ArrBD set changes only the base's reference, and m_arrBD keeps
            // the first list.
            base.ArrBD = m_arrBD;
        }
        
        public CPolyline Pl_Pl
        { get { return m_plPl; } set { m_plPl = value; } }
        public double D_dBgForNoXie
        { get { return m_dBgForNoXie; } set { m_dBgForNoXie = value; } }
        public bool B_Type
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_bType; } [param:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_bType = value; } }
        public CPoint3d Pt_Pt1
        { get { return m_pt1; } set { m_pt1 = value; } }
        public CPoint3d Pt_Pt2
        { get { return m_pt2; } set { m_pt2 = value; } }
        public CPoint3d Pt_Pt3
        { get { return m_pt3; } set { m_pt3 = value; } }
        public CPoint3d Pt_TopMost
        { get { return m_ptTopMost; } set { m_ptTopMost = value; } }
        public CPoint3d Pt_BotMost
        { get { return m_ptBotMost; } set { m_ptBotMost = value; } }
        public int S_roomComId
        { get { return m_roomComId; } set { m_roomComId = value; } }
        /// <summary>
        /// The base's list, which base code and Serialize read. The setter accepts null, which
        /// would undo the empty-list default.
        /// </summary>
        public List<CPolyline> ArrBD
        { get { return base.ArrBD; } set { base.ArrBD = value; } }

        protected unsafe void Init()
        {
            base.Init();
            // The FloorParm_GetType result is reduced to 0 or 1, so B_Type is true for every
            // nonzero native value.
            byte ret = (NativeMethods.FloorParm_GetType(((CFloorParm*)m_pImp)) == 0) ? (byte)0 : (byte)1;
            m_bType = (ret != 0);
            m_dBgForNoXie = NativeMethods.FloorParm_GetBgForNoXie(((CFloorParm*)m_pImp));
            m_roomComId = NativeMethods.FloorParm_GetRoomComId(((CFloorParm*)m_pImp));
        }
        /// <summary>
        /// base.Dispose(true) sits in finally, so the base still releases its resources when
        /// FreeManagedResources throws.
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
