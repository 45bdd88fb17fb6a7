/*
 * Adds no state of its own over CBmDwhEntParm: setup and serialization pass through to the base
 * class, and explicit disposal calls ReleaseNative before the base cleanup.
 */
namespace VeldeVo.Common.BmCalParm
{
	using System.Runtime;
	using System.Runtime.ExceptionServices;
	using System.Runtime.CompilerServices;
	
	using VeldeVo.Common.CADBase;

    /// <summary>
    /// 门计算参数
    /// </summary>
    public partial class CBmDoorParm : CBmDwhEntParm
    {
        /// <summary>
        /// 初始化
        /// </summary>
        protected void Init()
        {
            // Hides rather than overrides the base Init, so a call through a base-typed reference
            // skips it; it only runs the base setup.
            base.Init();
        }

        /// <summary>
        /// 序列化
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // Forwards the CPmEntParm pointer unchanged and returns whatever the base reports.
            return base.SerializeImp(pParm);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bDisposing)
        {
            // ReleaseNative is reached only when disposing explicitly, not on the finalizer path.
            if ( bDisposing )
            {
                try
                {
                    this.ReleaseNative();
                }
                finally
                {
                    // Runs in finally so base cleanup happens even when ReleaseNative fails; that
                    // exception still reaches the caller.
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
