/*
 * CBmGJ_BanParm passes Init and SerializeImp unchanged to CBmGJ_EntParm. On disposal it calls
 * ReleaseBanParm only when disposing is true, and always runs base disposal from a finally block.
 */
using VeldeVo.Common.CADBaseGlobal;
using VeldeVo.Common.BmCalParmGlobal;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_BanParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.ReleaseBanParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
