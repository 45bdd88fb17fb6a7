/*
 * Parameter class for a heat-dissipation section with no fields of its own; Init and SerializeImp
 * forward to CBmGJ_EntParm unchanged, and Dispose releases managed state first, then the base.
 */
using VeldeVo.Common.CADBase;
namespace VeldeVo.Common.BmCalParm
{
    #region CBmGJ_SSParm
    /// <summary>
    /// 归集解 - 散热段
    /// </summary>
    public partial class CBmGJ_SSParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 初始化
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // The native record pointer is passed through untouched, so both what gets written and
            // the success flag come from the base implementation.
            return base.SerializeImp(pParm);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        }
    }
    #endregion
}
