namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 跟新工程版本号
    /// </summary>
    public class ReqEntityUpdateProjectVersion: ReqEntityBase
    {
        /// <summary>
        /// 服务端工程ID
        /// </summary>
        public int pjId { get; set; }
        /// <summary>
        /// 工程版本
        /// </summary>
        public double version { get; set; }
    }
}
