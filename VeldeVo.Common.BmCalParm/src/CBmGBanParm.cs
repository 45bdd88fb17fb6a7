/*
 * Holds a regular-arc flag, begin, end, far and near points, a bulge and a GG value for a
 * CBmEntParm-derived entity. Init runs the base initialization and then loads only the flag, bulge
 * and GG from the native CGBanParm. The four points stay as freshly created CPoint3d objects until
 * they are set.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //------------------------------------------
    public partial class CBmGBanParm : CBmEntParm
    {
        bool m_isRegularArc ;
        CPoint3d m_ptBegin = new CPoint3d();
        CPoint3d m_ptEnd = new CPoint3d();
        double m_gBanBulge;
        double m_gg;
        CPoint3d m_ptFar = new CPoint3d();
        CPoint3d m_ptNear = new CPoint3d();
        
        public bool IsRegularArc
        { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]get { return m_isRegularArc; } [param: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { m_isRegularArc = value; } }
        public CPoint3d PtBegin
        { get { return m_ptBegin; } set { m_ptBegin = value; } }
        public CPoint3d PtEnd
        { get { return m_ptEnd; } set { m_ptEnd = value; } }
        public double GBanBulge
        { get { return m_gBanBulge; } set { m_gBanBulge = value; } }
        public double GG
        { get { return m_gg; } set { m_gg = value; } }
        public CPoint3d PtFar
        { get { return m_ptFar; } set { m_ptFar = value; } }
        public CPoint3d PtNear
        { get { return m_ptNear; } set { m_ptNear = value; } }

        protected unsafe void Init()
        {
            base.Init();
            // A nonzero native result becomes true through the 0/1 byte. For example, 0 gives
            // false, and 1 or any other value gives true.
            byte ret = (NativeMethods.GBanParm_IsRegularArc(((CGBanParm*)m_pImp)) == 0) ? (byte)0 : (byte)1;
            m_isRegularArc = (ret != 0);
            m_gBanBulge = NativeMethods.GBanParm_GetBulge(((CGBanParm*)m_pImp));
            m_gg = NativeMethods.GBanParm_GetGG(((CGBanParm*)m_pImp));
        }
        /// <summary>
        /// A true argument releases managed resources and then the base in finally; false goes
        /// straight to base.Dispose(false).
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
