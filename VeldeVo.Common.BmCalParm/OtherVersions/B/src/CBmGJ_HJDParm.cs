/*
 * Keeps all behaviour in CBmGJ_EntParm: Init and SerializeImp simply call the base. Dispose frees
 * the native object via ReleaseImp before base disposal when A_0 is true.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_HJDParm : CBmGJ_EntParm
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
            // ReleaseImp is called only in this branch. The finally makes base.Dispose(true) run
            // even if ReleaseImp fails.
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
