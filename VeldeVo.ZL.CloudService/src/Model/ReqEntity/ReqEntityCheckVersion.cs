namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 检查工程是否已经被人修改且未上传
    /// </summary>
    public class ReqEntityCheckVersion : ReqEntityBase
    {
        /// <summary>
        /// 客户端存储的当前工程版本号
        /// </summary>
        public double version { get; set; }
        /// <summary>
        /// 本地工程Id
        /// </summary>
        public string localPjId { get; set; }
    }
}
