namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 定额列表模型
    /// </summary>
    public class AssFormulaListModel
    {
        /// <summary>
        /// 定额是否已选择
        /// </summary>
        public bool IsSelected { get; set; }
        /// <summary>
        /// 定额名称
        /// </summary>
        public string FormulaName { get; set; }
        /// <summary>
        /// 定额标识
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 定额类型Id
        /// </summary>
        public int TypeId { get; set; }
        /// <summary>
        /// 定额备选数量
        /// </summary>
        public double Count { get; set; }
    }
}
