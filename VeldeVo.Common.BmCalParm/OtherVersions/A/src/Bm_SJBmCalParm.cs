/*
 * Steel bar and step parameter classes with the shared lifecycle. CBmSteelBarParm builds on
 * CBmEntParm and serializes through a CPmEntParm pointer, while CBmGJ_StepExParm and
 * CBmGJ_StepParm build on CBmGJ_EntParm with a CGJ_EntParm pointer. Each SerializeImp only
 * forwards to its base and returns its result, and each Dispose runs ReleaseManagedResources
 * before base disposal when called explicitly.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.CADView;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmSteelBarParm : CBmEntParm
    {
        #region 类整理构造析构函数
        /// <summary>
        /// Hides rather than overrides the base Init, so it only runs when called through this
        /// type.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            // Explicit disposal may touch managed members; finalization must not, as they may
            // already have been collected.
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

    public partial class CBmGJ_StepExParm : CBmGJ_EntParm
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

    public partial class CBmGJ_StepParm : CBmGJ_EntParm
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
                    // The finally block keeps base cleanup from being skipped when the managed
                    // release throws.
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
