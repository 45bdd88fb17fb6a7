using System.Collections.Generic;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 模型数据基本信息;
    /// </summary>
    class ScoreDataItem
    {
        /// <summary>
        /// 主类型;
        /// </summary>
        public string MainType { get; set; }
        /// <summary>
        /// 总构件个数;
        /// </summary>
        public int GjNumber { get; set; }
        /// <summary>
        /// 子类型;
        /// </summary>
        public List<string> SubTypeList { get; set; }
        /// <summary>
        /// 构件体积;
        /// </summary>
        public double VolumeSum {get;set;}
        /// <summary>
        /// 构建面积;
        /// </summary>
        public double AreaSum {get;set;}
        /// <summary>
        /// 构件长度;
        /// </summary>
        public double LengthSum { get; set; }
        /// <summary>
        /// 坡道楼梯踏步个数;
        /// </summary>
        public int TreadSum { get; set; }
        /// <summary>
        /// 坡道楼梯踢面高度;
        /// </summary>
        public double StepHeight { get; set; }
        /// <summary>
        /// 推断的非构件信息;
        /// </summary>
        public List<string> LineInfoList { get; set; }
        /// <summary>
        /// 推断的非构件信息
        /// </summary>
        public List<string> PointInfoList { get; set; }
        /// <summary>
        /// 材质信息
        /// </summary>
        public List<string> MatList { get; set; }
        /// <summary>
        /// 幕墙板用来计算构件长度的，用上BBOX_MAX 和BBOX_MIN
        /// </summary>
        public List<string> BhcInfoList { get; set; }


        /// <param name="mainType"></param>
        public ScoreDataItem(string mainType)
        {
            // All lists start empty and never null; the count and sum fields start at 0.
            MainType = mainType;
            SubTypeList = new List<string>();
            LineInfoList = new List<string>();
            PointInfoList = new List<string>();
            MatList = new List<string>();
            BhcInfoList = new List<string>();
        }
    }

}
