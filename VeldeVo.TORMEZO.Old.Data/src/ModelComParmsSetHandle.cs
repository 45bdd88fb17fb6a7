using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// ComParmsSetHandle
    /// </summary>
    [Serializable]
    public class ModelComParmsSetHandle
    {
        /// <summary>
        ///构件ID
        /// </summary>
        public int ComID { get; set; }
        /// <summary>
        ///构件Handle
        /// </summary>
        public string Handle { get; set; }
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
        ///无效值判断?
        /// </summary>
        public string InvalidMsg { get; set; }
    }
}
