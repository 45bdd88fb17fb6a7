/*
 * Parameter class derived from CBmEntParm that holds a list of CBmSimSTJSJParm entries and follows
 * the shared init and two-path disposal pattern, without a SerializeImp override of its own.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.CADView;

namespace VeldeVo.Common.BmCalParm
{
    public partial class StjsjParameters : CBmEntParm
    {
        /// <summary>
        /// Public and mutable; nothing in this part reads or disposes it.
        /// </summary>
        public List<CBmSimSTJSJParm> ArrSubStjsj;
        #region 类整理构造析构函数
        protected void Init()
        {
            base.Init();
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
