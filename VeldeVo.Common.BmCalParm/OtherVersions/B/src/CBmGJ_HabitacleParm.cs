/*
 * Defines no data and passes Init and SerializeImp through to CBmGJ_EntParm. Dispose adds native
 * release ahead of base disposal when A_0 is true.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_HabitacleParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Adds nothing to serialisation; whatever the base returns for pParm is returned here.
            return base.SerializeImp(pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // base.Dispose(true) is in the finally, so it runs even if ReleaseImp throws. A false
            // A_0 skips ReleaseImp entirely.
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
