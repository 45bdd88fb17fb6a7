namespace VeldeVo.CloudCommon
{
    /// <summary>
    /// 文件服务器配置
    /// </summary>
    public class LocalAliyunOssConfig
    {
        /// <summary>
        /// 上传、下载文件时是否启用本地阿里云OSS文件服务器
        /// </summary>
        public bool LocalConfigEnabled { get; set; }
        /// <summary>
        /// 文件服务器类型
        /// </summary>
        public string FileServerType { get; set; }
        /// <summary>
        /// OSS访问方式
        /// </summary>
        public string OssAccessMode { get; set; }
        /// <summary>
        /// AliOss AccessKeyId
        /// </summary>
        public string AccessKeyId { get; set; }
        /// <summary>
        /// AliOss AccessKeySecret
        /// </summary>
        public string AccessKeySecret { get; set; }
        /// <summary>
        /// AliOss 终结点
        /// </summary>
        public string OssEndPoint { get; set; }
        /// <summary>
        /// Bucket名称
        /// </summary>
        public string OssBucketName { get; set; }
        /// <summary>
        /// Filled from the TokenRoleArn key in the AliyunOss section, not from a key named after
        /// this property.
        /// </summary>
        public string SecurityToken { get; set; }
        /// <summary>
        /// Read from TokenExpiration and DurationSeconds from TokenDurationSeconds; both stay raw
        /// strings and are never parsed here.
        /// </summary>
        public string Expiration { get; set; }
        public string DurationSeconds { get; set; }
        /// <summary>
        /// OSS Bucket名称
        /// </summary>
        public string OssPBIMJsonBucket { get; set; }
    }
}
