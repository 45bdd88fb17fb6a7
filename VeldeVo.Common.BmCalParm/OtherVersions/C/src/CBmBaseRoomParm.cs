/*
 * Two parameter classes share one shape: Init and SerializeImp pass straight through to the base
 * class, and Dispose runs a class-specific release step before base disposal. CBmBaseRoomParm
 * serializes through a CPmEntParm pointer, while CBmGJ_BaseRoomParm uses a CGJ_EntParm pointer.
 */
using VeldeVo.Common.CADBaseGlobal;
using VeldeVo.Common.BmCalParmGlobal;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmBaseRoomParm : CBmEntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even when ReleaseBaseRoomParm throws, so
            // the base cleanup is never skipped.
            try
            {
                if (disposing)
                {
                    this.ReleaseBaseRoomParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_BaseRoomParm : CBmGJ_EntParm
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
                    this.ReleaseGJBaseRoomParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
