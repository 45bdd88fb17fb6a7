using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Authority.Model
{
    /// <summary>
    /// 加密锁区域信息
    /// </summary>
    public class RockeyAreaInfo
    {
        /// <summary>
        /// 软件ID
        /// </summary>
        public int SoftId { get; set; }

        /// <summary>
        /// 模块列表
        /// </summary>
        public List<int> MoKuai { get; set; }
    }

    /// <summary>
    /// 加密锁信息
    /// </summary>
    public class RockeyInfo
    {
        /// <summary>
        /// 硬件Id
        /// </summary>
        public string HID { get; set; }

        /// <summary>
        /// 锁名称
        /// </summary>
        public string RockeyName { get; set; }

        /// <summary>
        /// 授权区
        /// </summary>
        public RockeySoftInfo SoftInfo { get; set; }
    }
}
