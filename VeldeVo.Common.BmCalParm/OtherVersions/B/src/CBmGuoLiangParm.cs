/*
 * Derives from CBmEntParm and serialises through a CPmEntParm* pointer. Init and SerializeImp
 * forward to the base, and Dispose releases the native object before base disposal.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGuoLiangParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CPmEntParm* pParm)
        {
            // The base's result for pParm is returned unchanged.
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // ReleaseImp runs only when A_0 is true. base.Dispose(true) sits in the finally, so it
            // runs even if ReleaseImp throws.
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
