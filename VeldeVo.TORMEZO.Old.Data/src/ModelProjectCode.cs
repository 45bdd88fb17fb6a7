using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 存储工程信息里面的编码信息用的转换模型
    /// </summary>
    [Serializable]
    public class ModelProjectCode
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string ParmName { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string ParmValue { get; set; }
    }
}
