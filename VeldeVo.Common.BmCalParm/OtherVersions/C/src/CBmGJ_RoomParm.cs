/*
 * Parameter class for a room entity that adds no data of its own; initialization and native
 * serialization go straight to CBmGJ_EntParm, and disposal releases managed state before the base
 * disposal runs.
 */
using VeldeVo.Common.CADBase;
namespace VeldeVo.Common.BmCalParm
{
    #region CBmGJ_RoomParm
    /// <summary>
    /// 归集解 - 房间
    /// </summary>
    public partial class CBmGJ_RoomParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 初始化
        /// </summary>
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
                try {
                    ReleaseManaged();
                }
                finally
                {
                    // This sits in finally so the base cleanup still runs when ReleaseManaged
                    // throws, after which the exception propagates.
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        }
    }
    #endregion
}
