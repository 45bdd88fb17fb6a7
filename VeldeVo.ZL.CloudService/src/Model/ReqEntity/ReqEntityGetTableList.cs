namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 获取表结构列表
    /// </summary>
    public class ReqEntityGetTableList: ReqEntityBase
    {
        /// <summary>
        /// 分页页码
        /// </summary>
        public int pageNum { get; set; }
        /// <summary>
        /// 分页条数
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 服务端工程ID
        /// </summary>
        public int pjId { get; set; }
        /// <summary>
        /// 表Id
        /// </summary>
        public int tableId { get; set; }
    }
}
