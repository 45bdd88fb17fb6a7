/*
 * A partial entity class for a hole-punching area on hanging panels, keeping base Init and
 * serialization and adding a Dispose that runs Destroy and then base.Dispose(true).
 */
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    /* 挂件板打孔区域 的实体 */
    public partial class CBmGJ_BanHoleParm : CBmGJ_EntParm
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
            // Reached only when disposing is false; Destroy is skipped here.
            base.Dispose(false);
        }

        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return (base.SerializeImp(pParm) ? true : false);
        }
    }
}
