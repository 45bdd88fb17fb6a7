/*
 * Adds no fields to CBmEntParm. Init and SerializeImp simply defer to the base, and Dispose calls
 * DisposeImp before the base's own cleanup.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmWjxParm : CBmEntParm
    {
        #region key
        #endregion

        #region field
        #endregion

           #region prop
        #endregion


        #region ctor
        #endregion



        #region invoke
        #endregion

        #region unsafe
			 protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Delegates to the base with the same pointer, and the bool result is marshalled as one
        /// byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        #endregion

        #region dispose
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // DisposeImp is called only on an explicit dispose. On finalization, only
            // base.Dispose(false) runs.
            if (disposing)
            {
                try
                {
                    DisposeImp();
                }
                finally
                {
                 // Placed in finally so the base cleanup still runs if DisposeImp throws.
                 base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion
        #region ext
        #endregion
    }
}
