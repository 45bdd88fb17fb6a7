/*
 * Holds geometry for one entity on top of CBmEntParm: six outline polylines, two elevations, a
 * width and height, an X/Y vector pair, an insert point, an integer direction code and a mirror
 * flag. Init copies only the numeric values and the mirror flag from the object m_pImp refers to,
 * by calling one bm_mkq_parm_get_ function per value. The polylines, vectors and insert point are
 * not read there and stay at their defaults until assigned through their properties. Dispose
 * releases this class's resources before passing control to CBmEntParm.
 */
using VeldeVo.Common.CADBase;


namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmMkqParm:CBmEntParm
    {
        #region Properties

        public unsafe CPolyline PlyBound
        {
            get { return ply_bound_; }
            set { ply_bound_ = value; }
        }

        public unsafe CPolyline PlyLeft
        {
            get { return ply_left_; }
            set { ply_left_ = value; }
        }

        public unsafe CPolyline PlyRight
        {
            get { return ply_right_; }
            set { ply_right_ = value; }
        }

        public unsafe CPolyline PlyTop
        {
            get { return ply_top_; }
            set { ply_top_ = value; }
        }

        public unsafe CPolyline PlyBtm
        {
            get { return ply_btm_; }
            set { ply_btm_ = value; }
        }

        public unsafe CPolyline PlyHole
        {
            get { return ply_hole_; }
            set { ply_hole_ = value; }
        }

        public unsafe double DownBG
        {
            get { return down_bg_; }
            set { down_bg_ = value; }
        }

        public unsafe double TopBG
        {
            get { return top_bg_; }
            set { top_bg_ = value; }
        }

        public unsafe double Width
        {
            get { return width_; }
            set { width_ = value; }
        }

        public unsafe double Height
        {
            get { return height_; }
            set { height_ = value; }
        }

        public unsafe CVector3d VctX
        {
            get { return vx_; }
            set { vx_ = value; }
        }

        public unsafe CVector3d VctY
        {
            get { return vy_; }
            set { vy_ = value; }
        }

        public unsafe CPoint3d PtInsert
        {
            get { return insert_; }
            set { insert_ = value; }
        }

        /// <summary>
        /// Integer code copied as-is from bm_mkq_parm_get_jm_dirc. No range check is made on it
        /// here or in the setter.
        /// </summary>
        public unsafe int JmDirc
        {
            get { return jm_dirc_; }
            set { jm_dirc_ = value; }
        }

        public unsafe bool IsMirror
        {
            get { return mir_; }
            set { mir_ = value; }
        }
        #endregion

        #region Constructor
        #endregion

        #region Methods

        /// <summary>
        /// Runs the base initialisation first and then overwrites six of the fields with the values
        /// held by m_pImp. Any values set earlier through those six properties are replaced each
        /// time this runs.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();
            this.down_bg_ = bm_mkq_parm_get_down_bg(m_pImp);
            this.top_bg_ = bm_mkq_parm_get_top_bg(m_pImp);
            this.width_ = bm_mkq_parm_get_width(m_pImp);
            this.height_ = bm_mkq_parm_get_height(m_pImp);
            this.jm_dirc_ = bm_mkq_parm_get_jm_dirc(m_pImp);
            // Any nonzero result counts as mirrored. For example, 0 gives false, while 2 gives
            // true.
            this.mir_ = bm_mkq_parm_get_mir(m_pImp) == 0 ? false : true;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// ReleaseResources is called only on the disposing path. The finally block guarantees
        /// base.Dispose(true) even if ReleaseResources throws, and a call with false goes straight
        /// to base.Dispose(false).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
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
        #endregion
        #region Delegates and Events

        #endregion

        #region Fields

        /// <summary>
        /// These six polylines, the two vectors and the insert point are never filled by Init. Only
        /// their setters change them.
        /// </summary>
        private CPolyline ply_bound_;
        private CPolyline ply_left_;
        private CPolyline ply_right_;
        private CPolyline ply_top_;
        private CPolyline ply_btm_;
        private CPolyline ply_hole_;
        private double down_bg_;
        private double top_bg_;
        private double width_;
        private double height_;
        private CVector3d vx_;
        private CVector3d vy_;
        private CPoint3d insert_;
        private int jm_dirc_;
        private bool mir_;
        #endregion
    }
}
