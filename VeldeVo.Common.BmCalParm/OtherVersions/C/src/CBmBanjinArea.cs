/*
 * Holds two partial entity classes for edge-sealing areas, one on CBmEntParm and one on
 * CBmGJ_EntParm. Both keep their base's behaviour for Init and SerializeImp, passing the base
 * result through unchanged, and add only a Dispose that calls Destroy ahead of base cleanup.
 */
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    /* 幕墙板块封边 的实体 */
    public partial class CBmBanJinAreaParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The finally guarantees base.Dispose(true) after Destroy, thrown or not, and the
            // return keeps base.Dispose(false) from also running.
            if (disposing)
            {
                try
                {
                    Destroy();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            // Only the non-disposing path reaches here, and it never calls Destroy.
            base.Dispose(false);
        }

        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return (base.SerializeImp(pParm) ? true : false);
        }
    }


    /* 挂件板封边 的实体 */
    public partial class CBmGJ_BanJinAreaParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Destroy();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }

        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return (base.SerializeImp(pParm) ? true : false);
        }
    }
}
