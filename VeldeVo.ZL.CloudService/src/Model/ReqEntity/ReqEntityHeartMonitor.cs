namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 工程心跳监测
    /// </summary>
    public class ReqEntityheartMonitor: ReqEntityBase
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
