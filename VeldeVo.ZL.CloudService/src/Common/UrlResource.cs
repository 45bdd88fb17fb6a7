namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// 附件（文件）同步的接口名，以及服务端应答有误时的提示
    /// </summary>
    public static class UrlResource
    {
        /// <summary>
        /// 预上传：登记要上传的文件，取得存储位置与凭证
        /// </summary>
        public const string PREUPLOAD = "pj.attach.preupload";

        /// <summary>
        /// 按文件UUID取下载地址
        /// </summary>
        public const string DEALDOWNLOAD = "pj.attach.download";

        /// <summary>
        /// 某版本之后有变化的文件记录
        /// </summary>
        public const string SYNCFILELIST = "pj.attach.updlist";

        public const string UPLOADFILE_UUID_NULL = "上传附件的UUID为空";

        public const string DOWNLOADFILE_UUID_NULL = "下载附件的UUID为空";

        public const string FILEDOWNLOAD_URL_NULL = "附件下载地址为空";
    }
}
