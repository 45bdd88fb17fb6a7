/*
 * Two roof parameter classes are defined here: one on CBmEntParm that holds the roof's sub-parts
 * in a list, and one on CBmGJ_EntParm that adds nothing to its base. Both forward initialization
 * to their bases and dispose managed state before the base disposal.
 */
using System.Collections.Generic;

using VeldeVo.Common.CADBase;
namespace VeldeVo.Common.BmCalParm
{
    #region CBmRoofParm
    /// <summary>
    /// 综合解 - 屋顶
    /// </summary>
    public partial class CBmRoofParm : CBmEntParm
    {
         /// <summary>
        /// 屋顶组成部分
        /// </summary>
        public List<CBmRoofSubParm> ArrSubRoof = new List<CBmRoofSubParm>();

        /// <summary>
        /// 初始化
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try {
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


    #region CBmGJ_RoofParm
    /// <summary>
    /// 归集解 - 屋顶
    /// </summary>
    public partial class CBmGJ_RoofParm : CBmGJ_EntParm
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
            // The native CGJ_EntParm record goes to the base unchanged, so this roof type adds
            // nothing to what is written and returns the base's success flag.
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
