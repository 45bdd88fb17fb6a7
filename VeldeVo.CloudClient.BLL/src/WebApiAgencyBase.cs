/*
 * Wraps the client's calls to two web services. Business API requests go through
 * InnnerGetRemoteSource, which builds a fresh HttpClient carrying the session's Basic header,
 * checks the HTTP status and media type, deserializes the JSON into T and inspects its result code
 * by reflection. Calls to the login service (Keep, SwitchCompany) instead carry an RSA-encrypted
 * header from setRSAAuthHead and decrypt the reply with the configured private key. All state is
 * static and shared across callers: the keep-alive failure counter, the ContinueKeep switch and a
 * flag that lets the Unauthorized event fire once until it is reset.
 */
using Newtonsoft.Json;
using VeldeVo.CloudClient.Model;
using VeldeVo.Log;
using VeldeVo.Common;
using VeldeVo.Common.Extension;
using VeldeVo.Common.Helper;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Reflection;
using System.Windows.Threading;

namespace VeldeVo.CloudClient.BLL
{
    public class WebApiAgencyBase
    {

        /// <summary>
        ///后台统一请求超时时间（定义为静态属性是为了统一超时时间）
        /// </summary>
        public static TimeSpan RequestTimeOut { get; } = new TimeSpan(0, 0, 0, 30);

        #region old sign

        /// <summary>
        /// Both keys are read from configuration on every access. The public key encrypts the
        /// header built by setRSAAuthHead, and the private key decrypts replies from the login
        /// service in Keep and SwitchCompany.
        /// </summary>
        protected static string _authorizePrivateKey2 => GlobalClientObject.CloudClientConfig.LoginPrivateKey;
        protected static string _authorizePublicKey1 => GlobalClientObject.CloudClientConfig.LoginPublicKey;

        #endregion

        /// <summary>
        /// 授权有效期分钟
        /// </summary>
        public static int ExpireMinute { get; set; }

        /// <summary>
        /// 服务器时间比本地大HeatBeatDiff时断开连接
        /// 这个值以服务器了统一的心跳检测时间为准
        /// </summary>
        public static int HeatBeatDiff { get; set; }


        /// <summary>
        /// One-shot guard shared by both RaiseUnauthorizedEvent overloads: once true, later raises
        /// return silently. Nothing in this class sets it back to false; being protected, derived
        /// classes can.
        /// </summary>
        protected static volatile bool IsRaisedUnauthorizad = false;

        /// <summary>
        /// Counts failed keep-alive rounds in Keep. A successful round or ReInitValindateKeep sets
        /// it to zero.
        /// </summary>
        private static int KeepConnectionFaildCount = 0;

        private static int MaxKeepFaild = 3;

        /// <summary>
        /// When false, Keep returns at once without contacting the server, until
        /// ReInitValindateKeep turns it back on.
        /// </summary>
        private static bool ContinueKeep = true;

        /// <summary>
        /// 构造一个指定URL的HttpClient
        /// </summary>
        /// <param name="url"></param>
        /// <param name="apiRouterName"></param>
        private static HttpClient InnerInitHttpClient(string url, string apiRouterName)
        {

            HttpClient client = new HttpClient();
            client.Timeout = RequestTimeOut;
            client.BaseAddress = new Uri(url + string.Format("/{0}/", apiRouterName));
            return client;
        }

        /// <summary>
        /// 构造一个指定URL的HttpClient
        /// </summary>
        public static HttpClient InitHttpClient(string url)
        {
            return InnerInitHttpClient(url, "api");
        }

        /// <summary>
        /// 构造一个默认URL的HttpClient
        /// </summary>
        public static HttpClient InitHttpClient()
        {
            string url = GlobalClientObject.CloudClientConfig.CloudClientWebApiServerUrl;
            return InnerInitHttpClient(url, "api");
        }

        /// <summary>
        /// 构造一个指定URL的HttpClient
        /// </summary>
        public static HttpClient InitOperateHttpClient()
        {
            string url = GlobalClientObject.CloudClientConfig.CloudClientWebApiServerUrl;
            return InnerInitHttpClient(url, "operateapi");
        }

