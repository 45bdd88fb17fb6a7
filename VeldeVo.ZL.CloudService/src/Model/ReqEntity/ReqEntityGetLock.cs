using VeldeVo.ZL.CloudService.Model.RespEntity;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 获取工程编辑权
    /// </summary>
    public class ReqEntityGetLock: ReqEntityBase
    {
        /// <summary>
        /// 服务器工程ID
        /// </summary>
        public int pjId { get; set; }
        /// <summary>
        /// 当前工程版本
        /// </summary>
        public double version { get; set; }
        /// <summary>
        /// 设备码
        /// </summary>
        public string code { get; set; }                 
    }
}
