/*
 * Six parameter classes derived from CBmGJ_EntParm share one identical lifecycle part. Init
 * forwards to the base initializer, SerializeImp hands the native CGJ_EntParm pointer straight to
 * the base serializer and returns its result, and Dispose splits explicit disposal from
 * finalization. None of these parts adds fields or state of its own, so each class here behaves
 * exactly as CBmGJ_EntParm does, plus the ReleaseManagedResources call on explicit disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.CADView;

namespace VeldeVo.Common.BmCalParm
{
    public partial class TcqFrameParameters : CBmGJ_EntParm
    {
        #region 类整理构造析构函数

        /// <summary>
        /// Declared without override, so it hides rather than overrides any base Init: a call
        /// through a CBmGJ_EntParm reference runs the base version, and only calls through this
        /// type reach this one.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Passes the caller's native pointer unchanged to the base serializer; the pointer must
        /// stay valid for the whole call, and the base's success flag is returned as is.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            // True means an explicit Dispose call, where managed members are still live and may be
            // released; false means finalization, where they must not be touched.
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    // Sits in finally so the base releases its part even if
                    // ReleaseManagedResources throws; the exception still propagates after that.
                    base.Dispose(disposing);
                }
            }
            else
            {
                // The finalizer path skips ReleaseManagedResources and lets only the base clean
                // up.
                base.Dispose(false);
            }
        }
        #endregion
    }

    public partial class CBmGJ_TiaoJiParm : CBmGJ_EntParm
    {
        #region 类整理构造析构函数

        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Same pattern as TcqFrameParameters: the base initializer, pass-through serialization and
        /// two-path disposal.
        /// </summary>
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

    public partial class CBmGJ_TiBanParm : CBmGJ_EntParm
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

    public partial class CBmGJ_TWindowParm : CBmGJ_EntParm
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

    public partial class CBmGJ_TYParm : CBmGJ_EntParm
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

    public partial class UxfbjFrameParameters : CBmGJ_EntParm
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

        /// <summary>
        /// Same try/finally ordering: base disposal runs last, and it runs even when the managed
        /// release fails.
        /// </summary>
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
}