        /// <summary>
        /// 取得http client
        /// </summary>
        /// <returns>client</returns>
        protected static HttpClient Client(string apiRouterName = "api")
        {
            HttpClient client = InnerInitHttpClient(GlobalClientObject.CloudClientConfig.CloudClientWebApiServerUrl, apiRouterName);

            // Every call builds a new client and stamps it with the current session's header, so a
            // token change takes effect on the next request.
            string authHeaderValue = ClientAuthorizeCommon.GetAuthHeaderBySession();

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authHeaderValue);
            return client;
        }

        private static event EventHandler UnauthorizedHandler;

        public static event EventHandler Unauthorized
        {
            add
            {
                // A subscription is accepted only when no handler is attached yet; while one is
                // present, further add calls are ignored.
                if (UnauthorizedHandler == null)
                    UnauthorizedHandler += value;
            }
            remove { UnauthorizedHandler -= value; }
        }

        private static void RaiseUnauthorizedEvent()
        {
            // Check and set of the shared flag, so only the first raise reaches the handler.
            if (!IsRaisedUnauthorizad)
                IsRaisedUnauthorizad = true;
            else
                return;
            Debugger.Log("业务逻辑触发未授权事件", "本地消息", typeof(WebApiAgencyBase));
            if (UnauthorizedHandler != null)
                UnauthorizedHandler(Application.Current, new EventArgs());
        }

        private static void RaiseUnauthorizedEvent(string msg, eResultCode code)
        {
            if (!IsRaisedUnauthorizad)
                IsRaisedUnauthorizad = true;
            else
                return;
            Debugger.Log("授权验证触发未授权事件", "本地消息", typeof(WebApiAgencyBase));
            if (UnauthorizedHandler != null)
                UnauthorizedHandler(Application.Current, new UnauthorizedEventArgs { Msg = msg, Code = code });
        }

        #region 基础设施


