namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 获取工程列表
    /// </summary>
    public class ReqEntityGetProjectList: ReqEntityBase
    {
        /// <summary>
        /// 分页页码
        /// </summary>
        public int pageNum { get; set; }
        /// <summary>
        /// 分页条数
        /// </summary>
        public int pageSize { get; set; }
    }
}
