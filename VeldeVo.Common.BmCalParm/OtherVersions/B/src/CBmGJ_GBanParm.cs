/*
 * Forwards Init and SerializeImp unchanged to CBmGJ_EntParm. Dispose adds a ReleaseImp call ahead
 * of base disposal when A_0 is true.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_GBanParm : CBmGJ_EntParm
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
            // If ReleaseImp throws, the finally still runs base.Dispose(true). With A_0 false,
            // only base.Dispose(false) is reached.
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
