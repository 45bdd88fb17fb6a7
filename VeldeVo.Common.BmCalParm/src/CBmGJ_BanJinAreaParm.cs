/*
 * Relies on CBmGJ_EntParm for Init and SerializeImp, which only forward to it. Dispose frees this
 * type's native part and then lets the base free its own.
 */
namespace VeldeVo.Common.BmCalParm
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 国节板筋数据解析类
    /// </summary>
    public partial class CBmGJ_BanJinAreaParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Success depends only on the base write, since nothing else is written here.
            if (!base.SerializeImp(pParm))
            {
                return false;
            }
            return true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The try/finally keeps base.Dispose(true) running when DestroyImp throws.
                try
                {
                    this.DestroyImp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
