using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 基点信息
    /// </summary>
    [Serializable]
    public class ModelProjectModelCoordinate
    {
        /// <summary>
        /// 工程ID
        /// </summary>
        public string ProGuid { get; set; }

        /// <summary>
        /// 基点
        /// </summary>
        public string BasePoint { get; set; }
    }
}
