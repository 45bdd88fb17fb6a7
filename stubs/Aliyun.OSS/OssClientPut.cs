// Stand-in for Aliyun.OSS (the object storage SDK): PutObject stores the object in a local folder named by the endpoint, then makes the upload callback the metadata asks for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;

namespace Aliyun.OSS
{
    public partial class OssClient
    {
        public ClientConfiguration Configuration { get; }

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken, ClientConfiguration configuration)
            : this(endpoint, accessKeyId, accessKeySecret, securityToken)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// Writes the stream to &lt;endpoint folder&gt;/&lt;bucket&gt;/&lt;key&gt;. When the metadata holds an
        /// x-oss-callback header, its body is POSTed to its URL afterwards; a refused callback is
        /// an OssException with ErrorCode "CallbackFailed", as the service reports it.
        /// </summary>
        public PutObjectResult PutObject(PutObjectRequest request)
        {
            string root = Uri.TryCreate(Endpoint, UriKind.Absolute, out Uri uri) && uri.IsFile ? uri.LocalPath : Endpoint;
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                throw new OssException("InvalidEndpoint", "no storage folder at " + Endpoint);
            string path = Path.Combine(root, request.BucketName, request.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
            {
                request.Content.CopyTo(file);
            }
            if (request.Metadata != null && request.Metadata.HttpMetadata.TryGetValue(HttpHeaders.Callback, out string header))
            {
                var callback = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(Encoding.UTF8.GetString(Convert.FromBase64String(header)));
                try
                {
                    using (var client = new WebClient())
                    {
                        client.Headers[HttpRequestHeader.ContentType] = callback["callbackBodyType"];
                        client.UploadString(callback["callbackUrl"], callback["callbackBody"]);
                    }
                }
                catch (WebException ex)
                {
                    throw new OssException("CallbackFailed", ex.Message);
                }
            }
            return new PutObjectResult();
        }
    }

    public class PutObjectRequest
    {
        public string BucketName { get; }
        public string Key { get; }
        public Stream Content { get; }
        public ObjectMetadata Metadata { get; }

        public PutObjectRequest(string bucketName, string key, Stream content, ObjectMetadata metadata)
        {
            BucketName = bucketName;
            Key = key;
            Content = content;
            Metadata = metadata;
        }
    }

    public class PutObjectResult : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ObjectMetadata
    {
        public IDictionary<string, string> HttpMetadata { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AddHeader(string key, string value)
        {
            HttpMetadata[key] = value;
        }
    }
}

namespace Aliyun.OSS.Common
{
    public class ClientConfiguration
    {
        public int ConnectionTimeout { get; set; }
    }

    public class OssException : Exception
    {
        public string ErrorCode { get; }

        public OssException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}

namespace Aliyun.OSS.Util
{
    public static class HttpHeaders
    {
        public const string Callback = "x-oss-callback";
    }

    public enum CallbackBodyType
    {
        Url,
        Json
    }

    /// <summary>
    /// Builds the x-oss-callback header: the callback settings as JSON, in Base64.
    /// </summary>
    public class CallbackHeaderBuilder
    {
        private readonly Dictionary<string, string> _values;

        public CallbackHeaderBuilder(string callbackUrl, string callbackHost, string callbackBody, CallbackBodyType callbackBodyType)
        {
            _values = new Dictionary<string, string>
            {
                ["callbackUrl"] = callbackUrl,
                ["callbackHost"] = callbackHost,
                ["callbackBody"] = callbackBody,
                ["callbackBodyType"] = callbackBodyType == CallbackBodyType.Json ? "application/json" : "application/x-www-form-urlencoded"
            };
        }

        public string Build()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(_values)));
        }
    }
}
