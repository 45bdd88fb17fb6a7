using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 构件类型
    /// </summary>
    [Serializable]
    public class ModelComponentType
    {
        /// <summary>
        ///构件类型ID
        /// </summary>
        public int ComType { get; set; }
        /// <summary>
        ///构件名称
        /// </summary>
        public string ComName { get; set; }
        /// <summary>
        ///类别id
        /// </summary>
        public int CategoryID { get; set; }
        /// <summary>
        ///类别名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        ///专业类型
        /// </summary>
        public int MajorType { get; set; }
    }   
}
