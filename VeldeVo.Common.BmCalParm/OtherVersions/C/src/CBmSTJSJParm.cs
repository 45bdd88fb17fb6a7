/*
 * Parameter class for a wet-curtain filter device that keeps its sub-entries in a list; setup goes
 * to CBmEntParm, and disposal releases managed state first, then the base.
 */
using System.Collections.Generic;

using VeldeVo.Common.CADBase;
namespace VeldeVo.Common.BmCalParm
{
    #region CBmSTJSJParm
    /// <summary>
    /// 综合解 - 湿帘井过滤装置
    /// </summary>
    public partial class CBmSTJSJParm : CBmEntParm
    {
         /// <summary>
        /// 散热段
        /// </summary>
        public List<CBmSimSTJSJParm> ArrSubStjsj = new List<CBmSimSTJSJParm>();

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
