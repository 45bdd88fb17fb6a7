namespace VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model
{
    /// <summary>
    /// 关联表单公式实体类
    /// </summary>
    public class AssFormulaListModel
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 公式名称
        /// </summary>
        public string FormulaName { get; set; }

        /// <summary>
        /// 产能分配公式Id
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 类型id
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 产能数
        /// </summary>
        public double? Count { get; set; }
    }
}
