/*
 * Wraps one INI configuration file behind typed properties. The constructor opens the file through
 * IniFileHelp and copies the AliyunOss section once into a LocalAliyunOssConfig snapshot. Every
 * other property reads or writes its own key on each access instead of caching it. Getters pass a
 * fallback value to IniFileHelp, and setters write straight back through it. Setting any
 * ComponentUrl address also runs ChangeLoginServerAddress, which keeps CloudClientWebApiServerUrl
 * ending in a slash, and setting FileViewModel raises fileViewModelChangeEvent after the write.
 */
using VeldeVo.Log;
using System.Diagnostics;
namespace VeldeVo.CloudCommon
{
    /// <summary>
    /// 处理配置文件中信息的类
    /// </summary>
    public class ClientConfigHelper
    {
        /// <summary>
        /// 服务器端配置
        /// </summary>
        protected IniFileHelp Config { get; set; }

        /// <summary>
        /// Section names in the INI file: address properties use ComponentUrl and most client
        /// settings use CloudClient, so look a key up in the section its property passes, not in
        /// the region the property sits in.
        /// </summary>
        private const string ComponentUrlSection = "ComponentUrl";
        private const string CloudClientSection = "CloudClient";

        /// <summary>
        /// Filled only by ReadAliyunOssConfig during construction, so later edits to the AliyunOss
        /// section of the file are not seen here until a new ClientConfigHelper is created.
        /// </summary>
        private readonly LocalAliyunOssConfig _localAliyunOssConfig = new LocalAliyunOssConfig();

        private const string AliyunOssSection = "AliyunOss";
        /// <summary>
        /// Returns the same instance every time, so a caller that changes its properties changes
        /// what every other reader of this helper sees, while the file itself stays as it was.
        /// </summary>
        public LocalAliyunOssConfig LocalAliyunOssConfig => _localAliyunOssConfig;

        /// <summary>
        /// strConfigFileName is handed to IniFileHelp unchanged, and any failure to open it or to
        /// read the OSS keys escapes the constructor, so no half-built helper is returned.
        /// </summary>
        public ClientConfigHelper(string strConfigFileName)
        {
            try
            {
                // A failure here is logged and then rethrown to the caller.
                PmLog.Instance.Debug(typeof(ClientConfigHelper), "Create IniFileHelp Object in ClientConfigHelper(ConfigFileName:{0})", strConfigFileName);
                // Config must be assigned before ReadAliyunOssConfig runs, because that method
                // reads every OSS value through it; swapping these two lines would make it use a
                // null Config.
                Config = new IniFileHelp(strConfigFileName);
                ReadAliyunOssConfig();
            }
            catch (System.Exception ex)
            {
                PmLog.Instance.Error(typeof(ClientConfigHelper), "Exception in ClientConfigHelper(ConfigFileName:{0}) with message:{1}", strConfigFileName, ex);
                // A bare throw keeps the original stack trace, so callers see whether IniFileHelp
                // or the OSS read failed.
                throw;
            }
        }

        /// <summary>
        /// 判断登录后台地址是否为空，不为空时确保地址以“/”结尾
        /// </summary>
        public virtual void ChangeLoginServerAddress()
        {
            // An empty or whitespace-only address is left as it is, so a lone slash is never
            // written.
            if (string.IsNullOrWhiteSpace(CloudClientWebApiServerUrl))
            {
                return;
            }
            // Appending goes through the property setter, which writes the file and calls this
            // method again; that nested call finds the slash and returns. Example: setting abc
            // writes abc, this method assigns abc/, the setter writes abc/ and the nested call
            // stops.
            if (!CloudClientWebApiServerUrl.EndsWith("/"))
            {
                CloudClientWebApiServerUrl += "/";
            }
        }


