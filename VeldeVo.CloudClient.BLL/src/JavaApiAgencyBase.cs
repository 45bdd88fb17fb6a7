using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 调用以表单或Url参数传值的后台接口（*.htm、转换服务）
    /// </summary>
    public class JavaApiAgencyBase : WebApiAgencyBase
    {
        /// <summary>
        /// 参数拼为Url查询串：k1=v1&amp;k2=v2，值按encoding（默认UTF8）编码
        /// </summary>
        protected static string BuildParam(List<KeyValuePair<string, string>> parameters, Encoding encoding = null)
        {
            return string.Join("&", parameters.Select(x => x.Key + "=" + HttpUtility.UrlEncode(x.Value ?? string.Empty, encoding ?? Encoding.UTF8)));
        }

        /// <summary>
        /// 大段参数压缩：UTF8文本GZip压缩后转Base64
        /// </summary>
        protected static string Zip(string value)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    byte[] data = Encoding.UTF8.GetBytes(value ?? string.Empty);
                    gzip.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// 向指定服务地址（为空时用LoadNetUrl）发送请求，按JSON读回结果
        /// </summary>
        protected static T GethttpSource<T, U>(string route, string serverAddress, HttpMethod method, U content = null) where T : class, new()
            where U : HttpContent
        {
            using (HttpClient client = new HttpClient())
            {
                client.Timeout = RequestTimeOut;
                client.BaseAddress = new Uri(string.IsNullOrEmpty(serverAddress) ? GlobalClientObject.CloudClientConfig.LoadNetUrl : serverAddress);
                return InnnerGetRemoteSource<T, U>(handle: () => method == HttpMethod.Get ? client.GetAsync(route) : client.PostAsync(route, content));
            }
        }

        /// <summary>
        /// 转换服务接口
        /// </summary>
        protected static T GetConvertRemoteSource<T, U>(string route, string serverAddress, HttpMethod method, U content = null) where T : class, new()
            where U : HttpContent
        {
            return GethttpSource<T, U>(route, serverAddress, method, content);
        }
    }

    /// <summary>
    /// 转换服务接口的表单参数
    /// </summary>
    public class ConvertParams
    {
        public string fileid { get; set; }
        public string fileID { get; set; }
        public string fileId { get; set; }
        public string fileName { get; set; }
        public string fileKey { get; set; }
        public int? convertstatus { get; set; }
        public string convertresultdesc { get; set; }
        public DateTime? convertTime { get; set; }
        public int? taskEnable { get; set; }
        public string floorName { get; set; }
        public int? resultId { get; set; }
        public int? orderId { get; set; }
        public int? taskID { get; set; }
        public int? taskId { get; set; }
        public int? logType { get; set; }
        public string logContent { get; set; }
        public DateTime? logTime { get; set; }
        public int? status { get; set; }
    }

    /// <summary>
    /// 以下为转换服务往来的JSON对象
    /// </summary>
    public class CloudProjectfile
    {
    }

    public class FileConvertResult
    {
    }

    public class CloudFileConvertTask
    {
    }

    public class FileConvertTaskQuery
    {
    }

    public class FileDetectionTask
    {
    }

    public class ModelRelationShip
    {
    }
}

namespace VeldeVo.CloudClient.BLL.WebApiAgency
{
    /// <summary>
    /// 项目日志
    /// </summary>
    public class ProjectLog : VeldeVo.CloudCommon.Model.mProjectLogExt
    {
    }

    /// <summary>
    /// 项目日志查询条件
    /// </summary>
    public class ProjectLogSearchModel
    {
        public int? PageSize { get; set; }
        public int? CurPage { get; set; }
        public Guid? ProjectId { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string LogContent { get; set; }
        public int? LogType { get; set; }
        public int? CoId { get; set; }
    }
}
