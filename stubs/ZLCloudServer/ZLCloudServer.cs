// Stand-in for the documents app's cloud server: an HttpListener on 127.0.0.1 that decrypts and checks each request the way the client (028 WebReqBehavior) encrypts and signs it, and answers it from ZLCloudData.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VeldeVo.ZL.CloudStandInServer
{
    /// <summary>
    /// 端口、报文AES偏移向量、登录用密钥（SecretUrl返回给客户端）、数据目录（对象存储与模板文件）、存储桶名
    /// </summary>
    public class ZLServerSettings
    {
        public int Port { get; set; }
        public string AesIv { get; set; }
        public string LoginKey { get; set; }
        public string DataFolder { get; set; }
        public string Bucket { get; set; } = "zl";
    }

    public partial class ZLCloudServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ZLServerSettings _settings;

        public ZLCloudData Data { get; } = new ZLCloudData();

        public ZLServerSettings Settings => _settings;

        public string BaseUrl { get; }

        /// <summary>
        /// 客户端SoftInfo.CloudUrl：所有接口都POST到这里
        /// </summary>
        public string CloudUrl => BaseUrl + "api";

        /// <summary>
        /// 客户端SoftInfo.SecretUrl：GET得到登录报文的密钥
        /// </summary>
        public string SecretUrl => BaseUrl + "secret";

        /// <summary>
        /// 对象存储的本地目录（Aliyun.OSS替身按endpoint把对象写在这里）
        /// </summary>
        public string OssFolder => Path.Combine(_settings.DataFolder, "oss");

        public ZLCloudServer(ZLServerSettings settings)
        {
            _settings = settings;
            BaseUrl = "http://127.0.0.1:" + settings.Port + "/";
            _listener.Prefixes.Add(BaseUrl);
            Directory.CreateDirectory(OssFolder);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "ZLCloudStandInServer" }.Start();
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

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/');
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                lock (Data.Sync)
                {
                    if (context.Request.HttpMethod == "GET" && path == "secret")
                        Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes(_settings.LoginKey));
                    else if (context.Request.HttpMethod == "POST" && path == "api")
                        Reply(context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(HandleApi(body)));
                    else if (context.Request.HttpMethod == "POST" && path == "oss/callback")
                        OssCallback(context, body);
                    else if (context.Request.HttpMethod == "GET" && path.StartsWith("oss/"))
                        ReplyFile(context, Path.Combine(OssFolder, Uri.UnescapeDataString(path.Substring(4))));
                    else if (context.Request.HttpMethod == "GET" && path.StartsWith("templates/"))
                        ReplyFile(context, Data.Templates.FirstOrDefault(t => t.PackId == Uri.UnescapeDataString(path.Substring(10)))?.FilePath);
                    else
                        Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no route"));
                }
            }
            catch (Exception ex)
            {
                try { Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.ToString())); } catch (Exception) { }
            }
        }

        /// <summary>
        /// 表单：data=Escape(Base64(GZip(AES(明文))))[&amp;userId=..&amp;cltKey=..]；
        /// 明文：[userId=..&amp;]data=Escape(json)[&amp;clGid=..]&amp;接口名[&amp;cltKey=..]&amp;sign=MD5(...)。
        /// 登录用SecretUrl的密钥加解密，其后用登录时发给会话的EncryptKey；应答为{"R":AES(json)}
        /// </summary>
        private string HandleApi(string body)
        {
            Dictionary<string, string> form = ParseForm(body);
            Session session = null;
            string aesKey = _settings.LoginKey;
            if (form.TryGetValue("userId", out string userId))
            {
                if (!Data.Sessions.TryGetValue(userId, out session) || !form.TryGetValue("cltKey", out string cltKey) || cltKey != session.AppKey)
                    return Ret(-19, "账号已异地登陆").ToString(Formatting.None);
                aesKey = session.EncryptKey;
            }
            string plain;
            try
            {
                plain = AesDecrypt(GUnzip(form["data"]), aesKey);
            }
            catch (Exception)
            {
                return Ret(-2, "报文无法解密").ToString(Formatting.None);
            }
            var parts = plain.Split('&');
            var values = parts.Where(p => p.Contains("=")).ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => p.Substring(p.IndexOf('=') + 1));
            string iType = parts.LastOrDefault(p => !p.Contains("="));
            string signed = string.Join("&", parts.Where(p => !p.StartsWith("cltKey=") && !p.StartsWith("sign=")))
                            + ".cltKey=" + (session == null ? string.Empty : session.AppKey + "." + session.Key);
            JObject reply;
            if (iType == null || !values.TryGetValue("sign", out string sign) || sign != Md5(signed)
                || (session != null && (!values.TryGetValue("userId", out string innerUser) || innerUser != session.Account.Id)))
                reply = Ret(-3, "签名错误");
            else
                reply = Dispatch(iType, JObject.Parse(Uri.UnescapeDataString(values["data"])), session);
            return new JObject { ["R"] = AesEncrypt(reply.ToString(Formatting.None), aesKey) }.ToString(Formatting.None);
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            return body.Split('&').Where(p => p.Contains("="))
                .ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)));
        }

        private static JObject Ret(int ret, string msg)
        {
            return new JObject { ["ret"] = ret, ["msg"] = msg };
        }

        private void ReplyFile(HttpListenerContext context, string file)
        {
            if (file != null && File.Exists(file)) Reply(context, 200, "application/octet-stream", File.ReadAllBytes(file));
            else Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no file"));
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] data)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.OutputStream.Close();
        }

        #region 加解密
        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// AES-128-CBC/PKCS7：密钥取口令UTF-8字节的前16个（不足补0），偏移向量为设置中的16个字符
        /// </summary>
        private Rijndael Aes(string password)
        {
            var aes = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7, KeySize = 128, BlockSize = 128 };
            byte[] key = new byte[16];
            byte[] pwd = Encoding.UTF8.GetBytes(password);
            Array.Copy(pwd, key, Math.Min(pwd.Length, 16));
            aes.Key = key;
            aes.IV = Encoding.UTF8.GetBytes(_settings.AesIv);
            return aes;
        }

        private string AesEncrypt(string text, string password)
        {
            using (var aes = Aes(password))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private string AesDecrypt(string text, string password)
        {
            using (var aes = Aes(password))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static string GUnzip(string base64)
        {
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(base64)), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        #endregion

        /// <summary>
        /// 对象存储的上传回调：正文形如{"FileKey":键,"FileSize":大小,"FileMd5":"..","FileUuid":".."}（键不带引号），
        /// 对象已在存储中且大小、MD5相符时记下键
        /// </summary>
        private void OssCallback(HttpListenerContext context, string body)
        {
            var values = Regex.Matches(body, "\"(\\w+)\":\"?([^\",}]*)\"?").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            StoredFile file = Data.Projects.SelectMany(p => p.Files.Values).FirstOrDefault(f => values.ContainsKey("FileUuid") && f.Uuid == values["FileUuid"]);
            string path = values.ContainsKey("FileKey") ? Path.Combine(OssFolder, _settings.Bucket, values["FileKey"]) : null;
            if (file == null || !File.Exists(path) || new FileInfo(path).Length.ToString() != values["FileSize"] || FileMd5(path) != values["FileMd5"])
            {
                Reply(context, 400, "application/json", Encoding.UTF8.GetBytes("{\"Status\":\"Fail\"}"));
                return;
            }
            file.Key = values["FileKey"];
            Reply(context, 200, "application/json", Encoding.UTF8.GetBytes("{\"Status\":\"OK\"}"));
        }

        private static string FileMd5(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
        }
    }
}