        /// <summary>
        /// Copies the AliyunOss section into the snapshot field, passing an empty string as the
        /// fallback for each text key.
        /// </summary>
        private void ReadAliyunOssConfig()
        {
            // Only the integer 1 turns local OSS on; 0, 2 or the fallback 0 all leave it false.
            _localAliyunOssConfig.LocalConfigEnabled = Config.GetInt32(AliyunOssSection, "LocalConfigEnabled", 0) == 1;
            // FileServerType is not read from the file; it always holds the section name itself.
            _localAliyunOssConfig.FileServerType = AliyunOssSection;
            _localAliyunOssConfig.OssAccessMode = Config.GetString(AliyunOssSection, "OssAccessMode", "");
            _localAliyunOssConfig.AccessKeyId = Config.GetString(AliyunOssSection, "OssAccessKeyId", "");
            _localAliyunOssConfig.AccessKeySecret = Config.GetString(AliyunOssSection, "OssAccessKeySecret", "");
            _localAliyunOssConfig.OssEndPoint = Config.GetString(AliyunOssSection, "OssEndPoint", "");
            _localAliyunOssConfig.OssBucketName = Config.GetString(AliyunOssSection, "OssBucketName", "");
            // SecurityToken takes the TokenRoleArn entry, and Expiration and DurationSeconds take
            // the other Token keys; DurationSeconds stays text and is not parsed here.
            _localAliyunOssConfig.SecurityToken = Config.GetString(AliyunOssSection, "TokenRoleArn", "");
            _localAliyunOssConfig.Expiration = Config.GetString(AliyunOssSection, "TokenExpiration", "");
            _localAliyunOssConfig.DurationSeconds = Config.GetString(AliyunOssSection, "TokenDurationSeconds", "");
            _localAliyunOssConfig.OssPBIMJsonBucket = Config.GetString(AliyunOssSection, "OssPBIMJsonBucket", "");
        }

        #region ComponentUrl section

        /// <summary>
        /// CloudClientWebApiServerUrl
        /// </summary>
        public string CloudClientWebApiServerUrl
        {
            // Read from the file on every get instead of kept in a field. Normalization happens
            // only on writes, so a value typed into the file by hand without a trailing slash
            // comes back exactly as written.
            get => Config.GetString(ComponentUrlSection, "CloudClientWebApiServerUrl", "http://bimapi.cloud.example:8002");
            set
            {
                Config.WriteValue(ComponentUrlSection, "CloudClientWebApiServerUrl", value);
                // Runs after the write so the normalizer sees the new value, and it is what
                // re-enters this setter once when a slash is appended.
                ChangeLoginServerAddress();
            }
        }

        /// <summary>
        /// This setter, like the other ComponentUrl setters below, also triggers
        /// ChangeLoginServerAddress. That method looks only at CloudClientWebApiServerUrl, so
        /// setting this key can also rewrite that one.
        /// </summary>
        public string LoadNetUrl
        {
            get => Config.GetString(ComponentUrlSection, "LoadNetUrl", "http://bimapi.cloud.example:8001");
            set
            {
                Config.WriteValue(ComponentUrlSection, "LoadNetUrl", value);
                ChangeLoginServerAddress();
            }
        }

        /// <summary>
        /// CloudClientLoginUrl
        /// </summary>
        public string CloudClientLoginUrl
        {
            get => Config.GetString(ComponentUrlSection, "CloudClientLoginUrl", "http://bimapi.cloud.example:8001");
            set
            {
                Config.WriteValue(ComponentUrlSection, "CloudClientLoginUrl", value);
                ChangeLoginServerAddress();
            }
        }

        /// <summary>
        /// SignalRClientUrl
        /// </summary>
        public string SignalRClientUrl
        {
            get => Config.GetString(ComponentUrlSection, "SignalRClientUrl", "http://localhost:8081");
            set
            {
                Config.WriteValue(ComponentUrlSection, "SignalRClientUrl", value);
                ChangeLoginServerAddress();
            }
        }

        /// <summary>
        /// AccountRegisterUrl
        /// </summary>
        public string AccountRegisterUrl
        {
            get => Config.GetString(ComponentUrlSection, "AccountRegisterUrl", "http://203.0.113.10/front/reg/go_reg.htm?returnUrl=http://203.0.113.10/front/index.htm");
            set
            {
                Config.WriteValue(ComponentUrlSection, "AccountRegisterUrl", value);
                ChangeLoginServerAddress();
            }
        }

        /// <summary>
        /// AccountLoginUrl
        /// </summary>
        public string AccountLoginUrl
        {
            get => Config.GetString(ComponentUrlSection, "AccountLoginUrl", "http://172.16.9.4/front/go_login.htm");
            set
            {
                Config.WriteValue(ComponentUrlSection, "AccountLoginUrl", value);
                ChangeLoginServerAddress();
            }
        }

        /// <summary>
        /// AccountforgetUrl
        /// </summary>
        public string AccountforgetUrl
        {
            get => Config.GetString(ComponentUrlSection, "AccountForgetUrl", "http://203.0.113.10/front/forget/go_forget.htm?returnUrl=http://203.0.113.10/front/index.htm");
            set
            {
                Config.WriteValue(ComponentUrlSection, "AccountForgetUrl", value);
                ChangeLoginServerAddress();
            }
        }

