using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 结果数据保存在Graphicsresultv2表中的属性定义
    /// </summary>
    [Serializable]
    public class ModelGraphicsResultv2
    {
        /// <summary>
        ///ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        ///构件ID
        /// </summary>
        public int ComID { get; set; }
        /// <summary>
        ///构件图元句柄
        /// </summary>
        public string CadHandle { get; set; }
        /// <summary>
        ///定位坐标集合值
        /// </summary>
        public string Positions { get; set; }
        /// <summary>
        ///构件类型
        /// </summary>
        public string GJLX { get; set; }
        /// <summary>
        ///构件类别
        /// </summary>
        public string GJLB { get; set; }
        /// <summary>
        ///构件大类
        /// </summary>
        public string GJJB { get; set; }
        /// <summary>
        ///构件周长
        /// </summary>
        public double ZJ { get; set; }
        /// <summary>
        ///构件中长
        /// </summary>
        public double ZZ { get; set; }
        /// <summary>
        ///构件长度
        /// </summary>
        public double CD { get; set; }
        /// <summary>
        ///图纸最小单元值
        /// </summary>
        public int DJXS { get; set; }
        /// <summary>
        ///角图钢筋根数
        /// </summary>
        public int JTGS { get; set; }
        /// <summary>
        /// 楼层ID
        /// </summary>
        public int FloorId { get; set; }
        /// <summary>
        /// 工作段名称/工作层名称
        /// </summary>
        public string WorkSegmentName { get; set; }
    }   
}
