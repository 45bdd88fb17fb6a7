using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 单价计算公式
    /// </summary>
    public class FormulaDto
    {
        /// <summary>
        /// ID
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 组ID
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// 单价名称
        /// </summary>
        public string FormulaName { get; set; }
        /// <summary>
        /// 单价代号
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 单价公式
        /// </summary>
        public string Formula { get; set; }
        /// <summary>
        /// 执行条件
        /// </summary>
        public string Criterion { get; set; }
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 单价类别ID
        /// </summary>
        public int TypeId { get; set; }
    }
}
