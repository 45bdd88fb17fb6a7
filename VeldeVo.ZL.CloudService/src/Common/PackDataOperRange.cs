using VeldeVo.ZL.CloudService.pmJ2NgxAVYvuWZJ1bO;

namespace VeldeVo.ZL.CloudService.Common
{
    public class PackDataOperRange : PackTable
    {
        /// <summary>
        /// The two flags below are independent. Both can be true when each side changed the same
        /// range.
        /// </summary>
        public PackDataOperType OperType { get; set; }

        /// <summary>
        /// 远程云端 是否有更新
        /// </summary>
        public bool RemoteHasUpdate { get; set; }

        /// <summary>
        /// 本地是否有更新
        /// </summary>
        public bool LocalHasUpdate { get; set; }
    }
}
