// Stand-in for the Minio client: objects and multipart uploads kept as files in a folder (the endpoint when it is a rooted path, else a folder under the temp directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Minio.DataModel;
using Minio.Exceptions;

namespace Minio
{
    public class MinioClient
    {
        private readonly string _root;

        public MinioClient(string endpoint, string accessKey, string secretKey, string region = "", string sessionToken = "")
        {
            _root = Path.IsPathRooted(endpoint ?? "") ? endpoint
                : Path.Combine(Path.GetTempPath(), "minio-standin", string.Concat((endpoint ?? "").Select(c => char.IsLetterOrDigit(c) ? c : '_')));
        }

        private string ObjectPath(string bucket, string key)
        {
            return Path.Combine(_root, bucket, key.Replace('/', '_').Replace('\\', '_'));
        }

        private string UploadDir(string bucket, string key, string uploadId)
        {
            return Path.Combine(_root, ".uploads", bucket, key.Replace('/', '_').Replace('\\', '_') + "." + uploadId);
        }

        private static string Md5(byte[] data)
        {
            using (MD5 md5 = MD5.Create()) { return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLower(); }
        }

        public Task<byte[]> ReadFullAsync(Stream stream, int length)
        {
            byte[] buffer = new byte[length];
            int total = 0, read;
            while (total < length && (read = stream.Read(buffer, total, length - total)) > 0) { total += read; }
            if (total < length) { Array.Resize(ref buffer, total); }
            return Task.FromResult(buffer);
        }

        public Task<ObjectStat> StatObjectAsync(string bucketName, string objectName, CancellationToken cancellationToken = default(CancellationToken))
        {
            string file = ObjectPath(bucketName, objectName);
            if (!File.Exists(file)) { throw new MinioException("NoSuchKey", objectName); }
            return Task.FromResult(new ObjectStat { Size = new FileInfo(file).Length });
        }

        public Task RemoveObjectAsync(string bucketName, string objectName, CancellationToken cancellationToken = default(CancellationToken))
        {
            File.Delete(ObjectPath(bucketName, objectName));
            return Task.FromResult(0);
        }

        public Task RemoveObjectAsync(string bucketName, IEnumerable<string> objectNames, CancellationToken cancellationToken = default(CancellationToken))
        {
            foreach (string objectName in objectNames) { File.Delete(ObjectPath(bucketName, objectName)); }
            return Task.FromResult(0);
        }

        /// <summary>
        /// uploadId为空时写入整个对象，否则写入分片partNumber；返回内容的MD5作为ETag
        /// </summary>
        public Task<string> PutObjectAsync(string bucketName, string objectName, string uploadId, int partNumber, byte[] data,
            Dictionary<string, string> headerMap, Dictionary<string, string> metaData, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            string file = string.IsNullOrEmpty(uploadId) ? ObjectPath(bucketName, objectName)
                : Path.Combine(UploadDir(bucketName, objectName, uploadId), partNumber.ToString());
            if (!string.IsNullOrEmpty(uploadId) && !Directory.Exists(Path.GetDirectoryName(file))) { throw new MinioException("NoSuchUpload", uploadId); }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
            return Task.FromResult(Md5(data));
        }

        public Task<string> NewMultipartUploadAsync(string bucketName, string objectName, Dictionary<string, string> headerMap,
            Dictionary<string, string> metaData, CancellationToken cancellationToken = default(CancellationToken))
        {
            string uploadId = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(UploadDir(bucketName, objectName, uploadId));
            return Task.FromResult(uploadId);
        }

        public List<Part> ServerListParts(string bucketName, string objectName, string uploadId, CancellationToken cancellationToken = default(CancellationToken))
        {
            string dir = UploadDir(bucketName, objectName, uploadId);
            if (!Directory.Exists(dir)) { throw new MinioException("NoSuchUpload", uploadId); }
            return Directory.GetFiles(dir).Select(f => new Part { PartNumber = int.Parse(Path.GetFileName(f)), Size = new FileInfo(f).Length, ETag = Md5(File.ReadAllBytes(f)) })
                .OrderBy(p => p.PartNumber).ToList();
        }

        /// <summary>
        /// 按分片号顺序拼接成对象；ETag与已上传分片不符时报InvalidPart
        /// </summary>
        public Task CompleteMultipartUploadAsync(string bucketName, string objectName, string uploadId, Dictionary<int, string> etags,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            List<Part> parts = ServerListParts(bucketName, objectName, uploadId, cancellationToken);
            string file = ObjectPath(bucketName, objectName);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream output = File.Create(file))
            {
                foreach (KeyValuePair<int, string> etag in etags.OrderBy(x => x.Key))
                {
                    Part part = parts.FirstOrDefault(p => p.PartNumber == etag.Key);
                    if (part == null || part.ETag != etag.Value) { throw new MinioException("InvalidPart", etag.Key.ToString()); }
                    byte[] data = File.ReadAllBytes(Path.Combine(UploadDir(bucketName, objectName, uploadId), etag.Key.ToString()));
                    output.Write(data, 0, data.Length);
                }
            }
            Directory.Delete(UploadDir(bucketName, objectName, uploadId), true);
            return Task.FromResult(0);
        }

        public Task RemoveUploadAsync(string bucketName, string objectName, string uploadId, CancellationToken cancellationToken = default(CancellationToken))
        {
            string dir = UploadDir(bucketName, objectName, uploadId);
            if (!Directory.Exists(dir)) { throw new MinioException("NoSuchUpload", uploadId); }
            Directory.Delete(dir, true);
            return Task.FromResult(0);
        }

        /// <summary>
        /// 读取对象从offset起的length字节，交给回调
        /// </summary>
        public Task GetObjectAsync(string bucketName, string objectName, long offset, long length, Action<Stream> callback,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            string file = ObjectPath(bucketName, objectName);
            if (!File.Exists(file)) { throw new MinioException("NoSuchKey", objectName); }
            byte[] data;
            using (FileStream input = File.OpenRead(file))
            {
                input.Seek(offset, SeekOrigin.Begin);
                data = new byte[Math.Max(0, Math.Min(length, input.Length - offset))];
                int total = 0, read;
                while (total < data.Length && (read = input.Read(data, total, data.Length - total)) > 0) { total += read; }
            }
            callback(new MemoryStream(data));
            return Task.FromResult(0);
        }
    }
}

namespace Minio.DataModel
{
    public class ObjectStat
    {
        public long Size { get; set; }
    }

    public class Part
    {
        public int PartNumber { get; set; }
        public long Size { get; set; }
        public string ETag { get; set; }
    }
}

namespace Minio.Exceptions
{
    public class MinioException : Exception
    {
        public string XmlError { get; }

        public MinioException(string xmlError, string message) : base(xmlError + ": " + message)
        {
            XmlError = xmlError;
        }
    }

    public class EntityTooLargeException : MinioException
    {
        public EntityTooLargeException(string message) : base("EntityTooLarge", message)
        {
        }
    }
}
