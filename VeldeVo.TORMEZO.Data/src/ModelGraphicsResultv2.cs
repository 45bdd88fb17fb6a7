using System;
namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// 模型构件的构件算量结果 表结构 表名 sim_graphicsresult
	/// </summary>
	[Serializable]
	public class ModelGraphicsResultv2
	{

        /// <summary>
        /// 标识信息
        /// </summary>
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// 模型构件ID
        /// </summary>
        public int ComID
        {
            get;
            set;
        }

        /// <summary>
        /// 实体的CAD Handle 值
        /// </summary>
        public string CadHandle
        {
            get;
            set;
        }

        /// <summary>
        /// 算量结果的多段线结构
        /// </summary>
        public string Positions
        {
            // Polyline data is stored as a single string, so its layout is set by whoever writes
            // it, not by this class.
            get;
            set;
        }

        /// <summary>
        /// 构件类型
        /// </summary>
        public string GJLX
        {
            get;
            set;
        }

        /// <summary>
        /// 构件类别
        /// </summary>
        public string GJLB
        {
            get;
            set;
        }

        /// <summary>
        /// 构件级别
        /// </summary>
        public string GJJB
        {
            get;
            set;
        }

        /// <summary>
        /// 算量结果重量
        /// </summary>
        public double ZJ
        {
            // Weight, load weight and length are doubles that default to 0.0, so a missing result
            // reads as zero rather than as absent.
            get;
            set;
        }

        /// <summary>
        /// 算量结果装载重量
        /// </summary>
        public double ZZ
        {
            get;
            set;
        }

        /// <summary>
        /// 算量结果长度
        /// </summary>
        public double CD
        {
            get;
            set;
        }

        /// <summary>
        /// 构件图钉多段线中点对应的定额序号
        /// </summary>
        public int DJXS
        {
            // This is an index, not a quantity; 0 is also its unset value.
            get;
            set;
        }

        /// <summary>
        /// 构件的个数，通常对钢筋有用
        /// </summary>
        public int JTGS
        {
            // The count defaults to 0 when never set, which zeroes any total that multiplies by
            // it.
            get;
            set;
        }

        /// <summary>
        /// 构件所属的楼层ID
        /// </summary>
        public int FloorId { get; set; }

        /// <summary>
        /// 当前算量结果的图元所属构件施工段名
        /// </summary>
        public string WorkSegmentName { get; set; }
	}
}
