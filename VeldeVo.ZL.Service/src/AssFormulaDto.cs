using System;

namespace VeldeVo.ZL.Service
{
    /// <summary>
    /// Holds one calculation formula row; only data, so any rule about how Formula, Tag or
    /// Criterion are evaluated lives with the code that reads this, not here.
    /// </summary>
    public class AssFormulaDto
    {
        /// <summary>
        /// 公式ID
        /// </summary>
        public Guid FormulaId { get; set; }
        /// <summary>
        /// 公式组Id
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// 公式名称
        /// </summary>
        public string FormulaName { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 表达式
        /// </summary>
        public string Formula { get; set; }
        /// <summary>
        /// 类型  1 水泥联合 2石灰石矿山联合3生料均化；
        /// </summary>
        public int TypeId { get; set; }
        /// <summary>
        /// 判定标准
        /// </summary>
        public string Criterion { get; set; }

        /// <summary>
        /// 下标
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 聚焦的公式id
        /// </summary>
        public string FocusedFormulaGuid { get; set; }
    }
}
