/*
 * Declares eight partial parameter classes, each with an Init, a serialization override and a
 * dispose override. Five derive from CBmGJ_EntParm and serialize through a CGJ_EntParm pointer,
 * and three derive from CBmEntParm and use a CPmEntParm pointer. Init and SerializeImp only
 * forward to the base class. Dispose calls ReleaseParm on explicit disposal and then always runs
 * the base Dispose.
 */
using System.Runtime.ExceptionServices;

using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    #region 精细参数

    public partial class CBmGJ_Jiaye_QQParm : CBmGJ_EntParm
    {
        /// <summary>
        /// Declared without override, so this Init hides the base method: only calls made through
        /// this class's own type reach it, and it just runs the base initialization.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Passes the caller's unmanaged pointer straight to the base serializer and returns its
        /// success flag unchanged; no field of this class is written here.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // disposing is true for an explicit Dispose call and false when reached from a
            // finalizer; ReleaseParm is only called in the first case.
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    // Placed in finally so the base cleanup still runs when ReleaseParm throws;
                    // that exception then propagates once the base Dispose returns.
                    base.Dispose(disposing);
                }
            }
            else
            {
                // On the finalizer path only the base cleanup runs.
                base.Dispose(disposing);
            }
        }
    }

    #endregion

    #region 总体参数
    public partial class CBmLianLiangParm : CBmEntParm
    {
        /// <summary>
        /// Same forwarding Init as above, here hiding CBmEntParm.Init rather than the CBmGJ_EntParm
        /// one.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Forwards to the CPmEntParm-based serializer of CBmEntParm, not the CGJ_EntParm one used
        /// by the GJ classes.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    // Base disposal runs after ReleaseParm, whether or not it succeeded.
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

    }

    public partial class CBmGJ_LianLiangParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// The pointer and the result pass through untouched, as in the first class.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }

    public partial class CBmGJ_LineComParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Nothing is added to the base serialization, so the base result alone decides success.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }

    public partial class CBmLineEntParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Forwards to the CPmEntParm serializer of CBmEntParm; the returned flag is the base's.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

    }

    public partial class CBmGJ_LouTiParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Release happens before base cleanup, matching every class in this file.
                    ReleaseParm();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }

    public partial class CBmLXBanParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Same pass-through as the other CBmEntParm classes here.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

    }

    public partial class CBmGJ_MenDuoParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// As in the other GJ classes, the pointer and the result pass through untouched.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseParm();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                // Last class keeps the same order: ReleaseParm then base cleanup when disposing,
                // base cleanup alone otherwise.
                base.Dispose(disposing);
            }
        }
    }
    #endregion
}
