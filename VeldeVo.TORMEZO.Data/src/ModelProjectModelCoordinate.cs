/*
 * Serializable row linking an Id and a ProGuid to a BasePoint that is held as a single string
 * rather than as numbers.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 项目模型坐标绝对值类
    /// </summary>
    [Serializable]
    public class ModelProjectModelCoordinate
    {
        public int Id { get; set; }
        public string ProGuid { get; set; }
        public string BasePoint { get; set; }
    }
}
