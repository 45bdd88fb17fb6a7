using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// ComParmsSetComID
    /// </summary>
    [Serializable]
    public class ModelComParmsSetComID
    {
        /// <summary>
        ///构件id
        /// </summary>
        public int ComID { get; set; }
        /// <summary>
        ///子构件类型
        /// </summary>
        public int SubComType { get; set; }
        /// <summary>
        ///属性名称
        /// </summary>
        public string ParmName { get; set; }
        /// <summary>
        ///属性值
        /// </summary>
        public string ParmValue { get; set; }
        /// <summary>
        ///无效值判断(目前已自由版本构件局部钢筋维护赋值属性)
        /// </summary>
        public string InvalidMsg { get; set; }
    }
}
