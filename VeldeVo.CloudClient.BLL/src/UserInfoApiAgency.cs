/*
 * Static wrappers over JavaApiAgencyBase for verification-code, resend and company-list requests.
 * Each method except visibleCompanyList puts its query string under the key "regForm", builds the
 * query text with BuildParam, and issues a GET against a register/ path that deserializes into
 * mResult<string>. No Zip step or form body is used in this class, so every payload travels in the
 * URL. visibleCompanyList sends no parameters and deserializes into mResult<Company_CCBIM>.
 */
using VeldeVo.CloudClient.Model.ModelCCBIM;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;
using System.Collections.Generic;

namespace VeldeVo.CloudClient.BLL {
    /// <summary>
    /// 用户信息接口代理
    /// </summary>
    public class UserInfoApiAgency : JavaApiAgencyBase {
        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> code(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            // The key is "regForm", not the "s" used by TaskApiAgency, so these endpoints read the
            // caller's serialized form from a different parameter name.
            QueryList.Add(new KeyValuePair<string, string>("regForm", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<string>, StringContent>("register/mobile_reg_code.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// 没收到邮件再发送
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> resendcheng(string Query) {
            // The five resend methods are identical apart from their register/ path, so a change
            // to the request shape has to be repeated in each one.
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("regForm", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<string>, StringContent>("register/reg_active_resendcheng.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// 没收到短信再发
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> resendunMobile(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("regForm", Query));
            string Parameter = BuildParam(QueryList);

            return GetRemoteSource<mResult<string>, StringContent>("register/reg_active_resendunMobile.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// 找回密码没收到邮箱发送
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> resendMail(string Query) {
            // resendMail, resendMailEdit and resendMailUpdate call separate endpoints with the
            // same "regForm" shape. The caller selects the flow by choosing the method.
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("regForm", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<string>, StringContent>("register/reg_active_resendMail.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// 修改邮箱没收到邮箱发送
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> resendMailEdit(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("regForm", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<string>, StringContent>("register/reg_active_resendMailEdit.htm?" + Parameter, HttpMethod.Get);
        }

        /// <summary>
        /// 修改用户信息没收到邮箱
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        protected internal static mResult<string> resendMailUpdate(string Query) {
            List<KeyValuePair<string, string>> QueryList = new List<KeyValuePair<string, string>>();
            QueryList.Add(new KeyValuePair<string, string>("regForm", Query));
            string Parameter = BuildParam(QueryList);
            return GetRemoteSource<mResult<string>, StringContent>("register/reg_active_resendMailUpdate.htm?" + Parameter, HttpMethod.Get);
        }
        /// <summary>
        /// 可见公司列表
        /// </summary>
        /// <returns></returns>
        protected internal static mResult<Company_CCBIM> visibleCompanyList() {

            // Takes no input, and no "?" or parameter text is appended to the path, unlike every
            // other method in this class.
            return GetRemoteSource<mResult<Company_CCBIM>, StringContent>("company/visibleList.htm", HttpMethod.Get);
        }
    }

   
}
