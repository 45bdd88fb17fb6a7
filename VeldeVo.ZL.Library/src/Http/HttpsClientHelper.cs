using System;
using System.Net;
using System.Net.Http;
using System.Text;

namespace VeldeVo.ZL.Library.Http
{
    /// <summary>
    /// HTTP(S)请求助手：同步等待结果，请求失败或返回非成功状态时抛出 HttpRequestException
    /// </summary>
    public class HttpsClientHelper
    {
        private readonly HttpClient _client;

        /// <param name="baseUrl">服务地址，相对地址以它为基准</param>
        public HttpsClientHelper(string baseUrl)
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            _client = new HttpClient();
            if (Uri.TryCreate(baseUrl, UriKind.Absolute, out Uri baseUri))
            {
                _client.BaseAddress = baseUri;
            }
        }

        /// <summary>
        /// 以表单方式（application/x-www-form-urlencoded）POST内容，返回响应文本
        /// </summary>
        public string PostAsync(string url, string content)
        {
            var body = new StringContent(content ?? string.Empty, Encoding.UTF8, "application/x-www-form-urlencoded");
            using (var response = _client.PostAsync(url, body).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// GET请求，返回响应文本
        /// </summary>
        public string GetAsync(string url)
        {
            using (var response = _client.GetAsync(url).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }
}
