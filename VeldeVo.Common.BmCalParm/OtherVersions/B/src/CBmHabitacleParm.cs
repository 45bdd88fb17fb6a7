/*
 * Builds on CBmDwhEntParm and serialises via a CPmEntParm* pointer. Init and SerializeImp only
 * call the base, and Dispose releases the native object ahead of base disposal.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmHabitacleParm : CBmDwhEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CPmEntParm* pParm)
        {
            // Returns whatever CBmDwhEntParm's serialisation of pParm returns.
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The native release comes first when A_0 is true, and the finally still runs
            // base.Dispose(true) if it throws. When A_0 is false, ReleaseImp is not called.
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
