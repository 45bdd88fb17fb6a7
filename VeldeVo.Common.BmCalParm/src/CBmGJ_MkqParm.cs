/*
 * Wraps a native CGJ_MkqParm object, reached through the inherited m_pImp pointer, in a managed
 * parameter type derived from CBmGJ_EntParm. It exposes polylines, axis vectors, an insert point
 * and scalar values as settable properties. Init calls base.Init first and then copies several of
 * the scalars from the native object. Dispose releases the native part before handing off to the
 * base class.
 */
namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class CBmGJ_MkqParm : CBmGJ_EntParm
    {
        /// <summary>
        /// Init does not fill the polyline, vector or insert-point fields, so they hold only what
        /// callers assign through the properties.
        /// </summary>
        private CPolyline m_plyBound;
        private CPolyline m_plyLeft;
        private CPolyline m_plyRight;
        private CPolyline m_plyTop;
        private CPolyline m_plyBtm;
        private CPolyline m_plyHole;
        private double m_downBG;
        private double m_topBG;
        private double m_width;
        private double m_height;
        private CVector3d m_vctX;
        private CVector3d m_vctY;
        private CPoint3d m_ptInsert;
        private int m_jmDirc;
        private bool m_isMirror;
        public CPolyline PlyBound { get => this.m_plyBound;  set => this.m_plyBound = value; }

        public CPolyline PlyLeft { get => this.m_plyLeft;  set => this.m_plyLeft = value; }

        public CPolyline PlyRight { get => this.m_plyRight;  set => this.m_plyRight = value; }

        public CPolyline PlyTop { get => this.m_plyTop;  set => this.m_plyTop = value; }

        public CPolyline PlyBtm { get => this.m_plyBtm;  set => this.m_plyBtm = value; }

        public CPolyline PlyHole { get => this.m_plyHole;  set => this.m_plyHole = value; }

        public double DownBG { get => this.m_downBG;  set => this.m_downBG = value; }

        public double TopBG { get => this.m_topBG;  set => this.m_topBG = value; }

        public double Width { get => this.m_width;  set => this.m_width = value; }

        public double Height { get => this.m_height;  set => this.m_height = value; }

        public CVector3d VctX { get => this.m_vctX;  set => this.m_vctX = value; }

        public CVector3d VctY { get => this.m_vctY;  set => this.m_vctY = value; }

        public CPoint3d PtInsert { get => this.m_ptInsert;  set => this.m_ptInsert = value; }

        public int JmDirc { get => this.m_jmDirc;  set => this.m_jmDirc = value; }

        /// <summary>
        /// MarshalAs U1 marshals the flag as a single byte in both directions.
        /// </summary>
        public bool IsMirror { [return: MarshalAs(UnmanagedType.U1)] get => this.m_isMirror;  [param: MarshalAs(UnmanagedType.U1)] set => this.m_isMirror = value; }

        /// <summary>
        /// The values are read once and cached, and the properties return the cached copies, so
        /// later native changes are seen only if Init runs again.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();
            // Each getter gets m_pImp reinterpreted as a CGJ_MkqParm pointer, so m_pImp must point
            // to that native type when Init runs.
            this.m_downBG = Module1.GetDownBG((CGJ_MkqParm* ) this.m_pImp);
            this.m_topBG = Module1.GetTopBG((CGJ_MkqParm* ) this.m_pImp);
            this.m_width = Module1.GetWidth((CGJ_MkqParm* ) this.m_pImp);
            this.m_height = Module1.GetHeight((CGJ_MkqParm* ) this.m_pImp);
            this.m_jmDirc = Module1.GetJmDirc((CGJ_MkqParm* ) this.m_pImp);
            // The native value becomes a bool by comparing it with zero, so 2 gives true and 0
            // gives false.
            this.m_isMirror = Module1.GetIsMirror((CGJ_MkqParm* ) this.m_pImp) != 0;
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit dispose path calls ReleaseMkqImp. The finalizer path just forwards
            // false to the base.
            if (disposing)
            {
                try
                {
                    // The finally block makes sure base.Dispose(true) still runs if ReleaseMkqImp
                    // throws.
                    this.ReleaseMkqImp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
