/*
 * Roof and room parameter classes. CBmRoofParm derives from CBmEntParm and carries a list of
 * sub-roof entries, while CBmGJ_RoofParm and CBmGJ_RoomParm derive from CBmGJ_EntParm and pass
 * serialization of the native CGJ_EntParm pointer straight to their base. All three dispose by
 * calling ReleaseManagedResources on explicit disposal and then the base, which finally keeps from
 * being skipped.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.CADView;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 屋面 参数
    /// </summary>
    public partial class CBmRoofParm : CBmEntParm
    {
           /// <summary>
           /// Public mutable field; neither Init nor Dispose in this part refers to it, and
           /// CBmRoofParm has no SerializeImp override here, so its serialization rests on the
           /// base.
           /// </summary>
           public List<CBmRoofSubParm> ArrSubRoof;
        #region 类整理构造析构函数
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Managed release happens only when disposing is true; the finalizer path goes straight to
        /// base.Dispose(false).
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

    public partial class CBmGJ_RoofParm : CBmGJ_EntParm
    {
        #region 类整理构造析构函数

        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Returns the base result unchanged.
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

    public partial class CBmGJ_RoomParm : CBmGJ_EntParm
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
}
