/*
 * Declares no fields, and every method passes through to CBmGJ_EntParm. Dispose with A_0 true
 * calls ReleaseImp first and then the base disposal.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_FloorParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Returns the base result unchanged, so success rests only on how CBmGJ_EntParm
            // serialises pParm.
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Only the true branch releases the native object, and the finally guarantees base
            // cleanup even if that release throws.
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
