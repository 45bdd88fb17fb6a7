// Stand-in for the cloud platform server: an HttpListener on 127.0.0.1 that answers the login server, web API and file API routes the cloud client calls, from CloudData.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Helper;

namespace VeldeVo.CloudStandInServer
{
    /// <summary>
    /// 服务设置：端口、文件存放目录，以及登录服务器密钥对（DER Base64）和接口认证私钥（XML）
    /// </summary>
    public class ServerSettings
    {
        public int Port { get; set; }
        public string DataFolder { get; set; }
        public string LoginPrivateKey { get; set; }
        public string LoginPublicKey { get; set; }
        public string AuthorizePrivateKey2 { get; set; }
    }

    public partial class CloudServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ServerSettings _settings;
        private Thread _thread;

        public CloudData Data { get; } = new CloudData();

        public string BaseUrl { get; }

        public CloudServer(ServerSettings settings)
        {
            _settings = settings;
            BaseUrl = "http://127.0.0.1:" + settings.Port + "/";
            _listener.Prefixes.Add(BaseUrl);
            Directory.CreateDirectory(settings.DataFolder);
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "CloudStandInServer" };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        #region 请求处理
        private class Request
        {
            public HttpListenerContext Context;
            public string Method;
            public string[] Segments;
            public NameValueCollection Query;
            public byte[] Body;
            public string BodyText => Encoding.UTF8.GetString(Body);
            /// <summary>
            /// 客户端以PostAsJsonAsync发送，[Serializable]类型按字段序列化，这里按同样的约定读取
            /// </summary>
            public T BodyAs<T>() => JsonConvert.DeserializeObject<T>(BodyText, new JsonSerializerSettings { ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { IgnoreSerializableAttribute = false } });
            public string Header(string name) => Context.Request.Headers[name];
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                Request request = new Request
                {
                    Context = context,
                    Method = context.Request.HttpMethod.ToUpperInvariant(),
                    Segments = Regex.Replace(context.Request.Url.AbsolutePath, "/+", "/").Trim('/').Split('/').Select(HttpUtility.UrlDecode).ToArray(),
                    Query = HttpUtility.ParseQueryString(context.Request.Url.Query)
                };
                using (MemoryStream body = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(body);
                    request.Body = body.ToArray();
                }
                string area = request.Segments[0].ToLowerInvariant();
                bool handled;
                lock (Data.Sync)
                {
                    handled = area == "fileapi" ? HandleFile(request) : (area == "api" || area == "operateapi") && (HandleLogin(request) || HandleApi(request));
                }
                if (!handled) Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no route"));
            }
            catch (Exception ex)
            {
                try { Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.ToString())); } catch (Exception) { }
            }
        }

        /// <summary>
        /// 路由匹配：pattern如"subproject/{}/manuallock"，{}为任意一段；匹配时返回这些段
        /// </summary>
        private static bool Route(Request request, string method, string pattern, out string[] values)
        {
            values = null;
            string[] parts = pattern.Split('/');
            if (request.Method != method || request.Segments.Length != parts.Length + 1) return false;
            List<string> found = new List<string>();
            for (int i = 0; i < parts.Length; i++)
            {
                string segment = request.Segments[i + 1];
                if (parts[i] == "{}") found.Add(segment);
                else if (!string.Equals(parts[i], segment, StringComparison.OrdinalIgnoreCase)) return false;
            }
            values = found.ToArray();
            return true;
        }

        private static bool Route(Request request, string method, string pattern)
        {
            string[] values;
            return Route(request, method, pattern, out values);
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] data)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.OutputStream.Close();
        }

        private static bool Json(Request request, object value)
        {
            Reply(request.Context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
            return true;
        }

        private static mResult<T> Ok<T>(T item, List<T> items = null)
        {
            return new mResult<T> { Success = true, Code = eResultCode.Ok, Msg = string.Empty, Item = item, Items = items, TotalCount = items?.Count ?? (item == null ? 0 : 1) };
        }

        private static mResult<T> Fail<T>(eResultCode code, string msg)
        {
            return new mResult<T> { Success = false, Code = code, Msg = msg };
        }

        /// <summary>
        /// 接口认证头：Basic Base64("令牌|RSA(认证信息)")，令牌须为有效会话，认证信息中的用户须为会话用户
        /// </summary>
        private SessionRecord ApiSession(Request request)
        {
            string[] parts = DecodeBasic(request, '|');
            SessionRecord session;
            if (parts == null || parts.Length != 2 || !Data.Sessions.TryGetValue(parts[0], out session)) return null;
            string json = RSAHelper.DecryptString(parts[1], _settings.AuthorizePrivateKey2);
            if (json == parts[1]) return null;
            mAuthModel auth = JsonConvert.DeserializeObject<mAuthModel>(json);
            return auth?.UserName == session.User.Account ? session : null;
        }

        private static string[] DecodeBasic(Request request, char separator)
        {
            string header = request.Header("Authorization");
            if (string.IsNullOrEmpty(header) || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(separator); }
            catch (FormatException) { return null; }
        }
        #endregion
    }
}
