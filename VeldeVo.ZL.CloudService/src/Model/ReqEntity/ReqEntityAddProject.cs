using VeldeVo.ZL.CloudService.Model.RespEntity;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 添加工程
    /// </summary>
    public class ReqEntityAddProject : ReqEntityBase
    {
        /// <summary>
        /// 工程名称
        /// </summary>
        public string projectName { get; set; }

        /// <summary>
        /// 本地工程Id
        /// </summary>
        public string localPjId { get; set; }
    }
}
