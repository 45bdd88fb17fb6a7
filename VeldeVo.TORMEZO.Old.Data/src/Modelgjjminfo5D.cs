using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// gjjminfo5D
    /// </summary>
    [Serializable]
    public class Modelgjjminfo5D
    {
        /// <summary>
        /// 构件ID
        /// </summary>
        public int comid { get; set; }
        /// <summary>
        /// 构件图元句柄
        /// </summary>
        public string cadhandle { get; set; }
        /// <summary>
        /// 楼层ID
        /// </summary>
        public int floorid { get; set; }
        /// <summary>
        /// 顶标高
        /// </summary>
        public string dingbg { get; set; }
        /// <summary>
        /// 底标高
        /// </summary>
        public string dibg { get; set; }
    }
}
