using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using VeldeVo.TORMEZO.CloudCommon.CommonClass;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 同步服务 HTTP 请求：JSON 请求体，上传文件时为 multipart（param + file）
    /// </summary>
    public class DataResolveBasic
    {
        public delegate void ImportUploadPrograssDelegate(int num, int total);

        /// <summary>
        /// 导入上传进度（已上传字节数，文件字节数）
        /// </summary>
        public static event ImportUploadPrograssDelegate ImportUploadPrograssHandle;

        private static readonly HttpClient Client = new HttpClient();

        protected QueryRequest SetQueryRequest(string userID, string token, string proGuid, string appVer, string timeStamp)
        {
            return new QueryRequest { UserID = userID, Token = token, ProGuid = proGuid, AppVer = appVer, TimeStamp = timeStamp };
        }

        protected async Task<string> ResolveRequest<T>(string requestUrl, T actionParameter, HashSet<string> files = null)
        {
            HttpContent content = new StringContent(JsonHelper.JsonSerializerDefault(actionParameter), Encoding.UTF8, "application/json");
            if (files != null)
            {
                var form = new MultipartFormDataContent { { content, "param" } };
                foreach (var file in files)
                    form.Add(new UploadContent(file), "file", Path.GetFileName(file));
                content = form;
            }
            using (var response = await Client.PostAsync(requestUrl, content).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// 解析返回；返回须带回请求的时间戳
        /// </summary>
        protected Task<T> ResolveResponse<T>(string result, string timeStamp) where T : ResponseBase
        {
            return Task.Run(() =>
            {
                T response = JsonHelper.DeserializeObject<T>(result);
                if (response == null || response.TimeStamp != timeStamp)
                    throw new Exception("同步服务返回的时间戳不符！");
                return response;
            });
        }

        /// <summary>
        /// 分块写出文件并发布上传进度
        /// </summary>
        private class UploadContent : HttpContent
        {
            private readonly string _path;

            public UploadContent(string path)
            {
                _path = path;
            }

            protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                using (var file = File.OpenRead(_path))
                {
                    var buffer = new byte[81920];
                    int read, sent = 0;
                    while ((read = await file.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        await stream.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                        sent += read;
                        ImportUploadPrograssHandle?.Invoke(sent, (int)file.Length);
                    }
                }
            }

            protected override bool TryComputeLength(out long length)
            {
                length = new FileInfo(_path).Length;
                return true;
            }
        }
    }
}
