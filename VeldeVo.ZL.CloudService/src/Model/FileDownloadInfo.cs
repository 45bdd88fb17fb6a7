namespace VeldeVo.ZL.CloudService.Model
{
    /// <summary>
    /// 一个待下载的文件：服务端按文件UUID给出的下载地址，以及保存到本地的路径
    /// </summary>
    public class FileDownloadInfo
    {
        public string FileUuid { get; set; }

        public string LocalFileId { get; set; }

        public string FileUrl { get; set; }

        public string FilePath { get; set; }
    }
}
