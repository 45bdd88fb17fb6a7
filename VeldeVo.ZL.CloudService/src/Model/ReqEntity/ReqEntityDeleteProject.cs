using VeldeVo.ZL.CloudService.Model.RespEntity;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 删除工程
    /// </summary>
    public class ReqEntityDeleteProject: ReqEntityBase
    {
        /// <summary>
        /// 工程Id
        /// </summary>
        public int PjId { get; set; }
    }
}
