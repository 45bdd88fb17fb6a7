/*
 * Serializable ParmName/ParmValue string pair; both are auto-properties and read as null until
 * set.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 项目编码相关类
    /// </summary>
    [Serializable]
    public class ModelProjectCode
    {
        public string ParmName { get; set; }

        public string ParmValue { get; set; }
    }
}