        #endregion

        #region CloudClient section

        /// <summary>
        /// DBType
        /// </summary>
        public string DBType
        {
            // CloudClient setters write straight through, with no normalization and no event.
            get => Config.GetString(CloudClientSection, "DBType", "SQLite");
            set => Config.WriteValue(CloudClientSection, "DBType", value);
        }

        /// <summary>
        /// 客户端主题名称
        /// </summary>
        public string ThemeName
        {
            get => Config.GetString(CloudClientSection, "ThemeName", "UIStyle");
            set => Config.WriteValue(CloudClientSection, "ThemeName", value);
        }

        /// <summary>
        /// 本地缓存路径
        /// </summary>
        public string CacheRootPath
        {
            // Cache path fallbacks are bare folder names; this class never combines them into full
            // paths.
            get => Config.GetString(CloudClientSection, "CacheRootPath", "Cache");
            set => Config.WriteValue(CloudClientSection, "CacheRootPath", value);
        }

        /// <summary>
        /// 工程缓存根路径
        /// </summary>
        public string ProjectCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "ProjectCacheRootPath", "Project");
            set => Config.WriteValue(CloudClientSection, "ProjectCacheRootPath", value);
        }

        /// <summary>
        /// 构件缓存根路径
        /// </summary>
        public string ModelCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "ModelCacheRootPath", "Model");
            set => Config.WriteValue(CloudClientSection, "ModelCacheRootPath", value);
        }

        /// <summary>
        /// 工程压缩图片缓存根路径
        /// </summary>
        public string ProjectImageCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "ProjectImageCacheRootPath", "ProjectImage");
            set => Config.WriteValue(CloudClientSection, "ProjectImageCacheRootPath", value);
        }

        /// <summary>
        /// 构件压缩图片缓存根路径
        /// </summary>
        public string ModelImageCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "ModelImageCacheRootPath", "ModelImage");
            set => Config.WriteValue(CloudClientSection, "ModelImageCacheRootPath", value);
        }

        /// <summary>
        /// 公司压缩图片缓存根路径
        /// </summary>
        public string CompanyImageCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "CompanyImageCacheRootPath", "CompanyImage");
            set => Config.WriteValue(CloudClientSection, "CompanyImageCacheRootPath", value);
        }

        /// <summary>
        /// 用户压缩图片缓存根路径
        /// </summary>
        public string UserImageCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "UserImageCacheRootPath", "UserImage");
            set => Config.WriteValue(CloudClientSection, "UserImageCacheRootPath", value);
        }

        public string DocumentCacheRootPath
        {
            get => Config.GetString(CloudClientSection, "DocumentCacheRootPath", "Document");
            set => Config.WriteValue(CloudClientSection, "DocumentCacheRootPath", value);
        }

        /// <summary>
        /// 模型分享Url
        /// </summary>
        public string CloudClientShareModleUrl
        {
            // Stored under ComponentUrl even though it is declared in this region, so it has to be
            // edited in that section of the file.
            get => Config.GetString(ComponentUrlSection, "CloudClientShareModleUrl", "Document");
            set => Config.WriteValue(ComponentUrlSection, "CloudClientShareModleUrl", value);
        }

        /// <summary>
        /// Cef更新Url
        /// </summary>
        public string CefUpdataUrl
        {
            // CefUpdataUrl likewise lives in the ComponentUrl section.
            get => Config.GetString(ComponentUrlSection, "CefUpdataUrl", "Document");
            set => Config.WriteValue(ComponentUrlSection, "CefUpdataUrl", value);
        }

        public string DownloadRootPath
        {
            get => Config.GetString(CloudClientSection, "DownloadRootPath", "我的下载");
            set => Config.WriteValue(CloudClientSection, "DownloadRootPath", value);
        }

        public string SerializeDataPath
        {
            get => Config.GetString(CloudClientSection, "SerializeDataPath", "SerializedData");
            set => Config.WriteValue(CloudClientSection, "SerializeDataPath", value);
        }

        /// <summary>
        /// Integer settings are read with GetInt32 and written with the int overload of WriteValue.
        /// </summary>
        public int UploadTaskNum
        {
            get => Config.GetInt32(CloudClientSection, "UploadTaskNum", 3);
            set => Config.WriteValue(CloudClientSection, "UploadTaskNum", value);
        }

        public int UploadThreadNumPerTask
        {
            get => Config.GetInt32(CloudClientSection, "UploadThreadNumPerTask", 5);
            set => Config.WriteValue(CloudClientSection, "UploadThreadNumPerTask", value);
        }

        public int DownloadTaskNum
        {
            get => Config.GetInt32(CloudClientSection, "DownloadTaskNum", 3);
            set => Config.WriteValue(CloudClientSection, "DownloadTaskNum", value);
        }
        /// <summary>
        /// 静默下载
        /// </summary>
        public int SilentDownloadTaskNum
        {
            get => Config.GetInt32(CloudClientSection, "SilentDownloadTaskNum", 2);
            set => Config.WriteValue(CloudClientSection, "SilentDownloadTaskNum", value);
        }

        public int ResultDownloadTaskNum
        {
            get => Config.GetInt32(CloudClientSection, "ResultDownloadTaskNum", 3);
            set => Config.WriteValue(CloudClientSection, "ResultDownloadTaskNum", value);
        }

        public int DeleteTaskNum
        {
            get => Config.GetInt32(CloudClientSection, "DeleteTaskNum", 2);
            set => Config.WriteValue(CloudClientSection, "DeleteTaskNum", value);
        }

        // 同步子工程任务数量
        public int SyncSubProjectTaskNum
        {
            get => Config.GetInt32(CloudClientSection, "SyncSubProjectTaskNum", 1);
            set => Config.WriteValue(CloudClientSection, "SyncSubProjectTaskNum", value);
        }
        //单个文件并行传输线程数量
        public int TransSingleFileThreadNum
        {
            get => Config.GetInt32(CloudClientSection, "TransSingleFileThreadNum", 5);
            set => Config.WriteValue(CloudClientSection, "TransSingleFileThreadNum", value);
        }
        //工程列表中是否显示模型和其他的列表
        public bool IsShowOtherList
        {
            // bool.Parse accepts only True or False, ignoring case and surrounding whitespace, and
            // throws FormatException for anything else, such as 1 or yes. The setter writes
            // value.ToString(), which produces True or False, so written values parse again.
            get => bool.Parse(Config.GetString(CloudClientSection, "IsShowOtherList", "False"));
            set => Config.WriteValue(CloudClientSection, "IsShowOtherList", value.ToString());
        }

        //工程中是否显示模型和其他的列表
        public bool IsShowProjectModel
        {
            // Same parsing rule as IsShowOtherList: a hand-edited value other than True or False
            // makes this getter throw.
            get => bool.Parse(Config.GetString(CloudClientSection, "IsShowProjectModel", "False"));
            set => Config.WriteValue(CloudClientSection, "IsShowProjectModel", value.ToString());
        }

        // 多线程下载时，每个任务的下载线程数量
        public int DownloadThreadNumPerTask
        {
            get => Config.GetInt32(CloudClientSection, "DownloadThreadNumPerTask", 5);
            set => Config.WriteValue(CloudClientSection, "DownloadThreadNumPerTask", value);
        }
        //文件大小阈值，大于这个值的文件使用多线程
        public int MinFileSizeToUseMultiThreads
        {
            get => Config.GetInt32(CloudClientSection, "MinFileSizeToUseMultiThreads", 30);
            set => Config.WriteValue(CloudClientSection, "MinFileSizeToUseMultiThreads", value);
        }

        /// <summary>
        /// Handlers receive the new FileViewModel text exactly as it was written.
        /// </summary>
        public delegate void fileViewModelHandler(string model);

        /// <summary>
        /// 文件管理显示方式改变后通知各界面
        /// </summary>
        public event fileViewModelHandler fileViewModelChangeEvent;

        /// <summary>
        /// 文件管理显示方式
        /// </summary>
        public string FileViewModel
        {
            get => Config.GetString(CloudClientSection, "FileViewModel", "");
            set
            {
                Config.WriteValue(CloudClientSection, "FileViewModel", value);
                // Raised after the write, synchronously on the setter's thread, so a handler that
                // reads FileViewModel back gets the new value; with no subscribers the
                // null-conditional call does nothing.
                fileViewModelChangeEvent?.Invoke(value);
            }
        }

        ///解压工具路径
        public string UnZipExePath
        {
            get => Config.GetString(CloudClientSection, "UnZipExePath", @"D:\Program Files\WinRAR\Rar.exe");
            set => Config.WriteValue(CloudClientSection, "UnZipExePath", value);
        }

        #endregion
    }
}
