/*
 * Adds no state to CBmGJ_EntParm: Init and SerializeImp hand straight to the base. Dispose
 * releases the native object through ReleaseImp before base disposal.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_FloorBoardParm : CBmGJ_EntParm
    {


        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // base.Dispose(true) sits in the finally, so it still runs if ReleaseImp throws. The
            // false branch never calls ReleaseImp.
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
