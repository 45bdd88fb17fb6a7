/*
 * Carries no members beyond CBmGJ_EntParm's. Init and SerializeImp delegate to the base, and
 * Dispose releases the native object before base disposal.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_GuoLiangParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CGJ_EntParm* pParm)
        {
            // pParm reaches the base untouched, and its bool result is returned as is.
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The try/finally orders cleanup: ReleaseImp runs first, then base.Dispose(true) runs
            // even on an exception. The false path skips ReleaseImp.
            if (A_0)
            {
                try
                {
                    ReleaseImp();
                }
                finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
