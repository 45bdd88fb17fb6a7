/*
 * Defines partial entity classes for a facing-layer area on CBmGJ_EntParm and a corner-guard area
 * on CBmEntParm. Neither adds data or logic in this part: Init and SerializeImp defer to the base,
 * and Dispose pairs Destroy with base disposal.
 */
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    /* 外墙保温-面层 的实体 */
    public partial class CBmGJ_AreaComParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // On the true path Destroy runs, then base.Dispose(true) from the finally; the early
            // return means the base is not disposed twice in one call.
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



    //装饰阳角护角区域实体
    public partial class CBmAreaEntParm : CBmEntParm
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

        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // The conditional changes nothing; the base's success flag is returned as is.
            return (base.SerializeImp(pParm) ? true : false);
        }
    }
}
