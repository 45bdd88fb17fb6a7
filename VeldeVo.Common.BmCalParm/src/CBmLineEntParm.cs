/*
 * Adds no fields to CBmEntParm. Init and SerializeImp forward unchanged to the base, and Dispose
 * calls ReleaseParm before the base cleanup only when disposing explicitly.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.ExceptionServices;
    
    public class CBmLineEntParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        /// <summary>
        /// The base call sits in a finally, so base.Dispose(true) still runs if ReleaseParm throws.
        /// The finalizer path passes false straight to the base without releasing.
        /// </summary>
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
}
