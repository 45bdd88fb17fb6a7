namespace VeldeVo.Common.CloudLink.CloudSync
{
   /// <summary>
   /// All three properties are strings, including IsUpload, which is not a bool.
   /// </summary>
   public class SyncFileOperateResult
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 上传或者是下载
        /// </summary>
        public string IsUpload { get; set; }
        /// <summary>
        /// 操作结果
        /// </summary>
        public string OperateResult { get; set; }
    }
}
