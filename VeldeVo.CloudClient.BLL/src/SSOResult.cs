using VeldeVo.CloudClient.Model;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 结果集
    /// </summary>
    public class SSOResult<T>
    {
        /// <summary>
        /// 返回地址
        /// </summary>
        public string returnUrl { get; set; }
        /// <summary>
        /// 失败原因
        /// </summary>
        public string errorMsg { get; set; }

        /// <summary>
        /// Nullable so a response that carries no retry count or password state is told apart from
        /// zero.
        /// </summary>
        public int? tryErrNum { get; set; }
        /// <summary>
        /// 密码状态
        /// </summary>
        public int? pwdStatus { get; set; }
        /// <summary>
        /// 是否显示验证码
        /// </summary>
        public bool showCheckCode { get; set; }
        /// <summary>
        /// Plain string copied from the login result; no format is checked here.
        /// </summary>
        public string ticket { get; set; }
    }
}
