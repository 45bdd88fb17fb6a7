namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 上传文件列表
    /// </summary>
    public class ReqEntityUpdFileList: ReqEntityGetFileList
    {
        /// <summary>
        /// 工程版本
        /// </summary>
        public double version { get; set; }
    }
}
