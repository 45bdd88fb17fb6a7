namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 分页基础
    /// </summary>
    public class PageBaseDto
    {
        /// <summary>
        /// 分页
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// 每一页大小
        /// </summary>
        public int Size { get; set; }
    }

    /// <summary>
    /// 分页结果
    /// </summary>
    public class PageResult
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public object Data { get; set; }
    }
}
