using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VeldeVo.CloudClient.Model;
using VeldeVo.Common;
using VeldeVo.Log;

namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 文件传输公共函数
    /// </summary>
    public static class TorroRelPubfun
    {
        private const string AutoZipExtension = ".autozip";
        private const string UploadTmpExtension = ".uploadtmp";
        private const string DownloadTmpExtension = ".downloadtmp";

        /// <summary>
        /// 带登录认证头GET请求，返回响应文本
        /// </summary>
        public static int GetResponseStringResultByUrl(string url, out string result)
        {
            result = string.Empty;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", ClientAuthorizeCommon.GetAuthHeaderBySession());
                    HttpResponseMessage response = httpClient.GetAsync(url).Result;
                    result = response.Content.ReadAsStringAsync().Result;
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        PmLog.Instance.Error(typeof(TorroRelPubfun), "Failed in GetResponseStringResultByUrl,url:{0},StatusCode:{1}", url, response.StatusCode);
                        return (int)GlobalFileManError.E_SERVERERROR;
                    }
                    return (int)GlobalFileManError.E_NOERROR;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(TorroRelPubfun), "Exception in GetResponseStringResultByUrl,url:{0},message:{1}", url, ex);
                return (int)GlobalFileManError.E_NETWORKERROR;
            }
        }

        /// <summary>
        /// 带登录认证头POST JSON，响应文本为结果码
        /// </summary>
        public static int GetResponseStringResultByUrlEx(string url, object model)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", ClientAuthorizeCommon.GetAuthHeaderBySession());
                    HttpResponseMessage response = httpClient.PostAsJsonAsync(url, model).Result;
                    if (response.StatusCode != HttpStatusCode.OK) return (int)GlobalFileManError.E_SERVERERROR;
                    return Convert.ToInt32(JsonConvert.DeserializeObject(response.Content.ReadAsStringAsync().Result));
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(TorroRelPubfun), "Exception in GetResponseStringResultByUrlEx,url:{0},message:{1}", url, ex);
                return (int)GlobalFileManError.E_NETWORKERROR;
            }
        }

        /// <summary>
        /// JSON对象的各属性转为文本
        /// </summary>
        public static Dictionary<string, string> JsonToDictionary(string json)
        {
            return JObject.Parse(json).Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.Null ? null : p.Value.ToString());
        }

        /// <summary>
        /// 自动压缩的临时文件：a.pbim -> a_pbim.autozip
        /// </summary>
        public static string GetAutoZipTmpFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);
            string name = Path.GetFileNameWithoutExtension(fileName) + (string.IsNullOrEmpty(extension) ? "" : "_" + extension.TrimStart('.'));
            return Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, name + AutoZipExtension);
        }

        /// <summary>
        /// 文件夹压缩文件：zipTo为已有文件夹时放在其中，以被压缩文件夹命名
        /// </summary>
        public static string GetZipDirectoryFileName(string zipTo, string zipFrom)
        {
            if (Directory.Exists(zipTo))
                return Path.Combine(zipTo, Path.GetFileName(zipFrom.TrimEnd('\\', '/')) + AutoZipExtension);
            return GetAutoZipTmpFileName(zipTo);
        }

        public static string GetUploadTmpFileName(string fileName)
        {
            return fileName + UploadTmpExtension;
        }

        /// <summary>
        /// 下载临时文件名；下载目标所在的文件夹（如子项目的子文件夹）不存在时建立
        /// </summary>
        public static string GetDownloadTmpFileName(string fileName)
        {
            string directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            return fileName + DownloadTmpExtension;
        }

        /// <summary>
        /// 是否传输过程中的临时文件（按扩展名）
        /// </summary>
        public static bool IsOperateTmpFile(string fileExtension)
        {
            return new[] { AutoZipExtension, UploadTmpExtension, DownloadTmpExtension }.Contains(fileExtension, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 递归查找文件夹下匹配的文件
        /// </summary>
        public static void FindDirectoryFiles(string searchPattern, string directory, ref List<string> files)
        {
            files.AddRange(Directory.GetFiles(directory, searchPattern, SearchOption.AllDirectories));
        }
    }
}
