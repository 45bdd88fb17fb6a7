/*
 * Asks the server for a share link with a GET to document/createQrCode.htm. The caller-built
 * string goes in the s query parameter, and the server's mResult<string> is returned.
 */
using VeldeVo.CloudCommon.Model;
using System.Collections.Generic;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 代理类：向服务器端发送请求
    /// 文件操作相关
    /// </summary>
    public class FileShareApiAgency : JavaApiAgencyBase
    {
        #region -- 文件分享操作 --

        /// <summary>
        /// 创建分享链接
        /// </summary>
        protected internal static mResult<string> CreateShareUrl(string Query)
        {
            var parameterItems = new List<KeyValuePair<string, string>>();
            parameterItems.Add(new KeyValuePair<string, string>("s", Query));
            var param = BuildParam(parameterItems, null);
            return GetRemoteSource<mResult<string>, StringContent>(@"document/createQrCode.htm?" + param, HttpMethod.Get);
        }
        #endregion
    }
}
