using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 其他项目
    /// </summary>
    [Serializable]
    public class ModelOtherItem
    {
        /// <summary>
        ///id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 专业
        /// </summary>
        public string zyname { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        ///规格
        /// </summary>
        public string gg { get; set; }
        /// <summary>
        ///单位
        /// </summary>
        public string unit { get; set; }
        /// <summary>
        ///工程量
        /// </summary>
        public string quantity { get; set; }
        /// <summary>
        ///工程量表达式
        /// </summary>
        public string formula { get; set; }
        /// <summary>
        ///倍数
        /// </summary>
        public string bs { get; set; }
        /// <summary>
        ///备注
        ///</summary>
        public string bz { get; set; }
        /// <summary>
        ///清单解码项
        /// </summary>
        public string qddecode { get; set; }
        /// <summary>
        /// 清单定额名称
        ///</summary>
        public string qddename { get; set; }
        /// <summary>
        /// 项目特征
        /// </summary>
        public string xmtz { get; set; }

        /// <summary>
        /// 内外模类型 1内墙 2内模 3外墙 4外模 5内外墙 6内外模
        /// </summary>
        public int mainmode { get; set; }        

    }
}
