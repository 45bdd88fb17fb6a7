/*
 * Builds the encrypted request and response exchange of the cloud access API, and also selects
 * client configuration and runs a background thread. Incoming parameter strings are RSA-decrypted
 * and deserialized into a CloudModelBase subtype. They are rejected when their timestamp is too
 * old; otherwise their software, module and area ids are copied into the static AuthSession.
 * Outgoing results are stamped with user fields, a random number, a timestamp and a SHA1
 * signature, then serialized to JSON and RSA-encrypted.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Threading;
using System.Security.Cryptography;

using VeldeVo.Common;
using VeldeVo.Common.Helper;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.Log;
using VeldeVo.CloudCommon;
using System.Net.Sockets;
using VeldeVo.PmsFileOperateWeb.Models;

namespace VeldeVo.CloudAccess
{
    public class CloudApi
    {
        #region Fields

        /// <summary>
        /// Holds the thread started by RunBackgroundWork; it is null before the first start and
        /// after StopBackgroundWork.
        /// </summary>
        private Thread _backgroundWork = null;

        #endregion

        #region Constructor

        public CloudApi()
        {
            // Sets a static flag on GlobalClientObject, so every construction affects the whole
            // process rather than this instance alone.
            GlobalClientObject.IsCloudAcessDll = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 设置客户端配置文件名
        /// </summary>
        /// <param name="strConfigFileName"></param>
        protected void SetConfigFileName(string strConfigFileName)
        {
            // The configuration must be selected first, because the line below reads it through
            // GlobalClientObject.CloudClientConfig; that cast throws InvalidCastException if the
            // object is not a ClientConfigHelper.
            GlobalClientObject.SetClientConfigName(strConfigFileName);

            var config = ((ClientConfigHelper)GlobalClientObject.CloudClientConfig).LocalAliyunOssConfig;
            // When the local OSS section is enabled, its values are copied into a FileServerParams
            // marked with OperateResult "0" and handed to the file server manager, so transfers
            // use the locally configured endpoint, bucket and credentials; when disabled, nothing
            // is installed here.
            if (config.LocalConfigEnabled)
            {
                PmLog.Instance.Warn(typeof(CloudApi), "LocalConfigEnabled为True,将使用本地配置文件中的配置进行文件传输操作");
                var serverConfig = new FileServerParams();
                serverConfig.OperateResult = "0";
                serverConfig.FileServerType = config.FileServerType;
                serverConfig.OssAccessMode = config.OssAccessMode;
                serverConfig.AccessKeyId = config.AccessKeyId;
                serverConfig.AccessKeySecret = config.AccessKeySecret;
                serverConfig.OssEndPoint = config.OssEndPoint;
                serverConfig.OssBucketName = config.OssBucketName;
                serverConfig.SecurityToken = config.SecurityToken;
                serverConfig.Expiration = config.Expiration;
                serverConfig.DurationSeconds = config.DurationSeconds;
                serverConfig.OssPBIMJsonBucket = config.OssPBIMJsonBucket;
                TorroRel.GlobalFileManObject.FileServerManager.SetLocalFileServerConfig(serverConfig);
            }
        }

        /// <summary>
        /// 运行后台工作
        /// </summary>
        public void RunBackgroundWork()
        {
            _backgroundWork = new Thread(BackgroundWork.BackgroundWorkMethod);
            _backgroundWork.IsBackground = true;
            _backgroundWork.Name = "VeldeVo.CloudClient.LongRunning.BackgroundThread.Repair";
            _backgroundWork.Start();
        }

        /// <summary>
        /// 终止后台工作
        /// </summary>
        public void StopBackgroundWork()
        {
            // Requires RunBackgroundWork to have started the thread first; with the field still
            // null this call throws.
            _backgroundWork.Abort();
            _backgroundWork = null;
        }

        protected void FillOperateModel(CloudModelBase cloudModel, string userName, string userId, int softId)
        {
            cloudModel.UserName = userName;
            cloudModel.UserId = userId;
            cloudModel.SoftId = softId;

            // Four random bytes become an unsigned integer reduced modulo 1000000, so RandNum lies
            // in 0..999999 with no zero padding, e.g. 1234567890 gives "567890" and 42 gives "42".
            byte[] randomBytes = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            cloudModel.RandNum = (BitConverter.ToUInt32(randomBytes, 0) % 1000000).ToString();
            cloudModel.Timestamp = BaseLib.DateTimeToInt(DateTime.Now);

            // The token, timestamp and random string are sorted as strings before joining, so the
            // signature does not depend on their order; e.g. token "abc", timestamp 123456 and
            // RandNum "52" sort to "123456", "52", "abc" and hash "12345652abc".
            string[] strArr = { GlobalClientObject.CloudClientConfig.SignatureToken, cloudModel.Timestamp.ToString(), cloudModel.RandNum };
            Array.Sort(strArr);
            cloudModel.Signature = BaseLib.HashCode(string.Join("", strArr), "SHA1");
        }

        protected string MakeEncryptGeneralResult<T>(string userName, string userId, int softId,
            string operateId, int operateResult = (int)ErrorInfoCode.Success) where T:class, new()
        {
            // T must derive from GeneralResultModel, otherwise the as-cast yields null and the
            // next line throws NullReferenceException.
            var data = new T() as GeneralResultModel;
            data.OperateResult = operateResult;
            data.OpereateId = operateId;
            data.ResultMsg = CloudCommonFun.OperateResultDescription(operateResult);
            return MakeEncryptGeneralResult(userName, userId, softId, data);
        }

        internal protected string MakeEncryptGeneralResult<T>(string userName, string userId, int softId, 
            T data) where T : GeneralResultModel
        {
            FillOperateModel(data, userName, userId, softId);
            // Json.NET serializes by runtime type, so members declared on result subclasses, such
            // as LockCode, are included even when T is the base class.
            return RSAHelper.EncryptString(JsonConvert
                .SerializeObject(data as T),
                GlobalClientObject.CloudClientConfig.AuthorizePublicKey1);
        }

        protected bool ParseOperateParam<T>(string param, out T operateModel)
        {
            operateModel = default(T);
            try
            {
                // Parameters are decrypted with the second private key while results go out under
                // the first public key; an output identical to the input is taken to mean
                // decryption did not happen.
                var cloudModelStr = RSAHelper.DecryptString(param, GlobalClientObject.CloudClientConfig.AuthorizePrivateKey2);

                if (cloudModelStr == param)
                {
                    return false;
                }

                operateModel = JsonConvert.DeserializeObject<T>(cloudModelStr);
                // Rejects a null result and any T outside the CloudModelBase hierarchy;
                // operateModel keeps the deserialized value even when false is returned, so
                // callers must check the return value.
                if (!(operateModel is CloudModelBase))
                {
                    return false;
                }

                CloudModelBase baseModel = operateModel as CloudModelBase;
                DateTime paramTime = BaseLib.IntToDateTime(baseModel.Timestamp);
                // Timestamps more than 2880 minutes old are refused; e.g. one made 3000 minutes
                // ago fails here.
                if (DateTime.Now.Subtract(paramTime).TotalMinutes > 2880) // Timestamp无效
                {
                    return false;
                }

                // Only a fully accepted parameter updates AuthSession, and each later success
                // overwrites these static values.
                AuthSession.SoftId = baseModel.SoftId;
                AuthSession.ModuleId = baseModel.ModuleId;
                AuthSession.AreaId = baseModel.AreaId;
                return true;
            }
            catch(Exception e)
            {
                // Any exception from decryption, deserialization or timestamp conversion is logged
                // and reported as false rather than rethrown.
                PmLog.Instance.Error(typeof(CloudApi), "Error in ParseOperateParam with info:{0}", e);
                return false;
            }
        }

        #endregion
    }
}
