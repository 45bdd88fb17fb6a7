/*
 * Serializes into a CPmEntParm through CBmDwhEntParm, adds nothing of its own, and calls
 * clearquhole during explicit disposal.
 */
namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmQHoleParm : CBmDwhEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Uses the CPmEntParm pointer type, unlike the CGJ_EntParm classes, and returns the base
        /// result unchanged.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            if (base.SerializeImp(pParm))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Base disposal is in a finally block, so it still runs if clearquhole throws; the false
        /// path skips clearquhole.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // 释放托管资源
                try { clearquhole(); }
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
