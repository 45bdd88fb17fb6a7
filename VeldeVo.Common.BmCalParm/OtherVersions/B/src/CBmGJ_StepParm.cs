/*
 * Entity parameters derived from CBmGJ_EntParm; Init and SerializeImp only forward to the base
 * class, so the one added behaviour is disposal.
 */
namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_StepParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes base.Dispose(true) run even when ReleaseManaged throws,
                // so base cleanup is not skipped.
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path, only base cleanup runs and ReleaseManaged is not called.
                base.Dispose(false);
            }
        }
    }
}
