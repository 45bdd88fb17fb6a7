/*
 * Holds a point and a direction vector for one entity on top of CBmEntParm. Init only runs the
 * base initialisation, so PtMenDuo and VctMenDuo keep their default values until they are
 * assigned.
 */
using VeldeVo.Common.CADBase;


namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmMenDuoParm:CBmEntParm
    {
        #region Properties

        public unsafe CPoint3d PtMenDuo
        {
            get { return pt_men_duo_; }
            set { pt_men_duo_ = value; }
        }

        public unsafe CVector3d VctMenDuo
        {
            get { return vct_men_duo_; }
            set { vct_men_duo_ = value; }
        }
        #endregion

        #region Constructor
        #endregion

        #region Methods

        protected void Init()
        {
            base.Init();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// When disposing is true, base.Dispose(true) sits in finally so the base cleanup still
        /// happens if ReleaseResources throws. When disposing is false, only the base cleanup runs.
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

        private CPoint3d pt_men_duo_;
        private CVector3d vct_men_duo_;
        #endregion
    }
}
