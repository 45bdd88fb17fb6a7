/*
 * Holds no fields of its own on top of CBmGJ_EntParm. Init and SerializeImp forward unchanged to
 * the base, so the native CGJ_EntParm pointer reaches the base untouched, and Dispose calls
 * ReleaseImp before the base cleanup when disposing explicitly.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.ExceptionServices;
    
    public class CBmGJ_Jiaye_QBParm : CBmGJ_EntParm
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
                    // Skipped when called with false. If it throws, the finally still runs
                    // base.Dispose(true) before the exception leaves.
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
