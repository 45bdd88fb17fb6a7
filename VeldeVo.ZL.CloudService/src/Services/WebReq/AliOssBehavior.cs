/*
 * Transfers files to and from Aliyun OSS. Uploads go through an OssClient built from temporary
 * credentials and ask OSS to call back a server URL with the file's details. The two static
 * download methods use plain HTTP to a file path: GetFile retries with WebClient, while
 * DownloadFile streams a single HttpWebRequest response. Uploads report failure by returning
 * false, and downloads rethrow the last exception.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.CloudService.Services.WebReq
{
    /// <summary>
    /// <para>说明：阿里Oss上传下载操作类</para>
    /// </summary>
    public class AliOssBehavior
    {
        #region 常量

        /// <summary>
        ///     错误次数上限
        /// </summary>
        protected const int ERROR_MAX_NUM = 3;
     
        #endregion
        /// <summary>
        /// Created once per instance and reused for every upload.
        /// </summary>
        private OssClient _ossClient;

        #region Public 方法

        /// <summary>
        /// AliOss操作
        /// </summary>
        public AliOssBehavior(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            // A 120000 ms timeout gives a connection up to two minutes.
            ClientConfiguration conf = new ClientConfiguration()
            {
                ConnectionTimeout = 120000
            };

            // OssClient用法
            _ossClient = new OssClient(endpoint, accessKeyId, accessKeySecret, securityToken, conf);
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="bucketName"></param>
        /// <param name="uploadInfo"></param>
        /// <returns></returns>
        public bool UploadFile(string bucketName, FileUploadInfo uploadInfo)
        {
            try
            {
                var callbackUrl = uploadInfo.CallBackUrl;
                // Sends FileKey and FileSize into the JSON as-is and puts quotes around FileMd5
                // and FileUuid. OSS forwards this body to the callback URL.
                var callbackBody = $"{{\"FileKey\":{uploadInfo.FileKey},\"FileSize\":{uploadInfo.FileSize},\"FileMd5\":\"{uploadInfo.FileMd5}\",\"FileUuid\":\"{uploadInfo.FileUuid}\"}}";

                ObjectMetadata metaData = BuildCallbackMetadata(callbackUrl, callbackBody);

                using (var stream = File.Open(uploadInfo.FilePath, FileMode.Open, FileAccess.Read))
                {
                    var putObjectRequest = new PutObjectRequest(bucketName, uploadInfo.FileKey, stream, metaData);
                    // The result is only disposed. Success is judged by PutObject not throwing.
                    using (_ossClient.PutObject(putObjectRequest))
                    {
                    }
                }
                PmLogFactory.Instance.Debug(string.Format(Resources.DownLoadFileOper_DownLoadFile_上传完成_0_, uploadInfo.FilePath));
            }
            catch (OssException ex)
            {
                // UploadRetry is only logged here. Retrying is left to the caller, which sees
                // false.
                PmLogFactory.Instance.Error(String.Format(Resources.OssHelper_UploadFile__0__上传出错__失败次数_1_, uploadInfo.FilePath, uploadInfo.UploadRetry));
                PmLogFactory.Instance.Error(String.Format("Error code:{0},ErrorMessage:{1}", ex.ErrorCode, ex.Message));
                // For a failed callback, waits 100 ms before reporting failure.
                if (ex.ErrorCode == "CallbackFailed")
                {
                    Thread.Sleep(100);
                }
                return false;
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error(String.Format(Resources.OssHelper_UploadFile__0__上传出错__失败次数_1_, uploadInfo.FilePath, uploadInfo.UploadRetry));
                PmLogFactory.Instance.Error(String.Format("Exception error:{0}", ex.Message));
                // Other errors, such as a missing file or a callback URL that fails Uri parsing,
                // also come back as false.
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Creates the callback metadata.
        /// </summary>
        /// <returns>The callback metadata.</returns>
        /// <param name="callbackUrl">e.g. http://oss-demo.aliyuncs.com:23450 or http://127.0.0.1:9090 for local test</param>
        /// <param name="callbackBody">Callback body.</param>
        private static ObjectMetadata BuildCallbackMetadata(string callbackUrl, string callbackBody)
        {
            var host = new Uri(callbackUrl).Host;

            // Builds the callback header value from the URL and body with an empty callback host,
            // and marks the body type as Url.
            var builder = new CallbackHeaderBuilder(callbackUrl, "", callbackBody, CallbackBodyType.Url);
            var headerValue = builder.Build();
            var metadata = new ObjectMetadata();

            // Attaching the value under the Callback header makes OSS call the URL after storing
            // the object.
            metadata.AddHeader(HttpHeaders.Callback, headerValue);

            return metadata;
        }

        /// <summary>
        ///     获取文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="filePath"></param>
        public static void GetFile(string url, string filePath)
        {
            var downloadRetries = 0;
            //如果存在之前的文件，删除
            if (File.Exists(filePath)) File.Delete(filePath);
            // Example: downloadRetries goes 0→1→2→3→4 on repeated failures. The fourth failure
            // leaves it above ERROR_MAX_NUM, so at most four attempts are made before rethrowing.
            while (downloadRetries <= ERROR_MAX_NUM)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(new Uri(url), filePath);
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // Waits 50 ms after a failure before the counter check decides whether to
                    // retry.
                    Thread.Sleep(50);
                    downloadRetries++;
                    PmLogFactory.Instance.Error(@"WebClient下载文件", ex);
                    if (downloadRetries <= ERROR_MAX_NUM) continue;
                    throw;
                }
            }
            
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="filePath"></param>
        public static void DownloadFile(string url, string filePath)
        {
			//如果存在之前的文件，删除
            if (File.Exists(filePath)) File.Delete(filePath);

            try
            {
                //HttpWebRequest通过发送请求和接收响应实现
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.ContentType = "application/octet-stream"; //定义Http内容类型
                // Makes a single attempt with no retry, unlike GetFile.
                request.Headers.Add("Accept-Ranges", "none");
                //获取请求对应的响应流
                var responseStream = (request.GetResponse() as HttpWebResponse).GetResponseStream();
                int bufferSize = 2048;
                //在内存分配一个字节数组，用于写文件
                byte[] bytes = new byte[bufferSize];
                using (var sw = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    int readSize = 0;
                    // Copies the response in 2048-byte chunks until Read returns 0. The final
                    // zero-length write leaves the file unchanged.
                    do
                    {
                        //开始读取响应流
                        readSize = responseStream.Read(bytes, 0, bufferSize);
                        //将读到的字节写入到文件中
                        sw.Write(bytes, 0, readSize);
                    } while (readSize > 0);
                }
                responseStream.Close();
            }
            catch (Exception ex)
            {
                // Logs only the message, then rethrows so the caller still sees the failure.
                PmLogFactory.Instance.Error(ex.Message);
                throw;
            }
        }
        #endregion
    }    
}
