/*
 * A CBmEntParm subclass without extra fields. Initialization and CPmEntParm serialization pass
 * straight to the base, and explicit disposal calls ReleaseParm before base cleanup.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.ExceptionServices;
    
    public class CBmLianLiangParm : CBmEntParm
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
        /// The attribute lets this method's clauses handle corrupted-state exceptions too. When
        /// disposing is false, ReleaseParm is skipped and only the base cleanup runs.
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
