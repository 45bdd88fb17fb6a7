namespace VeldeVo.ZL.CloudService.Model
{
    /// <summary>
    /// 一个待上传到对象存储的文件：预上传应答给出的存储位置与临时凭证，加上本地路径和重试次数
    /// </summary>
    public class FileUploadInfo
    {
        public string FilePath { get; set; }

        public string FileKey { get; set; }

        public long FileSize { get; set; }

        public string FileMd5 { get; set; }

        public string FileUuid { get; set; }

        public string BucketName { get; set; }

        public string EndPoint { get; set; }

        public string AccessId { get; set; }

        public string AssessKey { get; set; }

        public string SecurityToken { get; set; }

        /// <summary>
        /// 上传完成后对象存储回调的地址
        /// </summary>
        public string CallBackUrl { get; set; }

        /// <summary>
        /// 第几次上传
        /// </summary>
        public int UploadRetry { get; set; }
    }
}
