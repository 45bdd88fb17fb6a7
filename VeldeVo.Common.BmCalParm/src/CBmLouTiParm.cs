/*
 * Holds placement values for one entity on top of CBmEntParm: a base point, a rotation angle, a
 * mirror flag, a perpendicular Y vector and a mirror matrix. Init fills only the rotation angle
 * and the mirror flag from the object m_pImp refers to. The point, vector and matrix keep their
 * default values until they are assigned through their properties.
 */
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmLouTiParm:CBmEntParm
    {
        #region Properties

        public unsafe CPoint3d PtBase
        {
            get { return pt_base_; }
            set { pt_base_ = value; }
        }

        public unsafe double RotateAngle
        {
            get { return rotate_angle_; }
            set { rotate_angle_ = value; }
        }

        public unsafe bool IsMirror
        {
            get { return mir_; }
            set { mir_ = value; }
        }

        public unsafe CVector3d VctPerpY
        {
            get { return vct_perp_y_; }
            set { vct_perp_y_ = value; }
        }

        public unsafe CMatrix3d MatMirror
        {
            get { return mat_mir_; }
            set { mat_mir_ = value; }
        }
        #endregion

        #region Constructor
        #endregion

        #region Methods

        protected unsafe void Init()
        {
            base.Init();
            this.rotate_angle_ = bm_lou_ti_parm_get_rotate_angle(m_pImp);
            // Any nonzero result counts as mirrored. For example, 0 gives false, while 1 or -1
            // give true.
            this.mir_ = bm_lou_ti_parm_get_mir(m_pImp) == 0 ? false : true;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// ReleaseResources runs only when disposing is true. The finally block makes sure
        /// base.Dispose(true) still runs if ReleaseResources throws.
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

        private CPoint3d pt_base_;
        private double rotate_angle_;
        private bool mir_;
        private CVector3d vct_perp_y_;
        private CMatrix3d mat_mir_;
        #endregion
    }
}
