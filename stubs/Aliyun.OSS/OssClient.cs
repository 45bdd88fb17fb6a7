// Stand-in for Aliyun.OSS (the object storage SDK): the client and multipart-part types the file transfer code builds; it only holds their values.
using System.IO;

namespace Aliyun.OSS
{
    public partial class OssClient
    {
        public string Endpoint { get; }
        public string AccessKeyId { get; }
        public string AccessKeySecret { get; }
        public string SecurityToken { get; }

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
            : this(endpoint, accessKeyId, accessKeySecret, null)
        {
        }

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            Endpoint = endpoint;
            AccessKeyId = accessKeyId;
            AccessKeySecret = accessKeySecret;
            SecurityToken = securityToken;
        }
    }

    public class PartETag
    {
        public int PartNumber { get; set; }
        public string ETag { get; set; }

        public PartETag(int partNumber, string eTag)
        {
            PartNumber = partNumber;
            ETag = eTag;
        }
    }

    public class UploadPartRequest
    {
        public string BucketName { get; }
        public string Key { get; }
        public string UploadId { get; }
        public int? PartNumber { get; set; }
        public long? PartSize { get; set; }
        public string Md5Digest { get; set; }
        public Stream InputStream { get; set; }

        public UploadPartRequest(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
        }
    }
}
