namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 成员增加空间类
    /// </summary>
    public class ReqEntityAddMemberSpace : ReqEntityBase
    {
        /// <summary>
        /// 增量空间（bytes）
        /// </summary>
        public long Space { get; set; }
    }
}
