using Newtonsoft.Json;
using VeldeVo.PmsFileOperateWeb.Models;

namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 文件传输的全局对象
    /// </summary>
    public static class GlobalFileManObject
    {
        public static FileServerManager FileServerManager { get; } = new FileServerManager();

        /// <summary>
        /// 最近一次取得的文件服务器参数
        /// </summary>
        public static FileServerParams FileServerParams => FileServerManager.FileServerParams;

        /// <summary>
        /// 文件大于此值（MB）时分多个任务传输
        /// </summary>
        public static int MinFileSizeToUseMultiThreads { get; set; } = 30;
    }

    /// <summary>
    /// 文件服务器管理：取文件服务器参数（本地配置优先，否则问文件服务器），并按服务器类型创建文件操作对象
    /// </summary>
    public class FileServerManager
    {
        private string _controller = "FileServerManager";

        private FileServerParams _localFileServerConfig;

        /// <summary>
        /// 默认是PMS文件服务器（HTTP）
        /// </summary>
        public FileServerParams FileServerParams { get; private set; } = new FileServerParams { OperateResult = "0", FileServerType = PmsFileServerType.PmsOss.ToString() };

        /// <summary>
        /// 上传的是PBIM json文件（对象存储使用OssPBIMJsonBucket）
        /// </summary>
        public bool IsUploadPBIMJsonFile { get; set; }

        /// <summary>
        /// 使用无访问控制的服务地址
        /// </summary>
        public void SetFileServerManagerUrlWithoutAu()
        {
            _controller = "FileServerManagerNoAuth";
        }

        public void SetLocalFileServerConfig(FileServerParams serverConfig)
        {
            _localFileServerConfig = serverConfig;
            FileServerParams = serverConfig;
        }

        public FileServerParams GetFileServerParams()
        {
            if (_localFileServerConfig != null) return _localFileServerConfig;
            string result;
            if (TorroRelPubfun.GetResponseStringResultByUrl(FileManConfig.FileOperateWebUrl + _controller + "/GetFileServerParams", out result) == (int)VeldeVo.Common.GlobalFileManError.E_NOERROR)
            {
                FileServerParams serverParams = JsonConvert.DeserializeObject<FileServerParams>(result);
                if (serverParams?.OperateResult == "0") FileServerParams = serverParams;
            }
            return FileServerParams;
        }

        /// <summary>
        /// PMS文件服务器走HTTP分块传输，对象存储走Minio(S3)客户端
        /// </summary>
        public PmFileOperateBase CreateFileOperate(int taskNum)
        {
            if (GetFileServerParams().ConvertToFileServerType() == PmsFileServerType.AliyunOss)
                return new MinioFileOperate(taskNum);
            return new PmsFileOperate(taskNum);
        }
    }

    /// <summary>
    /// 文件服务的地址
    /// </summary>
    public static class FileManConfig
    {
        public static string FileOperateWebUrl { get; set; }
    }
}
