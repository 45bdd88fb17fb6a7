/*
 * Adds no setup or serialization to CBmGJ_EntParm; its only extra work is calling cleartype during
 * explicit disposal.
 */
namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_PoleDerocateParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Writes nothing beyond the base fields and passes the base result straight back.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            if (base.SerializeImp(pParm))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When disposing is true, cleartype runs first and the finally block guarantees
        /// base.Dispose(true) afterwards, even on an exception.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // 释放托管资源
                try { cleartype(); }
                finally { base.Dispose(true); }
            }
            else
            {
                // 释放非托管资源
                base.Dispose(false);
            }
        }
    }
}
