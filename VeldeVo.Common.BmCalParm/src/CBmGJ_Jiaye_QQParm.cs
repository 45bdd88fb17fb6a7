/*
 * Adds nothing to CBmGJ_EntParm but its own disposal step. Init and SerializeImp forward to the
 * base unchanged. On explicit disposal, Dispose calls ReleaseParm and then passes the same
 * disposing flag on to the base.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.ExceptionServices;
    
    public class CBmGJ_Jiaye_QQParm : CBmGJ_EntParm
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

        /// <summary>
        /// The attribute lets this method's exception clauses see corrupted-state exceptions, so
        /// the finally around ReleaseParm covers those as well. With disposing false, only the base
        /// cleanup runs.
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
