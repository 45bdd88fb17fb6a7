namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 单价类别传输对象
    /// </summary>
    public class FormulaNodesDto
    {
        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 父类ID
        /// </summary>
        public int ParentId { get; set; }
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 组名
        /// </summary>
        public string NodeName { get; set; }
    }
}
