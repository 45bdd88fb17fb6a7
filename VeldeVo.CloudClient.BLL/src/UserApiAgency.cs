/*
 * Static client for user-related cloud calls: SSO tickets, login, logout, permission and
 * last-company lookups, and user management. Login serializes an auth model to JSON, encrypts it
 * with _authorizePublicKey1, posts it to "token" and decrypts the reply with
 * _authorizePrivateKey2. On success it fills GlobalClientObject.Session and AuthSession, then
 * calls ReInitValindateKeep. GetLastCompany and Logout put one tick string in both a "ServerTo"
 * header and the Basic auth header, and decrypt a JSON-quoted ciphertext reply. The
 * user-management methods pass a route and HTTP verb to the base class's GetRemoteSource, and
 * every call blocks on .Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;

using VeldeVo.Common;

using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;

using System.Linq.Expressions;
using System.Web;
using System.Net;
using VeldeVo.Common.Helper;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Diagnostics;
using Debugger = System.Diagnostics.Debugger;
using System.Security.Cryptography;
using VeldeVo.Common.Extension;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    public class UserApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// The private constructor prevents instances, so every member here is called statically.
        /// </summary>
        private UserApiAgency()
        {

        }

        internal static bool CheckUserSoftPower(int softId)
        {
            // The response body is ignored and only its Success flag is returned.
            var result = GetRemoteSource<mResult<object>, object>($"UserApp/{softId}/haspower");

            return result.Success;
        }
        public static string GetSSOTicket(string ssoToken, int softId)
        {
            var client = Client("api");
            // The path below starts with "/", so standard Uri resolution replaces any path segment
            // in the configured login URL instead of appending to it.
            client.BaseAddress = new Uri(GlobalClientObject.CloudClientConfig.CloudClientLoginUrl);
            try
            {
                // The SSO token is URL-encoded because it goes into the query string.
                var response = client.GetAsync($"/api/ZZBusiness/getticket?userToken={HttpUtility.UrlEncode(ssoToken)}&softid={softId}").Result;
                // The reply body is returned as the ticket text without a status-code check.
                return response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(UserApiAgency), ex);
                // An empty string tells the caller that no ticket could be obtained.
                return string.Empty;
            }
        }

        public static bool CheckSSOTicket(string ticket, int softId)
        {
            var client = Client("api");
            client.BaseAddress = new Uri(GlobalClientObject.CloudClientConfig.CloudClientLoginUrl);
            try
            {
                var response = client.GetAsync($"/api/ZZBusiness/checkticket?softid={softId}&ticket={HttpUtility.UrlEncode(ticket)}").Result;
                // The reply is read as a single key/value pair. A null or empty JSON reply yields
                // the default pair with null strings.
                var result =
                    response.Content.ReadAsAsync<KeyValuePair<string, string>>().Result;

                // The ticket counts as valid only when both the key and the value are non-blank,
                // so a default pair gives false.
                if (string.IsNullOrWhiteSpace(result.Key) || string.IsNullOrWhiteSpace(result.Value))
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(UserApiAgency), ex);
                return false;
            }
        }

        /// <summary>
        /// 获取用户权限
        /// </summary>
        public static mResult<mUserPower> GetUserPower(mClientProjectExt project)
        {
            // A null project returns null rather than a failed mResult, so callers must check for
            // null.
            if (project == null)
                return null;

            try
            {
                var currUser = GlobalClientObject.Session.CurrentLoginUser.UserCurProject;
                // ProjectID is nullable. A missing value throws here, and the catch below turns
                // that into a null return.
                return GetOperateRemoteSource<mResult<mUserPower>, string>($"UserOperate/GetUserPower?projectId={project.ProjectID.Value}");
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(WebApiAgencyBase), $"获取权限失败,Message:{ex}");
                return null;
            }
        }


        public static mUserCompany GetLastCompany()
        {
            try
            {
                var client = InitHttpClient(GlobalClientObject.CloudClientConfig.CloudClientLoginUrl);
                // The same tick string goes into the "ServerTo" header and into the input of
                // setRSAAuthHead.
                var ticks = DateTime.Now.Ticks.ToString();

                client.DefaultRequestHeaders.Add("ServerTo", ticks);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", setRSAAuthHead(ticks));

                var response = client.GetAsync($"usercompany/LastLoginCompany").Result;
                // A non-success status throws, and the catch turns it into a null return.
                response.EnsureSuccessStatusCode();
                var encryptStr = response.Content.ReadAsStringAsync().Result;
                // The body is a JSON string literal, so it is deserialized to strip the quoting
                // before being decrypted with _authorizePrivateKey2.
                var httpContentStr = RSAHelperNew.DecryptString(JsonConvert.DeserializeObject<string>(encryptStr), _authorizePrivateKey2);
                var result =
                           JsonConvert.DeserializeObject<mResult<mUserCompany>>(httpContentStr);

                // A failed result only logs a warning and still returns its Item, which the caller
                // receives as-is.
                if (!result.Success)
                    PmLog.Instance.Warn(typeof(WebApiAgencyBase), "获取最后企业失败", result.Msg);
                return result.Item;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(WebApiAgencyBase), $"获取最后企业失败,Message:{ex}");
                return null;
            }
        }

        /// <summary>
        /// 单点登录接口
        /// </summary>
        /// <returns></returns>
        public static bool LoginBySSO(LoginModel context, ref string resultMessage)
        {
            // When no IP address is found the method returns false without setting resultMessage.
            var ip = Comm.GetIPList().FirstOrDefault();

            if (string.IsNullOrWhiteSpace(ip)) { return false; }

            // The password is sent only as BaseLib.HashCode output. SelectedCoId falls back to 0
            // when there is no session or no current user.
            mAuthModel model = new mAuthModel
            {
                HostIP = ip,
                ComputerName = Environment.MachineName,
                HardWareId = Comm.GetNetWorkInterfaceMacAddress(),
                UserName = context.UserName,
                HashPass = BaseLib.HashCode(context.Pwd),
                Timestamp = BaseLib.DateTimeToInt(DateTime.Now),
                RandNum = NextSecureRandom().ToString(),
                SoftId = context.SoftId,
                AreaId = context.AreaId,
                ModuleId = context.ModuleId,
                SelectedCoId = GlobalClientObject.Session?.CurrentLoginUser?.CoId ?? 0,//选择的企业
                AuthType = context.AuthType,
                ApiVersion = 2
            };

            var serString = JsonConvert.SerializeObject(model);
            var encryptStr = RSAHelperNew.EncryptString(serString, _authorizePublicKey1);
            var client = InitHttpClient(GlobalClientObject.CloudClientConfig.CloudClientLoginUrl);
            //通过公钥加密身份认证字符串
            var doRes = client.PostAsJsonAsync("token", encryptStr).Result;

            // Only exactly 200 OK continues. Any other status logs the body and reports a network
            // fault.
            if (doRes.StatusCode != HttpStatusCode.OK)
            {
                PmLog.Instance.Error(typeof(UserApiAgency), doRes.Content.ReadAsStringAsync().Result);
                resultMessage = "网络故障！";
                return false;
            }
            var success = doRes.Content.ReadAsStringAsync().Result;
            string httpContentStr = JsonConvert.DeserializeObject<string>(success);

            string content = RSAHelperNew.DecryptString(httpContentStr, _authorizePrivateKey2);
            // The company list is cleared before parsing, so it holds data only when the
            // company-related failure branch below refills it.
            GlobalClientObject.Session.CurrentLoginUser.UserCompanys = null;
            var result = JsonConvert.DeserializeObject<LoginResultModel>(content);
            // Only UriFormatException is caught here. Any other exception propagates to the
            // caller.
            try
            {
                if (result.Success)
                {
                    // These base-class statics take their values from the server's login reply.
                    ExpireMinute = result.Item.ExpireMinute;
                    HeatBeatDiff = result.Item.HeartBeatDiff;
                    //客户端保存服务器SSOToken
                    GlobalClientObject.Session.SSOUserToken = result.Item.SSODesToken;
                    GlobalClientObject.Session.SSOToken = result.Item.SSOToken;
                    //客户端保存Token
                    GlobalClientObject.Session.Token = result.Item.AccessToken;
                    GlobalClientObject.Session.CurrentLoginUser.UserGuid = result.Item.UserId;
                    GlobalClientObject.Session.CurrentLoginUser.Account = result.Item.UserName;
                    GlobalClientObject.Session.CurrentLoginUser.UserTrueName = context.UserName;
                    // This flag is cleared so that an earlier unauthorized state does not carry
                    // over into the new session.
                    IsRaisedUnauthorizad = false;
                }
                else
                {
                    // The numeric result code is copied to the login context so the caller can
                    // branch on it.
                    context.OperateResult = (int)result.Code;
                    if (string.IsNullOrWhiteSpace(result.Msg))
                    {
                        // With no server message, the code's enum name becomes the message.
                        // User_Validation gets a fixed wrong-credentials message instead.
                        resultMessage = result.Code.ToString();
                        if (result.Code == eResultCode.User_Validation)
                        {
                            resultMessage = "用户名密码不正确！";
                            return false;
                        }
                        return false;
                    }
                    // These four codes carry the user's companies in Items. Each item is cast to
                    // mUserCompany and stored on the session so the caller can offer a choice.
                    if (result.Code == eResultCode.Enterprise_Default_Is_NotSet || result.Code == eResultCode.Company_No_Access ||
                        result.Code == eResultCode.Company_Active_Invalid || result.Code == eResultCode.Multi_User_Admin)
                    {
                        resultMessage = result.Msg;
                        context.HasPower = false;
                        GlobalClientObject.Session.CurrentLoginUser.UserCompanys = result.Items?.Select(x => (mUserCompany)x).ToList();
                        return false;
                    }
                    else
                    {
                        resultMessage = "服务端消息：" + result.Msg;
                        return false;
                    }

                }
            }
            catch (UriFormatException uEx)
            {
                PmLog.Instance.Error(typeof(UserApiAgency), uEx);
                resultMessage = "无法连接服务器,请检查服务器地址配置！";
                return false;
            }

            // AuthSession is filled only after a successful login. Its token comes from the
            // session value set above.
            AuthSession.SoftId = context.SoftId;
            AuthSession.ModuleId = context.ModuleId;
            AuthSession.AreaId = context.AreaId;
            AuthSession.UserName = context.UserName;
            // The public key is read from configuration here, not from _authorizePublicKey1.
            AuthSession.PublicKey = GlobalClientObject.CloudClientConfig.AuthorizePublicKey1;
            AuthSession.Token = GlobalClientObject.Session.Token;
            // This is called last, after the token and AuthSession are in place.
            ReInitValindateKeep();
            return true;
        }

        private static int NextSecureRandom()
        {
            var bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // Masking with int.MaxValue clears the sign bit, giving 0 to int.MaxValue. For
            // example, bytes FF FF FF FF read as -1, and -1 & 0x7FFFFFFF = 2147483647.
            return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
        }

        internal static void Logout()
        {
            try
            {
                // Without a logged-in user there is no session to remove, so nothing is sent.
                if (GlobalClientObject.Session.CurrentLoginUser == null)
                    return;
                var client = new HttpClient();

                // The trailing slash makes the relative "remove" append to this base, giving
                // .../api/session/remove.
                client.BaseAddress = new Uri($"{GlobalClientObject.CloudClientConfig.CloudClientLoginUrl}/api/session/");
                var ticks = DateTime.Now.Ticks.ToString();
                client.DefaultRequestHeaders.Add("ServerTo", ticks);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", setRSAAuthHead(ticks));

                // An HTTP failure throws at EnsureSuccessStatusCode and is logged and swallowed by
                // the catch.
                var response = client.GetAsync("remove").Result;
                response.EnsureSuccessStatusCode();
                var encryptStr = response.Content.ReadAsStringAsync().Result;
                var httpContentStr = RSAHelperNew.DecryptString(JsonConvert.DeserializeObject<string>(encryptStr), _authorizePrivateKey2);
                var result =
                           JsonConvert.DeserializeObject<mResult<string>>(httpContentStr);

                // A failed server result is only written to the debugger output. The method has no
                // return value, so callers cannot see the outcome.
                if (!result.Success)
                    Debugger.Log(111, "退出失败", "退出失败！");

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(UserApiAgency), $"Exception in Logout,Message:{ex}");
            }
        }

        protected internal static mResult<mCloudUserExt> GetList(mCloudUserExt searchModel)
        {
            // The search model's properties become the query string through SerToUrlParam.
            return GetRemoteSource<mResult<mCloudUserExt>, object>("user?" + searchModel.SerToUrlParam());
        }

        protected internal static mResult<mCloudUserExt> GetUser(string id)
        {
            return GetRemoteSource<mResult<mCloudUserExt>, object>("user/" + id);
        }

        protected internal static mResult<string> DeleteEntity(mCloudUserExt user)
        {
            // The user's id, company id and company number all go in the query string of a DELETE
            // request.
            return GetRemoteSource<mResult<string>, mOrgExt>($"user/?id={user.UserGuid}&coid={user.CoId}&cono={user.CoNo}", HttpMethod.Delete);
        }

        protected internal static mResult<string> ChangeUserPwd(string pwd, string uid, string coid, string cono)
        {
            // The new password is hashed with BaseLib.HashCode before it goes into the URL, and
            // the reset is sent as PUT.
            return GetRemoteSource<mResult<string>, object>($"user/{uid}/resetpwd?newPwd={BaseLib.HashCode(pwd)}&coid={coid}&cono={cono}", HttpMethod.Put);
        }

        protected internal static mResult<mCloudUserExt> AddEntity(mCloudUser model)
        {
            // Adding and updating share the "User" route and differ only in verb: POST here, PUT
            // below.
            return GetRemoteSource<mResult<mCloudUserExt>, mCloudUser>("User", HttpMethod.Post, model);
        }
        protected internal static mResult<mCloudUserExt> UpdateEntity(mCloudUser model)
        {
            return GetRemoteSource<mResult<mCloudUserExt>, mCloudUser>("User", HttpMethod.Put, model);
        }
        protected internal static mResult<string> Spacesize(string uid)
        {
            // This is a GET on the user's spacesize route, and the result is returned as a string.
            return GetRemoteSource<mResult<string>, string>($"User/{uid}/spacesize");
        }

        protected internal static mResult<string> IsOnline(string uid)
        {
            // This is a GET on the user's isonline route, and the status is returned as a string.
            return GetRemoteSource<mResult<string>, string>($"User/{uid}/isonline");
        }

    }
}
