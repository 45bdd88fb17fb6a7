/*
 * Holds the file server settings as strings: which server kind to use, how to reach OSS (access
 * mode, key id and secret, endpoint, buckets) and the temporary-credential fields.
 * ConvertToFileServerType maps the kind string onto the PmsFileServerType enum, and IsEmpty tells
 * whether the three fields it checks are filled in. TransUploadPart.Client reads an instance of
 * this class from GlobalFileManObject.FileServerParams to build its OSS client.
 */
using System;
using System.Web;

namespace VeldeVo.PmsFileOperateWeb.Models
{
    public class FileServerParams
    {
        public string OperateResult { get; set; }

        /// <summary>
        /// 文件服务器类型：枚举值为 PmsOss | AliyunOss
        /// </summary>
        public string FileServerType { get; set; }
        /// <summary>
        /// oss访问方式:0--AK方式，1--STS方式
        /// </summary>
        public string OssAccessMode { get; set; }

        /// <summary>
        /// oss-im--密钥ID
        /// </summary>
        public String AccessKeyId { get; set; }

        /// <summary>
        /// oss-im--密钥
        /// </summary>
        public String AccessKeySecret { get; set; }

        /// <summary>
        /// oss-im--节点
        /// </summary>
        public String OssEndPoint { get; set; }

        /// <summary>
        /// oss-im--上传Bucket
        /// </summary>
        public String OssBucketName { get; set; }
        /// <summary>
        /// oss-im--临时Token
        /// </summary>
        public String SecurityToken { get; set; }

        /// <summary>
        /// oss-im--token过期时间
        /// </summary>
        public String Expiration { get; set; }

        /// <summary>
        /// oss-im--时长
        /// </summary>
        public String DurationSeconds { get; set; }
        /// <summary>
        /// oss-im--pbim json下载文件bucket
        /// </summary>
        public String OssPBIMJsonBucket { get; set; }

        /// <summary>
        /// Static, so one lock is shared by every instance; IsEmpty is the only member that takes
        /// it, and the property setters do not.
        /// </summary>
        private static object LockObj = new object();
        /// <summary>
        /// The match ignores case, so "aliyunoss" or "ALIYUNOSS" give AliyunOss. Null, empty or any
        /// other text, including "PmsOss", falls through to PmsOss.
        /// </summary>
        public PmsFileServerType ConvertToFileServerType()
        {
            if (string.Equals(FileServerType, "AliyunOss", StringComparison.OrdinalIgnoreCase))
            {
                return PmsFileServerType.AliyunOss;
            }
            return PmsFileServerType.PmsOss;
        }

        /// <summary>
        /// Returns true as soon as OssAccessMode, AccessKeyId or OssEndPoint is null, empty or
        /// whitespace. The secret, buckets and token are not checked, so an instance with only
        /// those three fields set counts as filled.
        /// </summary>
        public bool IsEmpty()
        {
            lock (LockObj)
            {
                if (String.IsNullOrWhiteSpace(OssAccessMode))
                {
                    return true;
                }
                if (String.IsNullOrWhiteSpace(AccessKeyId))
                {
                    return true;
                }
                if (String.IsNullOrWhiteSpace(OssEndPoint))
                {
                    return true;
                }
                return false;
            }
            
        }
    }
}
