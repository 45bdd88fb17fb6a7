/*
 * Wraps a native entity parameter object in two partial classes, one deriving from CBmEntParm and
 * one from CBmGJ_EntParm, which differ only in the native pointer type they serialize. Each
 * forwards Init and SerializeImp straight to its base and, when disposed, runs its own Destroy
 * before the base disposal.
 */
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    /* 外凸暗梁 的实体 */
    public partial class CBmAnLiangParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // With disposing true, Destroy runs and the finally then calls base.Dispose(true) even
            // if Destroy throws; the return skips the call below, so the base is disposed once.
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

        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return (base.SerializeImp(pParm) ? true : false);
        }
    }




    public partial class CBmGJ_AnLiangParm : CBmGJ_EntParm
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
