/*
 * Carries a CBmGJ_EntParm-based parameter without adding state of its own. Init and SerializeImp
 * pass straight through to the base, and Dispose adds only a ReleaseImp call on the
 * explicit-dispose path before handing over to the base.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.ExceptionServices;
    
    public class CBmGJ_Jiaye_LBParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Runs only when disposing is true, not on the finalizer path. The finally
                    // makes base.Dispose(true) run even if ReleaseImp throws.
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
