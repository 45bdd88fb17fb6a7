/*
 * Manages the client's user session against a cloud user API: signing in, filling session data
 * after sign-in, and wrapping user, company, password, order and storage queries. Login checks
 * that a network address exists and signs in through UserApiAgency.LoginBySSO. It then copies the
 * login options into GlobalClientObject.Session.LoginInfo and saves them, checks the soft-id
 * permission for anything other than SiteFrame, and calls InitSeesionInfo to fill the shared
 * CurrentLoginUser. State lives in GlobalClientObject.Session and in the LoginInfo property, so
 * InitSeesionInfo depends on the sign-in having already set CurrentLoginUser.UserGuid. Most other
 * methods catch every exception, log it through PmLog and return false, an empty list or an
 * mResult carrying the message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Common.Extension;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// Sealed with a private constructor, so callers reach it only through the static Instance
    /// field at the end of the class; apart from LoginInfo, every method reads and writes
    /// GlobalClientObject.Session rather than fields of its own.
    /// </summary>
    public sealed class UserBll
    {
        //内部属性字段
        //用于断网重连时保存上次登录的信息
        internal LoginModel LoginInfo { get; set; }

        //构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        private UserBll()
        {
        }


        /// <summary>
        /// Returns true only when the SSO sign-in, the optional permission check and
        /// InitSeesionInfo all succeed. Each outcome text is written back to
        /// context.LoginResultMessage, so the caller reads the reason from the model instead of
        /// catching an exception. Each step overwrites the previous step's message, so after a
        /// success the text left is the one InitSeesionInfo produced.
        /// </summary>
        public  bool Login(LoginModel context)
        {
            try
            {
                #region 【1】检测计算机是否联网
                // An empty result from Comm.GetIPList is treated as having no network, so the
                // method fails here before any request is sent.
                if (!Comm.GetIPList().Any())
                {
                    PmLog.Instance.Warn(typeof(UserBll), $"Failed to Login because Ip list is null");
                    context.LoginResultMessage = "请先连接网络！";
                    return false;
                }
                #endregion

                #region 【2】登录单点登录服务器
                string message = "";
                // LoginBySSO reports its text through the ref parameter; it is copied into the
                // context even on success, so the model always holds the latest server message.
                var result = UserApiAgency.LoginBySSO(context, ref message);
                context.LoginResultMessage = message;
                if (result == false)
                {
                    PmLog.Instance.Warn(typeof(UserBll), $"Failed to LoginBySSO in Login,LoginResultMessage:{message}");
                    return false;
                }
                #endregion

                #region 【3】保存登录信息

                GlobalClientObject.Session.LoginInfo.IsAutoLogin = context.IsAutoLogin;
                GlobalClientObject.Session.LoginInfo.IsEnableForLoginButton = context.IsEnableForLoginButton;
                GlobalClientObject.Session.LoginInfo.IsPassLogin = context.IsPassLogin;
                GlobalClientObject.Session.LoginInfo.IsRemenberPwd = context.IsRemenberPwd;
                GlobalClientObject.Session.LoginInfo.UserName = context.UserName;
                // The password is written only when IsRemenberPwd is true; otherwise this line
                // leaves whatever Pwd the session object already held.
                if (context.IsRemenberPwd) GlobalClientObject.Session.LoginInfo.Pwd = context.Pwd;
                GlobalClientObject.Session.SaveLoginInfo();
                context.IsPassLogin = LoginResult.Success;
                #endregion
                
                #region 【4】登录如果是专业版，则验证是否有专业版权限

                // SiteFrame needs no further check; any other SoftId must pass CheckUserSoftPower
                // before the session is initialised.
                if (context.SoftId != (int)AppOfCloud.SiteFrame)
                {                    
                    try
                    {
                        // The returned bool is not examined here; only an exception counts as
                        // lacking the right, which is why this call has its own try.
                        UserApiAgency.CheckUserSoftPower(context.SoftId);
                    }
                    catch (Exception e)
                    {
                        //这个登录操作
                        UserApiAgency.Logout();
                        // The SSO session opened above is logged out, HasPower is cleared and
                        // OperateResult is set to the insufficient-permission code. The
                        // exception's message becomes the text shown to the user.
                        context.HasPower = false;
                        context.OperateResult = (int)eResultCode.权限不足;
                        context.LoginResultMessage = e.Message;
                        PmLog.Instance.Error(GetType(),$"Failed to CheckUserSoftPower in Login,SoftId:{context.SoftId},message:{e}");
                        return false;
                    }
                }

                #endregion

                #region 【5】登录进入系统后的初始化会话信息



                // Cleared so that InitSeesionInfo's text, not the SSO message, is what the context
                // ends up with.
                message = string.Empty;
                // InitSeesionInfo returns false only when GetUser fails. Any other failure inside
                // it throws and is handled by the catch blocks below.
                result = InitSeesionInfo(ref message, context.SoftId);
                context.LoginResultMessage = message;


                #endregion 

                #region 【6】登录成功后，添加至全局变量中
                // Stores the same LoginModel reference used for this call, which ReLogin later
                // passes back into Login unchanged.
                if (result)
                    LoginInfo = context;

                #endregion
                return result;
            }
            catch (HttpRequestException)
            {
                // HttpRequestException, WebException and SocketException get identical handling:
                // the same network-failure message and OperateResult 65531.
                context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                context.OperateResult = 65531;
                return false;
            }
            catch (WebException)
            {
                context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                context.OperateResult = 65531;
                return false;
            }
            catch (SocketException)
            {
                context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                context.OperateResult = 65531;
                return false;
            }
            catch (AggregateException ae)
            {
                // Failures from task-based calls arrive wrapped in AggregateException, and only
                // the InnerException's exact type is compared. A subclass of one of these types
                // does not match and falls through to the generic message.
                PmLog.Instance.Error(GetType(), $"AggregateException in Login,message:{ae}");
                if (ae.InnerException?.GetType() == typeof(HttpRequestException)
                    || ae.InnerException?.GetType() == typeof(WebException)
                    || ae.InnerException?.GetType() == typeof(SocketException))
                {
                    context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                    context.OperateResult = 65531;//里面的错误码是用户API自定义的；
                    return false;
                }

                //如果是Task超时取消，则提示登录超时
                if (ae.InnerException?.GetType() == typeof(TaskCanceledException))
                {
                    // A cancelled task is reported as a login timeout, with the same OperateResult
                    // value as the network cases.
                    context.LoginResultMessage = "登录超时 请重新登录！";
                    context.OperateResult = 65531;//里面的错误码是用户API自定义的；
                    return false;
                }
                //如果是License证书异常，则返回信息是证书异常的信息（如到期，或者终止）
                context.LoginResultMessage = ae.Message;
                // Any other inner cause leaves OperateResult unchanged and shows the
                // AggregateException's own message.
                return false;
            }
            catch (Exception e)
            {
                // Any exception not matched above is logged, its message is shown, and
                // OperateResult is set to 22.
                PmLog.Instance.Error(GetType(), $"Exception in Login,message:{e}");
                context.LoginResultMessage = e.Message;
                context.OperateResult = 22;
                return false;
            }
        }

        /// <summary>
        /// 当掉线时再登录
        /// </summary>
        internal  void ReLogin()
        {
            // Replays the last successful LoginModel. The bool result is discarded, so the outcome
            // shows only in that model's LoginResultMessage and OperateResult.
            Login(LoginInfo);
        }

        /// <summary>
        /// Unlike the check inside Login, an exception here is logged and turned into false, and
        /// the agency's own true or false is passed through.
        /// </summary>
        public  bool CheckUserSoftPower(int softId)
        {
            try
            {
                return UserApiAgency.CheckUserSoftPower(softId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(),"验证软件权限失败！",ex);
                return false;
            }
        }

        /// <summary>
        /// 单点登录
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public  bool LoginToSSO(LoginModel context)
        {
            // Performs only the network check and the SSO sign-in. Unlike Login, it skips the
            // permission check and InitSeesionInfo, never assigns LoginInfo, and never sets
            // OperateResult on any path.
            try
            {
                #region 【1】检测计算机是否联网
                if (!Comm.GetIPList().Any())
                {
                    context.LoginResultMessage = "请先连接网络！";
                    return false;
                }
                #endregion

                #region 【2】登录单点登录服务器
                string message = "";
                // AuthType is written into the caller's model before the call, so it stays 1 on
                // the context afterwards.
                context.AuthType = 1;
                var result = UserApiAgency.LoginBySSO(context, ref message);
                context.LoginResultMessage = message;
                if (result)
                {
                    // Applies the same saving rules as Login: the flags and user name always, and
                    // the password only when remembered. IsPassLogin becomes Success only after
                    // the pre-login value has been saved.
                    GlobalClientObject.Session.LoginInfo.IsAutoLogin = context.IsAutoLogin;
                    GlobalClientObject.Session.LoginInfo.IsEnableForLoginButton = context.IsEnableForLoginButton;
                    GlobalClientObject.Session.LoginInfo.IsPassLogin = context.IsPassLogin;
                    GlobalClientObject.Session.LoginInfo.IsRemenberPwd = context.IsRemenberPwd;
                    GlobalClientObject.Session.LoginInfo.UserName = context.UserName;
                    if (context.IsRemenberPwd) GlobalClientObject.Session.LoginInfo.Pwd = context.Pwd;
                    GlobalClientObject.Session.SaveLoginInfo();
                    context.IsPassLogin = LoginResult.Success;
                }
                #endregion
                return result;
            }
            catch (HttpRequestException)
            {
                context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                return false;
            }
            catch (WebException)
            {
                context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                return false;
            }
            catch (SocketException)
            {
                context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                return false;
            }
            catch (AggregateException ae)
            {
                // Unwraps AggregateException the same way Login does, but without setting
                // OperateResult; the log text still says Login.
                PmLog.Instance.Error(GetType(), $"AggregateException in Login,message:{ae}");
                if (ae.InnerException?.GetType() == typeof(HttpRequestException)
                    || ae.InnerException?.GetType() == typeof(WebException)
                    || ae.InnerException?.GetType() == typeof(SocketException))
                {
                    context.LoginResultMessage = "网络故障，请检查服务器地址配置是否正确，或者与管理员确认该地址是否通畅。";
                    return false;
                }

                //如果是Task超时取消，则提示登录超时
                if (ae.InnerException?.GetType() == typeof(TaskCanceledException))
                {
                    context.LoginResultMessage = "登录超时 请重新登录！";
                    return false;
                }
                //如果是License证书异常，则返回信息是证书异常的信息（如到期，或者终止）
                context.LoginResultMessage = ae.Message;
                return false;
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), $"Exception in Login,message:{e}");
                context.LoginResultMessage = e.Message;
                return false;
            }
            
        }

        /// <summary>
        /// 初始化会话信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public  bool InitSeesionInfo(ref string message, int SoftId)
        {
            // The app list is requested first; its return value is not used here.
            AppApiAgency.GetAppList();           //【1】专业版应用列表

            // Looks up the user by the GUID that the sign-in left in CurrentLoginUser. A failed
            // lookup is the only case in which this method returns false, with the server's Msg as
            // the message.
            var loginResult = UserApiAgency.GetUser(GlobalClientObject.Session.CurrentLoginUser.UserGuid);

            if (!loginResult.Success)
            {
                message = loginResult.Msg;
                return false;
            }
            // Copies mobile, name and picUrl from the server record. The cast on the picUrl line
            // throws InvalidCastException if CurrentLoginUser is not an mCloudUser.
            GlobalClientObject.Session.CurrentLoginUser.mobile = loginResult.Item.mobile;


            GlobalClientObject.Session.CurrentLoginUser.UserTrueName = loginResult.Item.name;
            ((mCloudUser) GlobalClientObject.Session.CurrentLoginUser).picUrl = loginResult.Item.picUrl;
            
            // For a soft id other than SiteFrame, the company list and CoId are taken exactly as
            // returned, with no company or project selection and no power lookup. SiteFrame goes
            // through the selection below.
            if (SoftId != (int)AppOfCloud.SiteFrame)
            {
                GlobalClientObject.Session.CurrentLoginUser.UserCompanys = loginResult.Item.UserCompanys;

                GlobalClientObject.Session.CurrentLoginUser.CoId = loginResult.Item.CoId;

            }
            else
            {
                // For SiteFrame, only Manager or Staff memberships whose coid is not "-1" are
                // kept. A null list from the server is replaced by an empty one on the next lines.
                var userCompanysTmp = loginResult.Item.UserCompanys
                    ?.FindAll(u => (u.roleid == UserCompanyPosition.Manager || u.roleid == UserCompanyPosition.Staff) && u.coid != "-1");
                    GlobalClientObject.Session.CurrentLoginUser.UserCompanys = userCompanysTmp;
                if (GlobalClientObject.Session.CurrentLoginUser.UserCompanys == null)
                    GlobalClientObject.Session.CurrentLoginUser.UserCompanys = new List<mUserCompany>();
                // An entry with coid "0" is inserted at index 0, so UserCompanys always has at
                // least one element. The UserCompanys[0] fallbacks below can therefore never index
                // an empty list.
                GlobalClientObject.Session.CurrentLoginUser.UserCompanys.Insert(0,new mUserCompany() {coid = "0", coname = "我参与的"});



                //【1.1】先加载上次登录时记录的“项目”
                var lastProject = GlobalClientObject.Session.LoadLastProject(GlobalClientObject.Session.LoginInfo.UserName);

                ///【1.2】如果项目的id不存在或者没有保存上次登录的项目，则根据默认的公司，来获取默认的项目
                if (lastProject != null)
                {
                    // A project saved from the previous session takes priority over the
                    // server-side defaults used in the else branch.
                    GlobalClientObject.Session.CurrentLoginUser.UserCurProject = lastProject;

                    // Study projects are matched to the coid "0" entry, and any other project to
                    // its own CoID as a string. For example, CoID 15 gives "15"; if no company has
                    // that coid, the lookup returns null and the index-0 entry is used.
                    var projectCompanyId = "0";
                    var projectType = GlobalClientObject.Session.CurrentLoginUser.UserCurProject.ProjectType;
                    if (projectType == (int)ProjectType.StudyProject)
                        projectCompanyId = "0";
                    else
                        projectCompanyId = GlobalClientObject.Session.CurrentLoginUser.UserCurProject.CoID.ToString();

                    GlobalClientObject.Session.CurrentLoginUser.UserCurCompany = GlobalClientObject.Session.CurrentLoginUser.UserCompanys.Find(u => u.coid == projectCompanyId);
                    if (GlobalClientObject.Session.CurrentLoginUser.UserCurCompany == null)
                        GlobalClientObject.Session.CurrentLoginUser.UserCurCompany = (GlobalClientObject.Session.CurrentLoginUser.UserCompanys[0]);
                }
                else
                {
                    #region 【1.3】读取上次登录的公司作为默认公司
                    // With no saved project, the server's last-used company is tried first; a null
                    // result or an unmatched coid falls back to index 0.
                    GlobalClientObject.Session.CurrentLoginUser.LastLoginCompany = UserApiAgency.GetLastCompany();
                    GlobalClientObject.Session.CurrentLoginUser.UserCurCompany = null;

                    if (GlobalClientObject.Session.CurrentLoginUser.LastLoginCompany != null)
                        GlobalClientObject.Session.CurrentLoginUser.UserCurCompany = GlobalClientObject.Session.CurrentLoginUser.UserCompanys.Find(u => u.coid == GlobalClientObject.Session.CurrentLoginUser.LastLoginCompany.coid);
                    if (GlobalClientObject.Session.CurrentLoginUser.UserCurCompany == null)
                        GlobalClientObject.Session.CurrentLoginUser.UserCurCompany = (GlobalClientObject.Session.CurrentLoginUser.UserCompanys[0]);
                    #endregion

                    #region 【1.3.2】先创建体验项目，防止因为专业版的体验项目没有创建，而登录时返回的项目为“无”
                    // Errors inside are logged and swallowed, so the login continues even when the
                    // study-project check or creation fails.
                    InitPersonalExperienceProject();
                    #endregion

                    #region 【1.4】加载公司的项目,如果项目列表长度>0，则默认项目为第一个项目，否则为null
                    // Requests a single row (PageSize 1, page 1) of SiteFrame projects in the
                    // chosen company, sorted by OrderBy -2. Convert.ToInt32 turns the inserted "0"
                    // entry into company id 0.
                    var currentProject = new mClientProjectExt
                    {
                        AppID = (int)AppOfCloud.SiteFrame
                        , PageSize = 1
                        , CurPage = 1
                        , OrderBy = -2
                        , CoID = Convert.ToInt32(GlobalClientObject.Session.CurrentLoginUser.UserCurCompany.coid)
                    };



                    // The first project returned becomes current; an empty list leaves
                    // UserCurProject null, and that null is then passed to GetUserPower.
                    var projects = ProjectBll.Instance.GetProjectList(currentProject);
                    if (projects.Count != 0)
                        GlobalClientObject.Session.CurrentLoginUser.UserCurProject = projects.First();
                    else
                        GlobalClientObject.Session.CurrentLoginUser.UserCurProject = null;
                    #endregion
                }

                // Whichever company was chosen by either branch is recorded as LastLoginCompany
                // for this session.
                GlobalClientObject.Session.CurrentLoginUser.LastLoginCompany = GlobalClientObject.Session.CurrentLoginUser.UserCurCompany;
                // The null-conditional ?.Item sets UserPower to null instead of throwing when
                // GetUserPower returns null.
                GlobalClientObject.Session.CurrentLoginUser.UserPower = UserApiAgency.GetUserPower(GlobalClientObject.Session.CurrentLoginUser.UserCurProject)?.Item;  //【3】权限信息
            }

            // Computed for every soft id from the unfiltered server list, not from UserCompanys.
            // IsAdmin is true when at least one Manager or Staff membership with a coid other than
            // "-1" exists, so the inserted "0" entry never counts.
            var adminCompanies = loginResult.Item.UserCompanys?.FindAll(x => (x.roleid == UserCompanyPosition.Manager || x.roleid == UserCompanyPosition.Staff) && x.coid!="-1");
            if (adminCompanies != null && adminCompanies.Count > 0)
            {
                GlobalClientObject.Session.CurrentLoginUser.IsAdmin = true;
            }
            else
            {
                GlobalClientObject.Session.CurrentLoginUser.IsAdmin = false;
            }

            //感觉需要独立出来。。
            SerializeTaskListHelper.Helper.DeserializeDataAsync();       //【6】工作任务

            // Reached whenever GetUser succeeded; later steps report failure only by throwing.
            return true;
        }


        /// <summary>
        /// 登录（ 异步 ）
        /// </summary>
        /// <returns></returns>
        public  Task<bool> CloudClientLogin(LoginModel context)
        {
            // Runs the synchronous Login on a task created by Task.Factory.StartNew, which uses
            // the current task scheduler. Login catches Exception itself, so the task normally
            // completes with false rather than faulting.
            return Task.Factory.StartNew(()=>Login(context));
        }

      
        /// <summary>
        /// 用户登出
        /// </summary>
        /// <returns></returns>
        public  void Logout()
        {
            try
            {
                // Logout errors are logged and dropped, so the caller cannot tell whether the
                // server-side session ended.
                UserApiAgency.Logout();
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(typeof(UserBll),e);
            }
        }


        public  mResult<mCloudUserExt> AddEntity(ManagementUser model)
        {
            try
            {
                // UserApps is cleared on the cast result before it is sent. Any failure becomes an
                // mResult with Success false and the exception message.
                var user = model.Cast<mCloudUserExt>();
                user.UserApps = null;
                return UserApiAgency.AddEntity(user);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),e);
                return new mResult<mCloudUserExt> { Msg=e.Message,Success=false};
            }
        }


        /// <summary>
        /// 添加体验项目
        /// </summary>
        private void InitPersonalExperienceProject()
        {
            try
            {
                // Guid.Parse throws on a malformed UserGuid, which the catch below logs. Nothing
                // is created when the state query fails or reports that the study project already
                // exists.
                var orderResult = GetStudyProjectAndOrderState(Guid.Parse(GlobalClientObject.Session.CurrentLoginUser.UserGuid));
                if (orderResult.Success)
                {
                    if (!orderResult.Item.IsStudyProjectCreated)    //体验项目在云端未创建
                    {
                        // The new project is named after the user's true name and marked as a
                        // personal study project. The result of SaveProject is not checked.
                        var pro = new mClientProjectExt()
                        {
                            ProjectName = $"{GlobalClientObject.Session.CurrentLoginUser.UserTrueName}的体验项目",
                            ProjectType = (int)ProjectType.StudyProject,
                            BusinessType = (int) ProjectBusinessType.Personal
                        };
                        //添加体验项目
                        ProjectBll.Instance.SaveProject(pro);
                    }
                }
                    

            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in InitPersonalExperienceProject with error info:{e}");
            }
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="pwd"></param>
        /// <param name="coid"></param>
        /// <param name="cono"></param>
        /// <returns></returns>
        public  mResult<string> ChangeUserPwd(string pwd, string coid, string cono)
        {
            try
            {
                // Works on the signed-in user's GUID, reformatted with the "N" specifier (32 hex
                // digits, no hyphens) before being sent. On error only Msg is set on the returned
                // result.
                string pwdTmp = pwd;
                var uid = new Guid(GlobalClientObject.Session.CurrentLoginUser.UserGuid);
                return UserApiAgency.ChangeUserPwd(pwdTmp, uid.ToString("N"), coid, cono);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),e);
                return new mResult<string>() { Msg=e.Message};
            }
        }

        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="pwd"></param>
        /// <param name="uid"></param>
        /// <param name="coid"></param>
        /// <param name="cono"></param>
        /// <returns></returns>
        public  mResult<string> ChangeUserPwd(string pwd,string uid, string coid, string cono)
        {
            try
            {
                string pwdTmp = pwd;
                // Same as the overload above but for any uid. A uid that is not a valid GUID makes
                // the Guid constructor throw, and the error comes back in Msg.
                var uidTmp = new Guid(uid);
                return UserApiAgency.ChangeUserPwd(pwdTmp, uidTmp.ToString("N"), coid, cono);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), $"Exception in ChangeUserPwd with error info:{e}");
                return new mResult<string>() { Msg = e.Message };
            }
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <param name="seachModel"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public List<ManagementUser>  GetUserSource(mCloudUserExt seachModel, out int total)
        {
            // total is set to 0 first so it has a value on every path. Once the call returns, it
            // holds the server's TotalCount, which is counted before the Normal-status filter and
            // can exceed the returned list's length.
            total = 0;
            try
            {
                mResult<mCloudUserExt> userResult = UserApiAgency.GetList(seachModel);       //查询用户
                total = userResult.TotalCount;
                // Keeps users with Normal status, casts each to ManagementUser and sorts them by
                // UserTrueName. If Items is null, the method returns null rather than an empty
                // list.
                return userResult.Items?.Where(x => x.status==UserStatus.Normal).Select(x => x.Cast<ManagementUser>()).OrderBy(x => x.UserTrueName).ToList();
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in GetUserSource with error info:{e},seachModel:{seachModel?.SerToUrlParam()}");
                return new List<ManagementUser>();
            }


        }


       


        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <param name="seachModel">查询model</param>
        /// <param name="total">返回列表总数</param>
        /// <returns></returns>
        public  ObservableCollection<ManagementUser> GetUserList(mCloudUserExt seachModel, out int total)
        {

            total = 0;
            try
            {
                // If GetUserSource returns null, the foreach throws and the outer catch returns an
                // empty collection, while total keeps whatever GetUserSource set.
                List<ManagementUser> listUser = GetUserSource(seachModel, out total);

                var users = new ObservableCollection<ManagementUser>();
                foreach (var user in listUser)
                {
                    try
                    {
                        // UserApps is joined with spaces for display. A failure is logged for that
                        // user alone, who is still added with UserAppList unchanged.
                        user.UserAppList = user.UserApps.ToString(" ");
                    }
                    catch (Exception e)
                    {
                        PmLog.Instance.Error(GetType(), $"Exception in GetUserList with error info:{e}");
                    }
                    users.Add(user);
                   
                }

                return users;
                
                
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in GetUserList with error info:{e}");
                return new ObservableCollection<ManagementUser>();
            }
            
            
        }

        /// <summary>
        /// 获取云空间容量大小
        /// </summary>
        /// <param name="uid">当前登录用户id</param>
        /// <param name="usedSize">使用空间</param>
        /// <param name="allSize">总共空间</param>
        /// <returns></returns>
        public  void Spacesize(string uid, ref float usedSize, ref float allSize)
        {
            //此处之前是Task返回使用空间，现在改为直接获取
            try
            {
                // Expects Item in the form "used/all": for example, "1.5/10" gives usedSize 1.5
                // and allSize 10. float.Parse uses the current culture, and any parse error is
                // logged, leaving both ref values as they were passed in.
                mResult<string> result = UserApiAgency.Spacesize(uid);
                if (result.Success)
                {
                    string size = result.Item;
                    if ((size.IndexOf('/') != -1 || size.IndexOf('/') == size.LastIndexOf('/')) &&
                        !string.IsNullOrWhiteSpace(size))
                    {
                        string[] allspace = size.Split('/');
                        //这里为什么使用float，因为GB的比例在1.39左右
                        usedSize = float.Parse(allspace[0]);
                        allSize = float.Parse(allspace[1]);
                    }
                }
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in Spacesize with error info:{e}");
            }
            
        }

        /// <summary>
        /// 判断用户是否在线
        /// </summary>
        /// <returns>true:已登录 false：未登录</returns>
        public  bool IsOnline()
        {
            try
            {
                // Online means the IsOnline call for the current user reports Success; any
                // exception, including a missing current user, counts as offline.
                string uid = GlobalClientObject.Session.CurrentLoginUser.UserGuid;
                mResult<string> token = UserApiAgency.IsOnline(uid);
                return token.Success;
            }
            
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in IsOnline with error info:{e}");
                return false;
            }
        }



        /// <summary>
        /// 修改用户（带是否修改组织架构类型）
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public  mResult<mCloudUserExt> UpdateEntity(ManagementUser model)
        {
            try
            {
                // UserApps is cleared on the caller's own model, not on a copy, before the cast
                // and update. On error only Msg is set on the returned result.
                model.UserApps = null;//共用一个类型，某些情况在保存时由于UserApps可能不为空进行修改用户，现在改为置空
                return UserApiAgency.UpdateEntity(model.Cast<mCloudUserExt>());
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),e);
                return new mResult<mCloudUserExt>() { Msg=e.Message};
            }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public  mResult<string> DeleteEntity(ManagementUser model)
        {
            try
            {
                // The ManagementUser is passed through as it is; any error comes back as an
                // mResult with only Msg set.
                return UserApiAgency.DeleteEntity(model);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),e);
                return new mResult<string>(){ Msg= e.Message };
            }
        }
        /// <summary>
        /// 切换公司
        /// </summary>
        /// <param name="coid">公司ID</param>
        /// <returns></returns>
        public  bool ChangeCompany(string coid)
        {
            // int.Parse throws for a non-numeric coid, and nothing in this method catches it.
            // Without a token, CoId is updated locally and false is returned; with a token, CoId
            // changes only when SwitchCompany returns true.
            int id = int.Parse(coid);
            if (string.IsNullOrWhiteSpace(GlobalClientObject.Session.Token))
            {
                //有可能处于离线登录状态，这里时将当前公司id保存在缓存中
                GlobalClientObject.Session.CurrentLoginUser.CoId = id;
                return false;
            }
            var result = WebApiAgencyBase.SwitchCompany(coid);
            if (result) GlobalClientObject.Session.CurrentLoginUser.CoId = id;
            return result;
        }

        /// <summary>
        /// 获取公司列表
        /// </summary>
        /// <returns></returns>
        public  List<mUserCompany> GetCompanyLists(System.Guid userId)
        {
            try
            {
                // Items is copied into a new list. A null Items makes ToList throw
                // ArgumentNullException, which the catch turns into an empty list like any other
                // error.
                mResult<mUserCompany> userCompanies = UserOperateApiAgency.GetCompanyLists(userId);
                return userCompanies.Items.ToList();
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in GetCompanyLists with error info:{e},userId:{userId}");
                return new List<mUserCompany>();
            }
        }

        /// <summary>
        /// 获取企业订购信息
        /// </summary>
        /// <returns></returns>
        public List<mCompanyOrderInfo> GetCompanyOrderLists(System.Guid userId)
        {
            try
            {
                // Uses the same pattern as GetCompanyLists: a null Items or any API error yields
                // an empty list after logging with the user id.
                mResult<mCompanyOrderInfo> userCompanyOrder = UserOperateApiAgency.GetCompanyOrderLists(userId);
                return userCompanyOrder.Items.ToList();
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), $"Exception in GetCompanyOrderLists with error info:{e},userId:{userId}");
                return new List<mCompanyOrderInfo>();
            }
        }

        /// <summary>
        /// 获取个人订购信息
        /// </summary>
        /// <returns></returns>
        public List<mOrderExt> GetUserOrderLists(System.Guid userId)
        {
            try
            {
                // Uses the same pattern for personal orders: errors, including a null Items, are
                // logged with the user id and give an empty list.
                mResult<mOrderExt> userOrder = UserOperateApiAgency.GetUserOrderLists(userId);
                return userOrder.Items.ToList();
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(), $"Exception in GetUserOrderLists with error info:{e},userId:{userId}");
                return new List<mOrderExt>();
            }
        }

        
        /// <summary>
        /// 判断是否创建体验项目和是否订购过
        /// </summary>
        /// <returns></returns>
        public  mResult<mStudyProjectAndOrderState> GetStudyProjectAndOrderState(Guid userId)
        {
            try
            {
                // The agency result is returned unchanged. On an exception, only Msg is set on the
                // new result, and InitPersonalExperienceProject then checks its Success before
                // reading Item.
                return UserOperateApiAgency.GetStudyProjectAndOrderState(userId);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(GetType(),$"Exception in GetStudyProjectAndOrderState with error info:{e},userId:{userId}");
                return new mResult<mStudyProjectAndOrderState>() {Msg = e.Message};
            }
        }
        /// <summary>
        /// 单例参考
        /// </summary>
        public static readonly UserBll Instance = new UserBll();

    }
}
