namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 获取表列表
    /// </summary>
    public class ReqEntityUpdTableList: ReqEntityGetTableList
    {
        /// <summary>
        /// 工程版本
        /// </summary>
        public double version { get; set; }
    }
}
