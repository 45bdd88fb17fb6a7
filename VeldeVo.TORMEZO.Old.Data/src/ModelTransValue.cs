using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// ModelTransValue
    /// </summary>
    [Serializable]
    public class ModelTransValue
    {
        /// <summary>
        /// 楼层ID
        /// </summary>
        public int FloorID { get; set; }
        /// <summary>
        /// 构件类型ID
        /// </summary>
        public int ComType { get; set; }
        /// <summary>
        /// 属性英文名
        /// </summary>
        public string ParmName { get; set; }
        /// <summary>
        /// 属性值
        /// </summary>
        public string ParmValue { get; set; }
    }
}