        /// <summary>
        /// 1、构造当前的客户端验证基础信息、将这些信息传输给服务端 --。客户端
        /// 本地验证模块 - 服务器端
        /// 2、服务器将一切信息和令牌放在一起传丙送给客户端 ，给客户端一个授权的令牌-> 客户端代码
        /// 3、工作原理：服务器端请求到这个地方，发请求--> 给服务器发正确的信息 --> 服务器会验证我们的客户端信息 --> 再发一个临时的票据给客户端
        /// </summary>
        /// <returns></returns>
        protected internal static bool CheckNormalAuth(string uid, int softId, int moduleId, int areaId, ref string resultMessage)
        {
            try
            {
                if (String.IsNullOrEmpty(uid))
                {
                    PmLog.Instance.Warn(typeof(WebApiAgencyBase), "Failed to CheckNormalAuth because uid is empty");
                    return false;
                }

                // The request model is built from the configured public key and softId, then
                // posted as JSON to "NormalAuth" on the "api" router. The call blocks the caller
                // until the reply arrives.
                string key = GlobalClientObject.CloudClientConfig.AuthorizePublicKey1;
                AuthorizeCommon common = new AuthorizeCommon(key, softId);
                mAuthModelEncrypt auth = common.MakeEncryptAuthModel(uid, moduleId, areaId);
                var result = Client("api").PostAsJsonAsync("NormalAuth", auth);
                result.Wait();

                // Any status other than 200 logs the response body and fails the check without
                // reading a result model.
                if (result.Result.StatusCode != HttpStatusCode.OK)
                {
                    var request = result.Result.Content.ReadAsStringAsync();

                    PmLog.Instance.Warn(typeof(WebApiAgencyBase), "Failed to CheckNormalAuth with info:{0}", request);

                    return false;
                }

                var resultTask = result.Result.Content.ReadAsAsync<mResult<mAuthModelEncrypt>>();
                resultTask.Wait();
                // An unsuccessful result only copies its message to resultMessage. Processing
                // continues with Item, and if Item is null the exception is caught below and the
                // method returns false.
                if (!resultTask.Result.Success)
                {
                    resultMessage = resultTask.Result.Msg;
                }
                string EncryptAuthInfo = resultTask.Result.Item.EncryptAuthInfo;

                string DecryptAuthInfo = RSAHelper.DecryptString(EncryptAuthInfo, GlobalClientObject.CloudClientConfig.AuthorizePrivateKey2);
                // The reply is treated as failed when decryption hands back the input text
                // unchanged.
                if (DecryptAuthInfo == EncryptAuthInfo)
                    return false;// 解密失败则表示验证失败 判断是否加密数据和传过来的数据一致
                mAuthModel authModel = JsonConvert.DeserializeObject<mAuthModel>(DecryptAuthInfo);
                if (authModel == null || String.IsNullOrEmpty(authModel.UserName))
                    return false;// 用户名为空 验证失败
                // The decrypted model's Timestamp must be at most 2880 minutes (2 days) old. For
                // example, a timestamp from 3 days ago gives 4320 minutes, which exceeds 2880, so
                // the check fails.
                DateTime timeSend = BaseLib.IntToDateTime(authModel.Timestamp);  // 解析请求时间 判断是否超过一定时间
                double minute = DateTime.Now.Subtract(timeSend).TotalMinutes;
                if (minute > 60 * 24 * 2) // 2天的超时时间
                {
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                // Any exception, including network, timeout or JSON errors, is logged and turned
                // into false instead of reaching the caller.
                PmLog.Instance.Error(typeof(WebApiAgencyBase), "Exception in CheckNormalAuth with error info:{0}", exc);
                return false;
            }

        }

        /// <summary>
        /// 处理请求返回结果代码
        /// </summary>
        /// <param name="code">返回的结果代码</param>
        /// <param name="content">返回的内容(HttpResponseMessage)Result.Content.ReadAsStringAsync()</param>
        /// <returns>是否需要进行业务数据获取</returns>
        private static bool ProgressHttpResultCode(HttpStatusCode code, string content)
        {
            // 401 is let through alongside 200 so that the business result code in the body
            // decides what happens. Any other status logs the body and throws.
            bool success = false;
            switch (code)
            {
                case HttpStatusCode.OK:
                    success = true; //正常状态
                    break;
                case HttpStatusCode.Unauthorized:
                    success = true; //如果返回未授权可能是请求了不被支持内容的编码
                    break;
                default:
                    Debugger.Log("网路故障" + code.ToString(), "服务器消息", typeof(WebApiAgencyBase));
                    Exception e1 = new Exception("网路故障" + code.ToString());
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), e1);
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), content);
                    throw e1;
            }
            return success;
        }

        /// <summary>
        /// 通过泛型的反射处理返回的结果代码
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        private static void ProgressBusinessResultCode<T>(T model) where T : class
        {
            bool success;
            eResultCode code = 0;
            int count;
            string msg = string.Empty;
            // Properties are matched by name on the runtime type, so any result model exposing
            // Success, Code, TotalCount or Msg works. If there is no Code property, code stays 0.
            // Only code and msg drive the switch below.
            PropertyInfo[] props = model.GetType().GetProperties();
            foreach (PropertyInfo p in props)
            {
                if (p.Name == "Success")
                    success = (bool)p.GetValue(model, null);
                if (p.Name == "Code")
                    code = (eResultCode)p.GetValue(model, null);
                if (p.Name == "TotalCount")
                    count = (int)p.GetValue(model, null);
                if (p.Name == "Msg")
                    msg = p.GetValue(model, null)?.ToString();
            }

            switch (code)
            {
                #region 系统管理类返回
                case eResultCode.Ok:
                    break;
                case eResultCode.Unauthorized://未授权
                    // Dispatcher.Invoke runs synchronously on the dispatcher thread at Send
                    // priority, so the event has been raised before the exception below is thrown
                    // to the caller.
                    GlobalClientObject.TaskDispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                    {
                        Debugger.Log("未授权！", "服务器消息", typeof(WebApiAgencyBase));
                        RaiseUnauthorizedEvent();
                    }));

                    Exception ex = new Exception(msg);
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), ex);
                    throw ex;
                default:
                    // Any other code is logged as a warning together with the serialized model,
                    // and the model is still returned to the caller.
                    PmLog.Instance.Warn(typeof(WebApiAgencyBase), string.Format("Server Message,OperateCode:{0},OperateMessage:{1},Message:{2}", (int)code, CloudCommonFun.OperateResultDescription((int)code), msg));
                    PmLog.Instance.Warn(typeof(WebApiAgencyBase), JsonConvert.SerializeObject(model));
                    break;
                #endregion
            }
        }

        /// <summary>
        /// 将返回处理起来的公共方法结合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="url"></param>
        /// <param name="method"></param>
        /// <param name="data"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static T InnnerGetRemoteSource<T, U>(string url = null, string apiRouterName = "api", HttpMethod method = null, U data = null, Func<Task<HttpResponseMessage>> handle = null) where T : class, new()
            where U : class
        {
            Task<HttpResponseMessage> task = null;
            HttpClient client = null;
            // With neither a method nor a handle, the request defaults to GET. When a method is
            // given, handle is ignored.
            if (method == null && handle == null) method = HttpMethod.Get;
            if (method != null)
            {
                switch (method.Method)
                {
                    case "GET":
                        {
                            // Each verb creates its own client through Client, which sets the
                            // session header, and keeps it in client so it can be disposed in
                            // finally. data is only sent for POST and PUT.
                            task = (client = WebApiAgencyBase.Client(apiRouterName)).GetAsync(url);
                            break;
                        }
                    case "POST":
                        {
                            task = (client = WebApiAgencyBase.Client(apiRouterName)).PostAsJsonAsync(url, data);
                            break;
                        }
                    case "PUT":
                        {
                            task = (client = WebApiAgencyBase.Client(apiRouterName)).PutAsJsonAsync(url, data);
                            break;
                        }
                    case "DELETE":
                        {
                            task = (client = WebApiAgencyBase.Client(apiRouterName)).DeleteAsync(url);
                            break;
                        }
                    default:
                        {
                            // Verbs other than GET, POST, PUT and DELETE leave task null, which
                            // leads to the ArgumentException below.
                            break;
                        }
                }
            }
            else
            {
                // A caller-supplied handle provides its own request task. client stays null here,
                // so disposing any client it uses is up to the handle.
                task = handle != null ? handle() : null;
            }

            if (task == null)
                throw new ArgumentException("HttpMethod无效");
            try
            {
                // Blocking on Result means request failures, including the 30-second timeout,
                // arrive wrapped in AggregateException.
                var result = task.Result;
                string content = result.Content.ReadAsStringAsync().Result;
                bool needGeBusinessData = ProgressHttpResultCode(result.StatusCode, content);
                // Even a 200 reply is rejected unless its media type is exactly application/json,
                // compared case-insensitively after trimming, for example "Application/JSON"
                // passes.
                if (result.Content.Headers.ContentType.MediaType.ToLower().Trim() != "application/json")
                {
                    Exception e1 = new Exception("网路故障" + " MediaTypeNotAllowed");
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), e1);
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), content);
                    throw e1;
                }
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Error = delegate (object obj, Newtonsoft.Json.Serialization.ErrorEventArgs args)
                {
                    PmLog.Instance.Error(args.GetType(), args.CurrentObject.ToString());
                    throw new JsonToObjectException("Json 序列化 反序列化异常");
                };
                // The model is deserialized from the raw text and then checked by
                // ProgressBusinessResultCode, which can throw for an unauthorized code.
                T model = JsonConvert.DeserializeObject<T>(content);
                ProgressBusinessResultCode<T>(model);
                return model;
            }
            catch (AggregateException e1)
            {
                // Every AggregateException from the blocked task is reported to callers as
                // TaskTimeOutException, whatever its inner cause. Exceptions thrown directly in
                // the try block pass through unchanged.
                PmLog.Instance.Error(typeof(UserApiAgency), e1);
                throw new TaskTimeOutException("从服务端获取数据超时取消！");
            }
            finally
            {
                client?.Dispose();
            }

        }

        public static T GetRemoteSource<T, U>(string url = null, HttpMethod method = null, U data = null, Func<Task<HttpResponseMessage>> handle = null) where T : class, new()
            where U : class
        {
            // Same pipeline bound to the "api" router; GetOperateRemoteSource below differs only
            // in using "operateapi".
            return WebApiAgencyBase.InnnerGetRemoteSource<T, U>(url, apiRouterName: "api", method: method, data: data, handle: handle);
        }

        public static T GetOperateRemoteSource<T, U>(string url = null, HttpMethod method = null, U data = null, Func<Task<HttpResponseMessage>> handle = null) where T : class, new()
            where U : class
        {
            return WebApiAgencyBase.InnnerGetRemoteSource<T, U>(url, apiRouterName: "operateapi", method: method, data: data, handle: handle);
        }
        #endregion

        #region 身份验证

        #region new sign

        /// <summary>
        /// 设置RSA认证头部
        /// </summary>
        /// <returns></returns>
        protected static string setRSAAuthHead(string ticks)
        {
            // A logged-in session token is a precondition. Without one, the header cannot be built
            // and Keep or SwitchCompany fail through their catch blocks.
            if (string.IsNullOrEmpty(GlobalClientObject.Session.Token))
                throw new ArgumentNullException(" GlobalClientObject.Session.Token 不能为空");
            //存在网络未连接时调用发生异常的情况，需要对IP进行判断
            string hostIP = CloudCommon.Comm.GetIPList().FirstOrDefault();
            if (string.IsNullOrWhiteSpace(hostIP))
            {
                throw new WebException("请先连接到网络！");
            }

            // SelectedCoId falls back to 0 when there is no current user. UserName dereferences
            // CurrentLoginUser directly, so a missing user throws here.
            mAuthModel model = new mAuthModel
            {
                SelectedCoId = GlobalClientObject.Session?.CurrentLoginUser?.CoId ?? 0,
                HostIP = hostIP,
                ComputerName = Environment.MachineName,
                HardWareId = CloudCommon.Comm.GetNetWorkInterfaceMacAddress(),
                SoftId = AuthSession.SoftId,
                ModuleId = AuthSession.ModuleId,
                AreaId = AuthSession.AreaId,
                Timestamp = BaseLib.DateTimeToInt(DateTime.Now),
                RandNum = DateTime.Now.Ticks.ToString(),
                ApiVersion = 2,
                UserName = GlobalClientObject.Session.CurrentLoginUser.Account
            };//DateTime.Now.Ticks.ToString()随机数
            string encryptMsg = RSAHelperNew.EncryptString(JsonConvert.SerializeObject(model), _authorizePublicKey1);
            // The header is Base64 of UTF-8 "token@ciphertext@ticks". For token "T", ciphertext
            // "E" and ticks "638", the encoded text is "T@E@638". The same ticks value is sent
            // separately in the "ServerTo" header by Keep and SwitchCompany.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(GlobalClientObject.Session.Token + "@" + encryptMsg + "@" + ticks)); //公钥加密字符串，私钥解密
        }

        /// <summary>
        /// 重新验证保持连接
        /// </summary>
        protected static void ReInitValindateKeep()
        {
            // Re-enables keep-alive after Keep has switched it off and clears the failure count.
            // IsRaisedUnauthorizad is left unchanged.
            ContinueKeep = true;
            KeepConnectionFaildCount = 0;
        }

        #endregion

        /// <summary>
        /// 处理授权验证返回的结果代码，会话丢失或异地登录时触发未授权事件
        /// </summary>
        public static bool ProcessAuthorization(eResultCode code)
        {
            // Only session loss and being kicked raise the event and return false. Every other
            // code, including failure codes, returns true.
            if (code == eResultCode.CloudClientLoginAuth_Initiative)
            {
                System.Diagnostics.Debugger.Log((int)eResultCode.CloudClientLoginAuth_Initiative, "调用授权验证会话丢失", "调用授权验证会话丢失");
                RaiseUnauthorizedEvent("会话丢失，请重新登录！", code);
                return false;
            }
            else if (code == eResultCode.CloudClientLoginAuth_BeKicked)
            {
                System.Diagnostics.Debugger.Log((int)eResultCode.CloudClientLoginAuth_Initiative, "异地登录", "异地登录");
                RaiseUnauthorizedEvent("当前账号已经在其他云平台客户端登录，请重新登录！", code);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// One keep-alive round against the login service's "session/keep". Each call uses a new
        /// client with a fresh ticks value for both the "ServerTo" header and the encrypted auth
        /// header.
        /// </summary>
        public static void Keep()
        {
            if (!ContinueKeep)
                return;
            //尽量使用新的客户端连接
            HttpClient client = new HttpClient();
            client.Timeout = RequestTimeOut;
            client.BaseAddress = new Uri(string.Format("{0}/api/session/", GlobalClientObject.CloudClientConfig.CloudClientLoginUrl));
            string ticks = DateTime.Now.Ticks.ToString();
            client.DefaultRequestHeaders.Add("ServerTo", ticks);

            HttpResponseMessage Result = null;
            mResult<string> model = new mResult<string>();
            //调用授权网站的登录保持连接API
            try
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", setRSAAuthHead(ticks));
                Result = client.GetAsync("keep").Result;
                Result.EnsureSuccessStatusCode();
                // The body is a JSON string holding ciphertext. It is unwrapped, decrypted with
                // the private key, then parsed as mResult<string>.
                string content = JsonConvert.DeserializeObject<string>(Result.Content.ReadAsStringAsync().Result);
                string jsonContent = RSAHelperNew.DecryptString(content, _authorizePrivateKey2); //公钥加密私钥解密
                model = JsonConvert.DeserializeObject<mResult<string>>(jsonContent);
            }
            catch (Exception ex)
            {
                // An exception here leaves model as the default-constructed result with only Msg
                // set, and counts as one failure.
                KeepConnectionFaildCount++;
                model.Msg = ex.Message;
            }

            // Runs on every round, including after an exception, so a session-lost or kicked code
            // raises the event even though it is not counted as a failure.
            ProcessAuthorization(model.Code);

            if (!model.Success)
            {
                // With MaxKeepFaild at 3, take a reply that counts as unsuccessful after an
                // exception. On the first round, the catch raises the count to 1 and this branch
                // raises it to 2. On the second round, the catch raises it to 3, which reaches the
                // limit, so keep-alive stops and the event is raised.
                if (KeepConnectionFaildCount >= MaxKeepFaild)
                {
                    ContinueKeep = false;
                    System.Diagnostics.Debugger.Log((int)eResultCode.CloudClientLoginAuth_Initiative, "调用授权验证中心保持连接方法出错，且已出错好几次", "调用授权验证中心保持连接方法出错，且已出错好几次");
                    RaiseUnauthorizedEvent("调用授权验证中心保持连接方法出错", eResultCode.CloudClientLoginAuth_Initiative);
                }
                else
                    KeepConnectionFaildCount++;
            }
            else
                KeepConnectionFaildCount = 0;
        }

        /// <summary>
        /// 切换企业成功或失败跟本地有无数据无关,必须要通知授权中心切换
        /// </summary>
        /// <param name="coid"></param>
        /// <returns></returns>
        public static bool SwitchCompany(string coid)
        {

            try
            {
                //尽量使用新的客户端连接
                HttpClient client = new HttpClient();
                client.Timeout = RequestTimeOut;
                client.BaseAddress = new Uri(string.Format("{0}/api/usercompany/", GlobalClientObject.CloudClientConfig.CloudClientLoginUrl));
                string ticks = DateTime.Now.Ticks.ToString();
                client.DefaultRequestHeaders.Add("ServerTo", ticks);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", setRSAAuthHead(ticks));
                // Asks the login service to switch to coid, with the same header scheme and reply
                // decryption as Keep.
                HttpResponseMessage Result = client.GetAsync(string.Format("switch/{0}", coid)).Result;
                Result.EnsureSuccessStatusCode();
                string content = JsonConvert.DeserializeObject<string>(Result.Content.ReadAsStringAsync().Result);
                string jsonContent = RSAHelperNew.DecryptString(content, _authorizePrivateKey2); //公钥加密私钥解密
                mResult<string> model = JsonConvert.DeserializeObject<mResult<string>>(jsonContent);
                // A failed switch is only logged. The return value comes from
                // ProcessAuthorization, so it is false only for the session-lost or kicked codes,
                // or when an exception is caught.
                if (!model.Success)
                    PmLog.Instance.Warn(typeof(WebApiAgencyBase), "切换企业失败", model.Msg);
                return ProcessAuthorization(model.Code);
            }
            catch (Exception ex)
            {
                // Network, status, decryption and header-building errors (such as a missing token
                // or no IP address) all end here and return false.
                PmLog.Instance.Error(typeof(WebApiAgencyBase), "切换企业失败,Message:{0}", ex);
                return false;
            }

        }
        #endregion

        public WebApiAgencyBase()
        {
        }
    }
}
