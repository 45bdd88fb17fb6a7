using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Newtonsoft.Json;
using VeldeVo.CloudStandInServer;
using VeldeVo.Common;
using VeldeVo.Common.Helper;

namespace VeldeVo.CloudAccess.Tests
{
    /// <summary>
    /// 本机的替身云服务（自己生成的两对密钥）、指向它的配置INI，以及插件方的参数加密/结果解密
    /// </summary>
    public class CloudFixture : IDisposable
    {
        public const int SoftId = 122;
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "cloudaccess-" + Guid.NewGuid().ToString("N"));
        public string IniFile { get; }
        public CloudServer Server { get; }
        public Guid UserId { get; }
        public Guid ProjectId { get; }
        private readonly string _publicXml, _privateXml;

        public CloudFixture()
        {
            Directory.CreateDirectory(Folder);
            RSACryptoServiceProvider login = new RSACryptoServiceProvider(1024), authorize = new RSACryptoServiceProvider(1024);
            _publicXml = authorize.ToXmlString(false);
            _privateXml = authorize.ToXmlString(true);
            RSAParameters p = login.ExportParameters(true);
            string privateDer = Convert.ToBase64String(Seq(Int(new byte[] { 0 }), Int(p.Modulus), Int(p.Exponent), Int(p.D), Int(p.P), Int(p.Q), Int(p.DP), Int(p.DQ), Int(p.InverseQ)));
            byte[] rsaOid = { 0x30, 0x0D, 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00 };
            string publicDer = Convert.ToBase64String(Seq(rsaOid, Der(0x03, new byte[] { 0 }.Concat(Seq(Int(p.Modulus), Int(p.Exponent))).ToArray())));

            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Server = new CloudServer(new ServerSettings { Port = port, DataFolder = Path.Combine(Folder, "server"), LoginPrivateKey = privateDer, LoginPublicKey = publicDer, AuthorizePrivateKey2 = _privateXml });
            Server.Start();
            UserId = Server.Data.AddUser("designer", "pw-123", "设计师", SoftId);
            Server.Data.AddUser("viewer", "pw-456", "浏览者");
            Server.Data.AddApp(SoftId, "BIM");
            ProjectId = Server.Data.AddProject("办公楼", UserId);

            IniFile = Path.Combine(Folder, "CloudClient.ini");
            File.WriteAllLines(IniFile, new[]
            {
                "[ComponentUrl]",
                "CloudClientWebApiServerUrl=" + Server.BaseUrl.TrimEnd('/'),
                "CloudClientLoginUrl=" + Server.BaseUrl.TrimEnd('/'),
                "LoadNetUrl=" + Server.BaseUrl.TrimEnd('/'),
                "[CloudClient]",
                "CacheRootPath=" + Path.Combine(Folder, "cache"),
                "SerializeDataPath=" + Path.Combine(Folder, "serialized"),
                "DownloadRootPath=" + Path.Combine(Folder, "download"),
                "[Authorize]",
                "AuthorizePublicKey1=" + _publicXml,
                "AuthorizePrivateKey2=" + _privateXml,
                "LoginPublicKey=" + publicDer,
                "LoginPrivateKey=" + privateDer,
                "SignatureToken=test-token"
            });
        }

        #region DER
        private static byte[] Der(byte tag, byte[] content)
        {
            byte[] length = content.Length < 0x80 ? new[] { (byte)content.Length }
                : content.Length < 0x100 ? new byte[] { 0x81, (byte)content.Length } : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
            return new[] { tag }.Concat(length).Concat(content).ToArray();
        }

        private static byte[] Int(byte[] value)
        {
            return Der(0x02, (value[0] & 0x80) != 0 ? new byte[] { 0 }.Concat(value).ToArray() : value);
        }

        private static byte[] Seq(params byte[][] items)
        {
            return Der(0x30, items.SelectMany(x => x).ToArray());
        }
        #endregion

        /// <summary>
        /// 按插件的方式调用：参数加签名时间后用公钥加密，结果用私钥解密
        /// </summary>
        public T Call<T>(Func<string, string> method, CloudModelBase model)
        {
            return JsonConvert.DeserializeObject<T>(RSAHelper.DecryptString(method(Encrypt(model)), _privateXml));
        }

        public string Encrypt(CloudModelBase model)
        {
            model.SoftId = SoftId;
            model.UserName = model.UserName ?? "designer";
            model.Timestamp = BaseLib.DateTimeToInt(DateTime.Now);
            return RSAHelper.EncryptString(JsonConvert.SerializeObject(model), _publicXml);
        }

        public CloudAccess NewCloudAccess()
        {
            CloudAccess cloud = new CloudAccess();
            cloud.InitData(IniFile);
            return cloud;
        }

        public LogInResultModel LogIn(CloudAccess cloud, string userName, string pwd)
        {
            return Call<LogInResultModel>(cloud.LogIn, new LogInOperateModel { UserName = userName, Pwd = pwd });
        }

        public void Dispose()
        {
            Server.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
