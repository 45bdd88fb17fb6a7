/*
 * Exposes values of a native CDwhEnt_DiffParm object, reached through m_pImp, as managed
 * properties. Init first runs the base initialisation and then copies four of those values across
 * through Module1. Disposal releases the native object before the base class cleans up.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmDwhEnt_DiffParm : CBmEntParm
    {
        private double m_blBtmBG = 0;
        public double BlBtmBG { get { return m_blBtmBG; } set { m_blBtmBG = value; } }

        /// <summary>构件类型</summary>
        private int m_nDwhType = 0;
        /// <summary>构件类型</summary>
        public int DwhType { get { return m_nDwhType; } set { m_nDwhType = value; } }

        /// <summary>是否主体构件</summary>
        private int m_nIsHost = 0;	
        /// <summary>是否主体构件</summary>
        public int IsHost { get { return m_nIsHost; } set { m_nIsHost = value; } }

        /// <summary>构件基准点</summary>
        private CPoint3d m_ptBase = null;	
        /// <summary>构件基准点</summary>
        public CPoint3d PtBase { get { return m_ptBase; } set { m_ptBase = value; } }

        /// <summary>构件中线</summary>
        private CPolyline m_plyCent = null;	
        /// <summary>构件中线</summary>
        public CPolyline PlyCent { get { return m_plyCent; } set { m_plyCent = value; } }

        private CPolyline m_plyEdge = null;
        public CPolyline PlyEdge { get { return m_plyEdge; } set { m_plyEdge = value; } }

        /// <summary>构件面积</summary>
        private double m_blArea = 0;
        /// <summary>构件面积</summary>
        public double BlArea { get { return m_blArea; } set { m_blArea = value; } }

        /// <summary>
        /// Init does not fill PtBase, PlyCent or PlyEdge, so they stay null until a caller assigns
        /// them through their setters.
        /// </summary>
        protected unsafe void Init()
        {
            // Base initialisation runs before the four reads below. Each read casts m_pImp to
            // CDwhEnt_DiffParm*, so m_pImp must point to an object of that native type by this
            // point.
            base.Init();
            BlBtmBG = Module1.GetBlBtmBG((CDwhEnt_DiffParm*)m_pImp);
            DwhType = Module1.GetDwhType((CDwhEnt_DiffParm*)m_pImp);//构件类型
            IsHost = Module1.GetIsHost((CDwhEnt_DiffParm*)m_pImp);//是否主体构件
            BlArea = Module1.GetBlArea((CDwhEnt_DiffParm*)m_pImp);//构件面积
        }

        [HandleProcessCorruptedStateExceptions]    
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // When A_0 is true, ReleaseImp runs, and the finally makes base.Dispose(true) run even
            // if ReleaseImp throws. When A_0 is false, ReleaseImp is skipped and only
            // base.Dispose(false) runs.
            if (A_0)
            {
                try
                {
                    ReleaseImp();
                }
                finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
