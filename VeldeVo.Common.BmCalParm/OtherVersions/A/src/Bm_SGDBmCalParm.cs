/*
 * SgdParameters and CBmGJ_SSParm follow the shared parameter lifecycle. Init defers to the base,
 * SerializeImp forwards its native pointer to the base serializer and returns its flag, and
 * Dispose releases managed resources before base disposal, on the explicit path only.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.CADView;

namespace VeldeVo.Common.BmCalParm
{
    public partial class SgdParameters : CBmEntParm
    {
        #region 类整理构造析构函数
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Unlike the CBmGJ_EntParm-based classes, this one overrides the CBmEntParm serializer,
        /// whose pointer type is CPmEntParm rather than CGJ_EntParm.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }

    public partial class CBmGJ_SSParm : CBmGJ_EntParm
    {
        #region 类整理构造析构函数

        protected void Init()
        {
            base.Init();
        }

        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    // Runs even if ReleaseManagedResources throws.
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
