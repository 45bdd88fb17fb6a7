/*
 * Wraps the cloud client for a desktop project tool. It logs users in and out, switches company,
 * creates, locks and unlocks sub-projects, lists projects, sub-projects, models and pins, and
 * starts downloads, uploads and project sync. Most requests follow one path: build an operate
 * model, stamp it via helper.FillOperateModel with the user and the static SoftId, ModuleId,
 * AreaId and VersionId, encrypt it, pass it to CloudAccess, and read the reply with
 * helper.ParseOperateResult, where OperateResult 0 means success. Transfers report through private
 * callbacks that forward progress to SynchronousHandle and completion to CloudResultHandle. Static
 * ids and paths must be set before the methods that parse them, and pause, resume and cancel act
 * on the last stored OperateId.
 */
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using VeldeVo.CloudAccess;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using Newtonsoft.Json;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// Static fields are shared across all instances and subclasses. The instance returned by
    /// CurrentClass keeps the remembered credentials, the permission flag, the current OperateId
    /// and the pause flag.
    /// </summary>
    public class CloudOperateClass
    {
        #region 属性
        /// <summary>
        /// 登录标识
        /// </summary>
        public static bool IsCloudConnect = false;
        /// <summary>
        /// 登录窗口存在标识
        /// </summary>
        public static bool IsExsitLoginForm = false;

        /// <summary>
        /// Folder holding UIData.ini; LoginEx and ChangeCompany append the file name with a leading
        /// backslash, so the value itself should be the bare folder path.
        /// </summary>
        public static string CloudFileSavePath; //云客户端本地文件保存地址

        /// <summary>
        /// Full path of the local project file. UnLockSubProject and the sync result handler take
        /// its directory to find Synchronous.xml, and CloudProjectSynchronous sends it as the
        /// sub-project file name.
        /// </summary>
        public static string ProjectFilePath;//工程文集地址

        public static string p_LockFilePath;

        /// <summary>
        /// Sent as RevisionRemark by CloudProjectSynchronous only when it is not an empty string.
        /// </summary>
        public static string VersionRemark = ""; //版本备注

        /// <summary>
        /// These four values are stamped into almost every request through helper.FillOperateModel.
        /// GetProjectList and GetSubProjectList are the exception, taking soft and module ids as
        /// arguments; SoftId also selects the SubProjectConfig entry.
        /// </summary>
        public static int SoftId = 122;  //软件Id
        public static int ModuleId = 128; //模块Id
        public static int AreaId = 100; //区域ID，比如电气等
        public static int VersionId = -1;  //专业版本ID

        public static bool IsExistLocalVersion = false; //本地工程文件是否存在版本号

        public static bool IsCloudVersion = false;//版本号：本地；有无；大小

        public static string LocalVersion = "";  //本地工程文件的版本号

        /// <summary>
        /// Overwritten with the server's LatestRevision by either GetSubProjectInfo overload
        /// whenever the reply carries OperateResult 0.
        /// </summary>
        public static string CloudVersion = "";//云端工程文件的版本号

        public static int Total = 0; //操作的文件总数

        /// <summary>
        /// Incremented by one for each file the delete callback reports with OperateResult 0.
        /// </summary>
        public static int Current = 0; //进度条当前显示

        public static bool OperateFlag = false; //上传重新开始标志

        #region 文件获取信息中附加属性

        /// <summary>
        /// NewSubProject stores SubProjectParentNodeId and SubProjectId on success. SubProjectId is
        /// also rewritten by GetSubProjectInfo(string) and by the sync result handler from
        /// Synchronous.xml. CloudDelete and DownLoadFile pass both through Guid.Parse, so empty
        /// text makes those methods throw internally and return false.
        /// </summary>
        public static string SubProjectParentNodeId = "";
        public static string SubProjectId = "";
        /// <summary>
        /// Must hold GUID text before NewSubProject, CloudProjectSynchronous or
        /// GetSubProjectInfo(string) run, because each parses it with Guid.Parse.
        /// </summary>
        public static string ProjectId = "";

        /// <summary>
        /// UpdateUserName and UpdateTime are filled by GetSubProjectInfo only for unlocked
        /// sub-projects; UpdateTime uses the yyyy-MM-dd HH:mm:ss text format.
        /// </summary>
        public static string UpdateUserName = "";
        /// <summary>
        /// Set by the sync result handler to the NodeId attribute of the model file entry it finds
        /// in Synchronous.xml; left unchanged when no entry qualifies.
        /// </summary>
        public static string NodeId = "";
        public static string UpdateTime = "";
        public static bool IsFinished = false;

        /// <summary>
        /// Sent as IgnoreUploadFiles with each sync request; CloudProjectSynchronous and
        /// UploadModelFile replace a null value with a new empty list before use.
        /// </summary>
        public static List<string> IgnoreUploadFiles = new List<string>();

        /// <summary>
        /// Cleared at the start of every sync result and set when Synchronous.xml lists a .pbim
        /// entry, or failing that a .rvt entry named like the project file.
        /// </summary>
        public static bool IsExsitModelFile = false;

        #endregion
        #region 工程状态
        /// <summary>
        /// Lock state from the last successful GetSubProjectInfo call; only the Unlocked case
        /// causes extra fields to be copied.
        /// </summary>
        public static SubProjectLockState IsLocked;

        /// <summary>
        /// Looked up again on every read from the global sub-project configuration, keyed by the
        /// static SoftId; nothing is cached in this class.
        /// </summary>
        public SoftConfig SubProjectConfig
        {
            get
            {
                //读取配置文件
                return GlobalClientObject.SubProjectConfig.GetSubProjectSoftConfigItem(SoftId);
            }
        }
        #endregion

        #endregion
        #region 事件相关参数
        /// <summary>
        /// Progress signature: current and total length followed by the expected finish time and
        /// speed text, taken directly from the transfer event arguments.
        /// </summary>
        public delegate void SynchronousDelegate(long current, long total, string ExpectedFinishTime, string SpeedToShow);
        public event SynchronousDelegate SynchronousHandle;
        /// <summary>
        /// Completion signature: 0 means success. Other values carry the operation's code, or -1
        /// and -10000000 from the photo and cancel paths. The list holds per-file results when the
        /// operation supplied them, else null.
        /// </summary>
        public delegate void CloudResultDelegate(int reslut, List<SyncFileOperateResultModel> SyncFailedList);
        public event CloudResultDelegate CloudResultHandle;
        public delegate void SetUnAuthorizedDelegate();
        /// <summary>
        /// Static event, so a subscriber stays attached regardless of which instance raises it;
        /// OnloginStateHandle raises it after clearing the user identity.
        /// </summary>
        public static event SetUnAuthorizedDelegate SetUserUnAuthorizedHandle;
        #endregion

        #region 构造函数
        /// <summary>
        /// One client shared by every instance; the protected constructor creates it only when it
        /// is still null.
        /// </summary>
        protected static VeldeVo.CloudAccess.CloudAccess CloudAccess; //客户端调用的接口
        protected string FileId = "";
        /// <summary>
        /// Must be filled before a cloud delete runs, because the delete callback looks up entries
        /// in it by FileMD5.
        /// </summary>
        public List<VODatumAttach> AttachList;
        /// <summary>
        /// Builds, encrypts, decrypts and parses the operate models exchanged with CloudAccess;
        /// every request method depends on it.
        /// </summary>
        public VerifyHelper helper = new VerifyHelper();
        private static CloudOperateClass Instance;
        /// <summary>
        /// Receives attachment names the delete callback reports as failed; nothing in this class
        /// clears it, so entries accumulate across deletes.
        /// </summary>
        public List<string> failedList = new List<string>();

        /// <summary>
        /// Remembered by Login so the HasCloudPermission getter can repeat the login later without
        /// asking the user.
        /// </summary>
        private string name, pwd;
        /// <summary>
        /// Set by a successful non-SSO login, cleared by LogOut, and overwritable through the
        /// HasCloudPermission setter.
        /// </summary>
        private bool hasPermission = false;

        /// <summary>
        /// Protected, so outside code obtains the object through CurrentClass or a subclass; the
        /// null check keeps a single CloudAccess across instances.
        /// </summary>
        protected CloudOperateClass()
        {
            if (CloudAccess == null)
            {
                CloudAccess = new VeldeVo.CloudAccess.CloudAccess();
            }
        }
        private void LogEventHandle(Type t, ELogLevel level, string msg)
        {
        }
        #endregion

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static CloudOperateClass CurrentClass()
        {
            return Instance ?? (Instance = new CloudOperateClass());
        }

        #region 用户权限
        /// <summary>
        /// When credentials are remembered and permission is not yet recorded, reading this getter
        /// performs a full non-SSO LoginEx. A property read can therefore make a network call and
        /// rewrite ticket fields. Without remembered credentials it only returns the stored flag.
        /// </summary>
        public bool HasCloudPermission
        {
            get
            {
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pwd))
                {
                    string err;
                    int operateResult;
                    if (!hasPermission)
                    {
                        // The error text and result code are discarded here; only the success flag
                        // is kept, and a failed attempt is retried on the next read.
                        hasPermission = LoginEx(name, pwd, false, out err, out operateResult);
                    }
                }
                return hasPermission;
            }
            set
            {
                hasPermission = value;
            }
        }
        #endregion

        #region 登录/登出
        /// <summary>
        /// 登录到云平台
        /// </summary>
        /// <param name="username"></param>
        /// <param name="pwd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Login(string username, string pwd, bool isSSOLogin, out string msg, out int OperateResult)
        {
            // Credentials are stored before anything else so HasCloudPermission can log in again
            // with them later.
            name = username;
            this.pwd = pwd;
            // Logging out first clears IsLogined, IsAccessCloudValidate and hasPermission, so a
            // failed new login does not leave the previous user's flags set.
            LogOut();
            return LoginEx(username, pwd, isSSOLogin, out msg, out OperateResult);
        }
        #region 获取用户Ticket
        /// <summary>
        /// Requests an SSO ticket with the session's SSOToken, decrypts the reply and stores its
        /// SSOTicket field on UserTicket.Current. Any exception, including a reply without that
        /// field, returns an empty string. LoginEx assigns that empty string back to the ticket.
        /// </summary>
        public string GetUserTicket()
        {
            try
            {
                SSOTicketOperateModel model = new SSOTicketOperateModel { SSOToken = GlobalClientObject.Session.SSOToken };

                helper.FillOperateModel(model, UserTicket.Current.UserNum, "",SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);


                // Unlike the other requests, the reply is decrypted directly here instead of going
                // through ParseOperateResult, because its JSON is read by hand below.
                string getTicketResult = helper.MakeDecryptOperateModel(CloudAccess.GetSSOTicket(strModel));

                //字符串的反序列化方式和CloudModelBase的方式不一样 所以需要特殊处理
                UserTicket.Current.SSOTicket = new JSONConvertEx().DeserializeObject(getTicketResult.Replace("\\\"", ""))["SSOTicket"].ToString();

                return UserTicket.Current.SSOTicket;
            }
            catch
            {
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Sends the login model to the SSO or normal endpoint. On OperateResult 0 with a non-empty
        /// session UserGuid, it copies user, company and picture data into UserTicket.Current,
        /// fetches the SSO ticket and saves UserId, Token and UserPicUrl to UIData.ini. Only that
        /// path returns true; the out code mirrors the server value.
        /// </summary>
        private bool LoginEx(string username, string pwd, bool isSSOLogin, out string msg, out int OperateResult)
        {
            GeneralResultModel loginResult = new GeneralResultModel();
            try
            {
                // UserNum is set before the request so GetUserTicket, called later in this method,
                // fills its model with the same user.
                UserTicket.Current.UserNum = username;
                // Runs the registry adjustment on every login attempt before any request is sent.
                IniRegistry();
                msg = "";
                LogInOperateModel model = new LogInOperateModel();
                helper.FillOperateModel(model, username, "",SoftId ,ModuleId ,AreaId , VersionId);
                model.Pwd = pwd;

                string strModel = helper.MakeEncryptOperateModel(model);

                string logResult = "";

                //调用的接口不同
                if (isSSOLogin)
                    logResult = CloudAccess.LoginToSSO(strModel);
                else
                    logResult = CloudAccess.LogIn(strModel);

                // A reply that cannot be parsed counts as a failed login with the fixed message
                // and whatever code the parse left in loginResult.
                if (!helper.ParseOperateResult(logResult, out loginResult))
                {
                    msg = "登录失败";

                    OperateResult = loginResult.OperateResult;

                    return false;
                }

                // Success needs both a zero result and a UserGuid already present in the global
                // session; this method only reads the session, it does not fill it.
                if (loginResult.OperateResult == 0 && !string.IsNullOrEmpty(GlobalClientObject.Session.CurrentLoginUser.UserGuid))
                {
                    // SSO logins leave hasPermission unchanged; only a normal login grants it at
                    // this point.
                    if (!isSSOLogin)
                    {
                        //只要登录成功 默认为网云用户 而不是SSO用户 通过GetTicket接口的返回状态区分
                        hasPermission = true;
                        UserTicket.Current.IsAccessCloudValidate = true;
                    }

                    UserTicket.Current.UserName = loginResult.TrueName;
                    UserTicket.Current.UserId = GlobalClientObject.Session.CurrentLoginUser.UserGuid; ;
                    UserTicket.Current.IsLogined = true;

                    try
                    {
                        // The validation flag is assigned again here, so after an SSO login it
                        // ends false and after a normal login it ends true.
                        if (isSSOLogin)
                            UserTicket.Current.IsAccessCloudValidate = false;
                        else
                            UserTicket.Current.IsAccessCloudValidate = true;

                        // Ticket retrieval cannot fail the login: GetUserTicket returns an empty
                        // string on error and this inner catch swallows anything else.
                        UserTicket.Current.SSOTicket = GetUserTicket();

                    }
                    catch { }

                    UserTicket.Current.Token = GlobalClientObject.Session.SSOUserToken;
                    UserTicket.Current.CompanyId = GlobalClientObject.Session.CurrentLoginUser.CoId;
                    UserTicket.Current.CompanyName = GlobalClientObject.Session.CurrentLoginUser.CompanyName;
                    UserTicket.Current.UserPicUrl = loginResult.UserPicUrl;

                    try
                    {
                        // Writing UIData.ini is best effort; any exception from the ini helper is
                        // swallowed and the login still returns true.
                        IniFileHelp ini = new IniFileHelp(CloudFileSavePath + "\\UIData.ini");
                        ini.WriteValue("LoginFormUIData", "UserId", UserTicket.Current.UserId ?? "");
                        ini.WriteValue("LoginFormUIData", "Token", UserTicket.Current.Token ?? "");
                        ini.WriteValue("LoginFormUIData", "UserPicUrl", UserTicket.Current.UserPicUrl ?? "");
                    }
                    catch { }

                    OperateResult = loginResult.OperateResult;

                    return true;
                }

                // Reached with a non-zero result, or with zero but no session UserGuid; the
                // server's message is returned to the caller.
                OperateResult = loginResult.OperateResult;

                msg = loginResult.ResultMsg;
                return false;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.Login Method" + ex);

                msg = "登录失败";

                OperateResult = loginResult.OperateResult;

                return false;
            }
        }

        /// <summary>
        /// 设置注册表信息，以确保网站可以连接成功
        /// </summary>
        private void IniRegistry()
        {
            // Opens the FIPS algorithm policy key under HKEY_LOCAL_MACHINE for writing and changes
            // Enabled from 1 to 0; any other value is left as is. Opening the key writable needs
            // administrative rights. Without them, or when the key or value is missing, the
            // exception is swallowed and login continues.
            try
            {
                Microsoft.Win32.RegistryKey retkey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey Regkey = retkey.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy", true);
                string value = Regkey.GetValue("Enabled").ToString();
                if (value == "1")
                    Regkey.SetValue("Enabled", 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes the lock file path to the client; a failure is only logged, so the caller
        /// receives no signal that initialisation did not happen.
        /// </summary>
        public void InitData(string LockFilePath)
        {
            try
            {
                CloudAccess.InitData(LockFilePath);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.InitData Method" + ex);
            }
        }


        /// <summary>
        /// 切换登录用户的公司
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public bool SwitchmUserCompany(int companyId)
        {
            // Returns false without a server call when the id is already current, when the user
            // has no company list, or when no entry's coid matches. Otherwise it changes the
            // session CoId before calling the server. UserTicket.Current.CompanyId is updated only
            // when that call returns true.
            try
            {
                if (GlobalClientObject.Session.CurrentLoginUser.CoId == companyId)
                {
                    return false;
                }

                if (GlobalClientObject.Session.CurrentLoginUser.UserCompanys == null)
                {
                    return false;
                }

                // coid is compared as text, so companyId 42 matches an entry whose coid is "42"
                // but not one whose coid is "042".
                if (GlobalClientObject.Session.CurrentLoginUser.UserCompanys.Where(p => p.coid == companyId.ToString()).Count() > 0)
                {
                    GlobalClientObject.Session.CurrentLoginUser.CoId = companyId;

                    bool switchResult = CloudAccess.SwitchUserCompany(companyId);

                    if (switchResult)
                        UserTicket.Current.CompanyId = companyId;

                    return switchResult;
                }

                return false;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.SwitchmUserCompany Method" + ex);
                return false;
            }
        }

        /// <summary>
        /// 切换公司
        /// </summary>
        public void ChangeCompany(string companyId)
        {
            // int.Parse runs outside any try block, so non-numeric text throws to the caller
            // before any switch is attempted.
            if (!SwitchmUserCompany(int.Parse(companyId)))
                return;

            // The stored company id is written only after a successful switch, and only into an
            // existing UIData.ini; the file is never created here.
            if (File.Exists(CloudFileSavePath + @"\UIData.ini"))
            {
                IniFileHelp ini = new IniFileHelp(CloudFileSavePath + @"\UIData.ini");
                ini.WriteValue("LoginFormUIData", "UserCompanyId", companyId);

            }
        }

        /// <summary>
        /// 登出云平台
        /// </summary>
        public void LogOut()
        {
            // The server logout is best effort; the local login flags below are cleared even when
            // it throws.
            try
            {
                CloudAccess.LogOut(null);
            }
            catch { }
            #region 登出状态修改
            UserTicket.Current.IsAccessCloudValidate = false;
            UserTicket.Current.IsLogined = false;
            hasPermission = false;
            #endregion
        }
        #endregion


        #region 订阅登录状态事件
        /// <summary>
        /// Registers OnloginStateHandle with the client as the callback for an unauthorized
        /// session; a reply that fails to parse simply returns and exceptions are logged.
        /// </summary>
        public void AddIsLoginEvent()
        {
            try
            {
                SetUnauthorizedEventOperateModel model = new SetUnauthorizedEventOperateModel { IsRegister = true };
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                // The callback is handed to the client here, so OnloginStateHandle runs whenever
                // the client reports the session as unauthorized.
                string strResult = CloudAccess.SetUnauthorizedEvent(strModel, OnloginStateHandle);

                SetUnauthorizedEventOperateModel operate;
                if (!helper.ParseOperateResult(strResult, out operate))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.SetUnAuthorized Method" + ex);
            }
        }

        /// <summary>
        /// Clears the user identity on the shared ticket first, then notifies subscribers of the
        /// static SetUserUnAuthorizedHandle event.
        /// </summary>
        private void OnloginStateHandle(object sender, EventArgs e)
        {
            UserTicket.Current.IsLogined = false;
            UserTicket.Current.UserId = "";
            UserTicket.Current.UserName = "";

            if (null != SetUserUnAuthorizedHandle)
                SetUserUnAuthorizedHandle();
        }
        #endregion


        #region 删除文件
        /// <summary>
        /// 防伪二维码
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="subProjectId"></param>
        /// <param name="nodeId"></param>
        /// <param name="password"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public string GetQRCodeUrl(string projectId, string subProjectId, string nodeId, string password = "", DateTime? dateTime = null)
        {
            // Returns an empty string without a server call when subProjectId or nodeId is empty
            // or equals the zero GUID text.
            try
            {
                if (subProjectId == "00000000-0000-0000-0000-000000000000" || subProjectId == "")
                {
                    return "";
                }

                if (nodeId == "00000000-0000-0000-0000-000000000000" || nodeId == "")
                {
                    return "";
                }

                MakeQRCodeUrlOperateModel model = new MakeQRCodeUrlOperateModel();
                // projectId has no such check, so text that is not a GUID makes new Guid throw;
                // the exception is logged and an empty string is returned.
                model.ProjectId = new Guid(projectId);
                model.SubProjectId = new Guid(subProjectId);
                model.NodeId = new Guid(nodeId);
                model.QRCodeType = 0;     //码类型
                model.ModelId = string.Empty;    //模型ID
                //密码  
                if (password != "")
                    model.Password = password;
                //过期时间
                if (dateTime.HasValue)
                    model.ExpiredDate = dateTime;

                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string getUrlResult = CloudAccess.MakeQRCodeUrl(strModel);

                MakeQRCodeUrlResultModel result;
                // A parse failure, a null QRCodeUrl and an exception all yield the same empty
                // string, so callers cannot tell these cases apart.
                if (!helper.ParseOperateResult(getUrlResult, out result))
                {
                    return "";
                }

                if (null != result.QRCodeUrl)
                    return result.QRCodeUrl;

                return "";

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.GetQRCodeUrl Method" + ex);
                return "";
            }
        }

        /// <summary>
        /// 根据文件云端删除
        /// </summary>
        /// <param name="operateId">操作ID</param>
        /// <param name="nodeId">节点ID</param>
        /// <param name="fileBucket"></param>
        /// <param name="fileKey"></param>
        /// <returns></returns>
        private bool CloudDelete(string operateId, string nodeId, string fileBucket, string fileKey)
        {
            // Deletes one stored file from the current sub-project using the static SubProjectId
            // and SubProjectParentNodeId. The direct reply decides the return value.
            // OnDeleteOperateResultHandle, passed as the callback, marks the attachment and counts
            // progress.
            try
            {
                DeleteFileOperateModel model = new DeleteFileOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                // Guid.Parse throws on empty or malformed text, which the catch turns into a false
                // result after logging.
                model.SubProjectId = Guid.Parse(SubProjectId);
                model.ParentNodeId = Guid.Parse(SubProjectParentNodeId);
                model.OperateId = operateId;
                model.Filebucket = fileBucket;
                model.FileKey = fileKey;
                model.NodeId = Guid.Parse(nodeId);

                string strModel = helper.MakeEncryptOperateModel(model);

                // The delete callback is given to the client along with the request; per-file
                // bookkeeping happens there, not in this method.
                string deleteFileResult = CloudAccess.DeleteFile(strModel, OnDeleteOperateResultHandle);
                GeneralResultModel generalResult;
                if (!helper.ParseOperateResult(deleteFileResult, out generalResult))
                {
                    return false;
                }

                return generalResult.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.CloudDelete Method" + ex);
                return false;
            }
        }
        /// <summary>
        /// 删除文件结束后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteOperateResultHandle(object sender, PmFileOperateResultArgs e) //删除文件执行的方法
        {
            // Finds the attachment whose FileMD5 equals the MD5 in the result, so AttachList must
            // contain that entry. On OperateResult 0 it sets DelFlag to 1 and adds one to Current;
            // on any other code it appends the attachment name to failedList.
            if (e.OperateResult == 0)
            {
                AttachList.Find(p => p.FileMD5 == e.UploadResult.FileMd5).DelFlag = 1;   //附件记录删除标志置1
                Current += 1;
            }
            else
            {
                failedList.Add(AttachList.Find(p => p.FileMD5 == e.UploadResult.FileMd5).AttachName);
            }
        }
        #endregion


        #region 创建工程
        /// <summary>
        /// 创建工程
        /// </summary>
        /// <param name="SubProjectFileName">工程文件名称</param>
        /// <returns></returns>
        public bool NewSubProject(string SubProjectFileName)
        {
            // Creates a sub-project under the static ProjectId; returns true only for a parsed
            // reply with OperateResult 0.
            try
            {
                NewSubProjectOperateModel model = new NewSubProjectOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);
                model.SubProjectFileName = SubProjectFileName;

                model.ProjectId = Guid.Parse(ProjectId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string newSubProjectResult = CloudAccess.NewSubProject(strModel);

                NewSubProjectResultModel result;
                if (!helper.ParseOperateResult(newSubProjectResult, out result))
                {
                    return false;
                }
                if (result.OperateResult == 0)
                {
                    // The returned ids become the static SubProjectId and SubProjectParentNodeId
                    // that CloudDelete and DownLoadFile later parse.
                    SubProjectId = result.SubProjectId.ToString();
                    SubProjectParentNodeId = result.SubProjectParentNodeId.ToString();
                }
                return result.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.NewSubProject Method" + ex);
                return false;
            }
        }
        #endregion

        #region 工程加锁解锁
        public bool LockSubProject(string subProjectId)
        {
            // Locks the given sub-project; true only when the reply parses and OperateResult is 0.
            // Malformed GUID text throws inside the try and yields false.
            try
            {
                LockSubProjectOperateModel model = new LockSubProjectOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                model.SubProjectId = Guid.Parse(subProjectId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string newSubProjectResult = CloudAccess.LockSubProject(strModel);

                LockSubProjectResultModel result;
                if (!helper.ParseOperateResult(newSubProjectResult, out result))
                {
                    return false;
                }

                return result.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.LockSubProject Method" + ex);
                return false;
            }
        }

        public bool UnLockSubProject()
        {
            // Takes no id argument; the sub-project to unlock comes from Synchronous.xml next to
            // ProjectFilePath. ProgressbarCancle also calls it after cancelling a transfer.
            try
            {
                UnLockSubProjectOperateModel model = new UnLockSubProjectOperateModel();

                // When Synchronous.xml is missing or has no SubProjectId, GetSubProjectId returns
                // an empty string, Guid.Parse throws, and the method returns false.
                model.SubProjectId = Guid.Parse(GetSubProjectId(new FileInfo(ProjectFilePath).DirectoryName));

                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string newSubProjectResult = CloudAccess.UnLockSubProject(strModel);

                UnLockSubProjectResultModel result;
                if (!helper.ParseOperateResult(newSubProjectResult, out result))
                {
                    return false;
                }

                return result.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.UnLockSubProject Method" + ex);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// 获取工程标识
        /// </summary>
        /// <param name="filePath">工程路</param>
        /// <returns></returns>
        public string GetSubProjectId(string filePath)
        {
            // Expects a folder path, not a file path, and reads Synchronous.xml inside it. Returns
            // the first SubProjectId element's text, or an empty string for an empty path, a
            // missing or malformed file, or no such element.
            if (string.IsNullOrEmpty(filePath))
                return "";

            string id = "";
            try
            {
                XmlDocument project = new XmlDocument();
                // With no resolver, external resources referenced by the XML are not fetched while
                // loading.
                project.XmlResolver = null;
                project.Load(filePath + @"\Synchronous.xml");
                XmlElement rootElement = null;
                // Only the first matching element is used; the loop breaks after one item.
                foreach (var item in project.DocumentElement.GetElementsByTagName("SubProjectId"))
                {
                    rootElement = item as XmlElement;
                    break;
                }
                if (rootElement != null)
                    id = rootElement.InnerText;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "OnProjectSyncOperateResultHandle方法中，工程同步完成，读取Synchronous.xml文件失败！" + ex);
            }
            return id;
        }

        #region 下载文件
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public bool DownLoadFile(CloudFileModel file, string filepath)
        {
            // Downloads one cloud file to filepath under the static SubProjectId. The new
            // OperateId is stored on the instance so ProgressbarStop, ProgressbarStart and
            // ProgressbarCancle act on this transfer. True means the request was accepted with
            // OperateResult 0; completion arrives through OnDownloadOperateResultHandle.
            try
            {
                DownloadFileOperateModel model = new DownloadFileOperateModel();
                model.SubProjectId = Guid.Parse(SubProjectId);
                // ParentNodeId and NodeId are turned to text and parsed back, so their text form
                // must be a valid GUID or the method returns false.
                model.ParentNodeId = Guid.Parse(file.ParentNodeId.ToString());
                model.Filebucket = file.FileBucket;
                model.FileKey = file.FileKey;
                model.NodeId = Guid.Parse(file.NodeId.ToString());
                model.FileToDownload = filepath;
                model.FileMd5 = file.FileMd5;
                model.ZipFileMd5 = file.ZipFileMd5;
                model.IsZip = file.IsZip;
                // The id is generated on the client and assigned both to the model and to the
                // instance field in one step.
                OperateId = model.OperateId = Guid.NewGuid().ToString();

                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId, SoftId, ModuleId, AreaId, VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string downloadFile = CloudAccess.DownloadFile(strModel, OnDownloadOperateProgressHandle, OnDownloadOperateResultHandle);

                DownloadFileResultModel result;
                if (!helper.ParseOperateResult(downloadFile, out result))
                {
                    return false;
                }

                return result.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.DownLoadFile Method" + ex);
                return false;
            }
        }

        /// <summary>
        /// Forwards the lengths unchanged; unlike the sync progress handler it ignores the pause
        /// flag.
        /// </summary>
        private void OnDownloadOperateProgressHandle(object sender, PmFileOperateEventArgs e)
        {
            if (null != SynchronousHandle)
                SynchronousHandle(e.CurrentLength, e.TotalLength, e.ExpectedFinishTime, e.SpeedToShow);
        }

        /// <summary>
        /// Does nothing without a CloudResultHandle subscriber and reports only results whose
        /// ResultType is Success. Code 0 is reported with no list; other codes are passed through
        /// with e.Data when that is a list of file results, else with null.
        /// </summary>
        private void OnDownloadOperateResultHandle(object sender, PmFileOperateResultArgs e)
        {
            if (null == CloudResultHandle)
                return;

            if (e.ResultType == ResultType.Success)
            {
                List<SyncFileOperateResultModel> list = e.Data as List<SyncFileOperateResultModel>;
                if (e.OperateResult == 0)
                {
                    CloudResultHandle(0, null);
                }
                else
                {
                    if (list != null)
                        CloudResultHandle(e.OperateResult, list);
                    else
                        CloudResultHandle(e.OperateResult, null);
                }
            }
        }
        #endregion

        #region 进度条暂停开始取消
        /// <summary>
        /// Set by ProgressbarStop and cleared by ProgressbarStart and ProgressbarCancle; only the
        /// sync progress handler reads it.
        /// </summary>
        bool isStop = false;
        /// <summary>
        /// Id of the latest download, photo download or sync started by this instance. While it is
        /// null, pause, resume and cancel all return false.
        /// </summary>
        string OperateId = null;
        /// <summary>
        /// 暂停
        /// </summary>
        /// <returns></returns>
        public bool ProgressbarStop()
        {
            try
            {
                // Pausing sets the flag before asking the client to stop; a client exception
                // returns false, but the flag stays set.
                if (null != OperateId)
                {
                    isStop = true;
                    CloudAccess.Stop(OperateId);
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 恢复
        /// </summary>
        /// <returns></returns>
        public bool ProgressbarStart()
        {
            try
            {
                if (null != OperateId)
                {
                    isStop = false;
                    CloudAccess.Start(OperateId);
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <returns></returns>
        public bool ProgressbarCancle()
        {
            // Cancelling needs a CloudResultHandle subscriber; without one it returns false and
            // the operation is neither cancelled nor unlocked.
            if (null == CloudResultHandle)
                return false;
            try
            {
                if (null != OperateId)
                {
                    isStop = false;
                    // Listeners receive the fixed code -10000000 before the client cancels the
                    // operation.
                    CloudResultHandle(-10000000, null);
                    CloudAccess.Cancel(OperateId);
                    // The sub-project named in Synchronous.xml is unlocked after cancelling; the
                    // unlock result is ignored and true is still returned.
                    UnLockSubProject();
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// 工程同步开始后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProjectSyncOperateProgressHandle(object sender, PmFileOperateEventArgs e) //上传下载的时候
        {
            // While running, both lengths are forwarded unchanged. While paused, the first value
            // becomes TotalLength divided by CurrentProgress, or 0 when CurrentProgress is 0; the
            // total, time and speed are still forwarded.
            if (null != SynchronousHandle)
            {
                if (isStop)
                {
                    if (e.CurrentProgress == 0)
                    {
                        SynchronousHandle(0, e.TotalLength, e.ExpectedFinishTime, e.SpeedToShow);
                    }
                    else
                    {
                        // Example: TotalLength 1000 with CurrentProgress 4 reports 250 as the
                        // current value while paused.
                        SynchronousHandle(e.TotalLength / e.CurrentProgress, e.TotalLength, e.ExpectedFinishTime, e.SpeedToShow);
                    }
                }
                else
                    SynchronousHandle(e.CurrentLength, e.TotalLength, e.ExpectedFinishTime, e.SpeedToShow);
            }

        }

        /// <summary>
        /// 工程同步结束后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProjectSyncOperateResultHandle(object sender, PmFileOperateResultArgs e)
        {
            //图纸码数据标识
            IsExsitModelFile = false;
            // The model-file flag above is cleared even without a subscriber, but Synchronous.xml
            // is only read when someone subscribes and the sync succeeded with code 0.
            if (null != CloudResultHandle)
            {
                if (e.ResultType == ResultType.Success)
                {
                    if (e.OperateResult == 0)
                    {
                        try
                        {
                            // After a successful sync, Synchronous.xml in the project folder is
                            // read again to refresh SubProjectId and locate the model file's node.
                            XmlDocument project = new XmlDocument();
                            project.XmlResolver = null;
                            project.Load(new FileInfo(ProjectFilePath).DirectoryName + @"\Synchronous.xml");
                            XmlElement rootElement = null;
                            foreach (var item in project.DocumentElement.GetElementsByTagName("SubProjectId"))
                            {
                                rootElement = item as XmlElement;
                                break;
                            }
                            if (rootElement != null)
                                SubProjectId = rootElement.InnerText;

                            // A .pbim entry wins: the first one found supplies NodeId regardless
                            // of its name, and the .rvt search below is skipped.
                            foreach (var item in project.DocumentElement.GetElementsByTagName("SyncFile"))
                            {
                                var syncFileName = (item as XmlElement).InnerText;
                                if (syncFileName.EndsWith(".pbim"))
                                {
                                    NodeId = (item as XmlElement).GetAttribute("NodeId");
                                    IsExsitModelFile = true;
                                    break;
                                }
                            }

                            if (!IsExsitModelFile)
                            {
                                // Only when no .pbim entry exists is a .rvt entry accepted, and
                                // only one whose text equals the project file name. For example,
                                // ProjectFilePath C:\Work\A.rvt matches an entry reading A.rvt but
                                // not B.rvt.
                                foreach (var item in project.DocumentElement.GetElementsByTagName("SyncFile"))
                                {
                                    var syncFileName = (item as XmlElement).InnerText;
                                    if (syncFileName == new FileInfo(ProjectFilePath).Name)
                                        if (syncFileName.EndsWith(".rvt"))
                                        {
                                            NodeId = (item as XmlElement).GetAttribute("NodeId");
                                            IsExsitModelFile = true;
                                            break;
                                        }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failure to read the XML is logged only; success code 0 is still
                            // reported to listeners afterwards.
                            PmLog.Instance.Error(typeof(CloudOperateClass), "OnProjectSyncOperateResultHandle方法中，工程同步完成，读取Synchronous.xml文件失败！" + ex);
                        }
                        CloudResultHandle(0, null);
                    }
                    else
                    {
                        // A non-zero code is passed on with e.Data as the failure list, or null
                        // when e.Data is not that list type.
                        List<SyncFileOperateResultModel> list = e.Data as List<SyncFileOperateResultModel>;
                        CloudResultHandle(e.OperateResult, list);
                    }
                }
                else
                {
                    // Result types other than Success are reported with their code and no list.
                    CloudResultHandle(e.OperateResult, null);
                }
            }
        }
        #region 获取模型列表
        public GetModelListInfoResultModel GetModelListInfo()
        {
            // Returns the reply only when OperateResult is 0. A parse failure, a non-zero code or
            // an exception each return a new empty model, so callers see no error code.
            try
            {
                GetModelListInfo model = new GetModelListInfo();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string getsubProjectResult = CloudAccess.GetModelListInfo(strModel);

                GetModelListInfoResultModel result;
                if (!helper.ParseOperateResult(getsubProjectResult, out result))
                {
                    return new GetModelListInfoResultModel();
                }

                if (result.OperateResult == 0)
                {
                    return result;
                }
                else
                {
                    var resultDesc = CloudCommonFun.OperateResultDescription(result.OperateResult);
                    return new GetModelListInfoResultModel();
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.GetSubProjectInfo Method" + ex);
                return new GetModelListInfoResultModel();
            }
        }
        #endregion


        #region 获取项目列表
        /// <summary>
        /// 获取项目列表
        /// </summary>
        /// <returns></returns>
        public List<ProjectModel> GetProjectList(int softId, int moduleId)
        {
            // Starts with an empty list, so a parse failure, a non-zero code or an exception each
            // return an empty list rather than null; soft and module ids come from the arguments.
            List<ProjectModel> projectModelList = new List<ProjectModel>();
            try
            {
                GetProjectListInfoOperateModel model = new GetProjectListInfoOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,softId , moduleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string getProjectInfo = CloudAccess.GetProjectListInfo(strModel);

                GetProjectListInfoResultModel result;
                if (!helper.ParseOperateResult(getProjectInfo, out result))
                {
                    return projectModelList;
                }

                if (result.OperateResult == 0)
                {
                    projectModelList = result.ProjectList;
                }

                return projectModelList;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.GetProjectList Method" + ex);
                return projectModelList;
            }
        }

        /// <summary>
        /// Same pattern as GetProjectList, filtered by the given project id; malformed projectId
        /// text throws inside the try and yields the empty list.
        /// </summary>
        public List<SubProjectModel> GetSubProjectList(string projectId, int softId, int moduleId)
        {
            List<SubProjectModel> SubProjectModelList = new List<SubProjectModel>();
            try
            {
                GetSubProjectFileListOperateModel model = new GetSubProjectFileListOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,softId , moduleId ,AreaId , VersionId);
                model.ProjectId = Guid.Parse(projectId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string getProjectInfo = CloudAccess.GetSubProjectListInfo(strModel);

                GetSubProjectListInfoResultModel result;
                if (!helper.ParseOperateResult(getProjectInfo, out result))
                {
                    return SubProjectModelList;
                }

                if (result.OperateResult == 0)
                {
                    SubProjectModelList = result.SubProjectModelList;
                }

                return SubProjectModelList;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.GetProjectList Method" + ex);
                return SubProjectModelList;
            }
        }
        #endregion


        /// <summary>
        /// 获取工程信息
        /// </summary>
        /// <param name="XmlPath">Xml 路径</param>
        /// <returns></returns>
        public GetSubProjectInfoResultModel GetSubProjectInfo(string XmlPath)
        {
            // Reads SubProjectId from the given XML file into the static field, then asks the
            // server about that sub-project under the static ProjectId. Returns null when the file
            // cannot be loaded or lacks the element, or on an exception. Returns an empty model
            // when the id text is empty, and otherwise the parsed reply.
            try
            {
                GetSubProjectInfoResultModel result = new GetSubProjectInfoResultModel();

                XmlDocument project = new XmlDocument();
                try
                {
                    project.XmlResolver = null;
                    project.Load(XmlPath);
                    // If the element is missing, Item(0) is null and the access throws before the
                    // assignment, so the previous static SubProjectId is kept and the method
                    // returns null.
                    SubProjectId = project.GetElementsByTagName("SubProjectId").Item(0).InnerText;
                }
                catch
                {
                    project = null;
                }

                if (project != null)
                {
                    if (!string.IsNullOrEmpty(SubProjectId))
                    {
                        GetSubProjectInfoOperateModel model = new GetSubProjectInfoOperateModel();
                        helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                        model.SubProjectId = Guid.Parse(SubProjectId);
                        model.ProjectId = Guid.Parse(ProjectId);
                        string strModel = helper.MakeEncryptOperateModel(model);

                        string getsubProjectResult = CloudAccess.GetSubProjectInfo(strModel);

                        if (!helper.ParseOperateResult(getsubProjectResult, out result))
                        {
                            return result;
                        }

                        if (result.OperateResult == 0)
                        {
                            // On success the static CloudVersion and IsLocked are refreshed; the
                            // last updater and time are copied only for an unlocked sub-project.
                            CloudVersion = result.LatestRevision.ToString();
                            IsLocked = result.SubProjectLockInfo.LockState;
                            switch (IsLocked)
                            {
                                case SubProjectLockState.Unlocked:
                                    UpdateUserName = result.LastUpdateUserName;
                                    UpdateTime = result.LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss");
                                    break;
                                case SubProjectLockState.Locked:
                                    break;
                                case SubProjectLockState.LockInvalid:
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                else
                    return null;
                return result;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.GetSubProjectInfo Method" + ex);
                return null;
            }
        }

        /// <summary>
        /// Same server request with explicit ids; writes the same static version, lock and update
        /// fields but leaves SubProjectId alone. An empty subProjectId returns an empty model
        /// without a call.
        /// </summary>
        public GetSubProjectInfoResultModel GetSubProjectInfo(string projectId, string subProjectId)
        {
            try
            {
                GetSubProjectInfoResultModel result = new GetSubProjectInfoResultModel();

                if (!string.IsNullOrEmpty(subProjectId))
                {
                    GetSubProjectInfoOperateModel model = new GetSubProjectInfoOperateModel();
                    helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                    model.SubProjectId = Guid.Parse(subProjectId);
                    model.ProjectId = Guid.Parse(projectId);
                    string strModel = helper.MakeEncryptOperateModel(model);

                    string getsubProjectResult = CloudAccess.GetSubProjectInfo(strModel);

                    if (!helper.ParseOperateResult(getsubProjectResult, out result))
                    {
                        return result;
                    }

                    if (result.OperateResult == 0)
                    {
                        CloudVersion = result.LatestRevision.ToString();
                        IsLocked = result.SubProjectLockInfo.LockState;
                        switch (IsLocked)
                        {
                            case SubProjectLockState.Unlocked:
                                UpdateUserName = result.LastUpdateUserName;
                                UpdateTime = result.LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss");
                                break;
                            case SubProjectLockState.Locked:
                                break;
                            case SubProjectLockState.LockInvalid:
                                break;
                            default:
                                break;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.GetSubProjectInfo Method" + ex);
                return null;
            }
        }

        /// <summary>
        /// Has no try block, so malformed GUID text or client exceptions reach the caller. A reply
        /// that fails to parse gives an empty collection; otherwise FileList is copied item by item
        /// into a new ObservableCollection.
        /// </summary>
        public ObservableCollection<CloudFileModel> GetSubProjectFileListOfCloud(string projectId, string subProjectId)
        {
            GetSubProjectFileListOperateModel model = new GetSubProjectFileListOperateModel();
            model.SubProjectId = Guid.Parse(subProjectId);
            model.ProjectId = Guid.Parse(projectId);

            helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

            string strModel = helper.MakeEncryptOperateModel(model);

            string getFileListResult = CloudAccess.GetSubProjectFileList(strModel);

            GetSubProjectFileListResultModel result;
            if (!helper.ParseOperateResult(getFileListResult, out result))
            {
                return new ObservableCollection<CloudFileModel>();
            }
            ObservableCollection<CloudFileModel> list = new ObservableCollection<CloudFileModel>();
            foreach (var item in result.FileList)
                list.Add(item);
            return list;
        }


        /// <summary>
        /// 下载 项目缩略图
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="subProjectId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool DownLoadProjectPhoto(string projectId, string subProjectId, string path)
        {
            // Starts the thumbnail download into path and stores its OperateId so pause and cancel
            // target it. True means the request was accepted with code 0; the outcome arrives
            // through OnDownLoadSubProPhotoOperateResultHandle.
            try
            {
                DownloadSubProjectImageOperateModel model = new DownloadSubProjectImageOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);
                model.ProjectId = Guid.Parse(projectId);
                model.SubProjectId = Guid.Parse(subProjectId);
                model.DownloadPath = path;

                OperateId = model.OperateId = Guid.NewGuid().ToString();

                string strModel = helper.MakeEncryptOperateModel(model);

                string downloadSubProjectResult = CloudAccess.DownloadSubProjectImage(strModel, OnDownLoadSubProPhotoOperateProgressHandle, OnDownLoadSubProPhotoOperateResultHandle);

                DownloadSubProjectResultModel result;
                if (!helper.ParseOperateResult(downloadSubProjectResult, out result))
                {
                    return false;
                }

                if (result.OperateResult != 0)
                    return false;


                return true;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.DownLoadProjectPhoto Method" + ex);
                return false;
            }
        }

        private void OnDownLoadSubProPhotoOperateProgressHandle(object sender, PmFileOperateEventArgs e)
        {
            if (null != SynchronousHandle)
                SynchronousHandle(e.CurrentLength, e.TotalLength, e.ExpectedFinishTime, e.SpeedToShow);
        }

        /// <summary>
        /// Reports only results whose ResultType is Success. Any non-zero result is reported as -1
        /// rather than the original code, with the file list when e.Data holds one.
        /// </summary>
        private void OnDownLoadSubProPhotoOperateResultHandle(object sender, PmFileOperateResultArgs e)
        {
            if (e.ResultType == ResultType.Success)
            {
                List<SyncFileOperateResultModel> list = e.Data as List<SyncFileOperateResultModel>;
                if (e.OperateResult == 0)
                {
                    CloudResultHandle(0, null);
                }
                else
                {
                    if (list != null)
                        CloudResultHandle(-1, list);
                    else
                        CloudResultHandle(-1, null);
                }
            }
        }


        /// <summary>
        /// 下载工程
        /// </summary>
        /// <param name="subProjectName"></param>
        /// <param name="projectId"></param>
        /// <param name="subProjectId"></param>
        /// <param name="path"></param>
        public void DownLoadSubProject(string subProjectName, string projectId, string subProjectId, string path)
        {

            // Returns nothing: the outcome reaches callers only through CloudResultHandle from the
            // result handler. A parse failure or exception ends after logging, with no event
            // raised here.
            try
            {
                DownloadSubProjectOperateModel model = new DownloadSubProjectOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);
                model.ProjectId = Guid.Parse(projectId);
                model.SubProjectId = Guid.Parse(subProjectId);
                model.DownloadPath = path;
                OperateId = model.OperateId = Guid.NewGuid().ToString();
                model.SubProjectName = subProjectName;

                string strModel = helper.MakeEncryptOperateModel(model);

                string downloadSubProjectResult = CloudAccess.DownloadSubProject(strModel, OnDownLoadSubProjectOperateProgressHandle, OnDownLoadSubProjectOperateResultHandle);

                DownloadSubProjectResultModel result;
                if (!helper.ParseOperateResult(downloadSubProjectResult, out result))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.DownLoadProjectPhoto Method" + ex);
                return;
            }
        }

        private void OnDownLoadSubProjectOperateProgressHandle(object sender, PmFileOperateEventArgs e)
        {
            if (null != SynchronousHandle)
                SynchronousHandle(e.CurrentLength, e.TotalLength, e.ExpectedFinishTime, e.SpeedToShow);
        }

        /// <summary>
        /// Reports only results whose ResultType is Success. Code 0 goes out with no list, and
        /// other codes are passed through unchanged with the file list when e.Data holds one.
        /// </summary>
        private void OnDownLoadSubProjectOperateResultHandle(object sender, PmFileOperateResultArgs e)
        {
            if (e.ResultType == ResultType.Success)
            {
                List<SyncFileOperateResultModel> list = e.Data as List<SyncFileOperateResultModel>;
                if (e.OperateResult == 0)
                {
                    CloudResultHandle(0, null);
                }
                else
                {
                    if (list != null)
                        CloudResultHandle(e.OperateResult, list);
                    else
                        CloudResultHandle(e.OperateResult, null);
                }
            }
        }

        #region sso发布文件下载使用的函数
        /// <summary>
        /// 下载普通文件方法
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool DownloadFileFromSSO(CloudFileModel file, string fileName)
        {
            // Downloads a file addressed only by bucket and key, with no project or node ids, and
            // reuses the single-file progress and result handlers. No OperateId is generated here,
            // so pause, resume and cancel still target whatever operation was stored last.
            try
            {
                DownloadNormalFileOperateModel model = new DownloadNormalFileOperateModel();
                model.FileBucket = file.FileBucket;
                model.FileKey = file.FileKey;
                model.FileName = fileName;
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId, SoftId, ModuleId, AreaId, VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string downloadFile = CloudAccess.DownloadFileFromSSO(strModel, OnDownloadOperateProgressHandle, OnDownloadOperateResultHandle);

                DownloadFileResultModel result;
                if (!helper.ParseOperateResult(downloadFile, out result))
                {
                    return false;
                }

                return result.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.DownLoadFile Method" + ex);
                return false;
            }
        }
        #endregion

        #region 工程同步
        /// <summary>
        /// 工程同步
        /// </summary>
        /// <param name="isUpLoad"></param>
        /// <returns></returns>
        private bool CloudProjectSynchronous(bool isUpLoad)
        {
            // Builds an upload-only, locking sync request for the project at ProjectFilePath under
            // the static ProjectId. Progress and completion go through the two sync handlers. True
            // means the server accepted the request with code 0.
            try
            {
                if (IgnoreUploadFiles == null)
                    IgnoreUploadFiles = new List<string>();

                SyncSubProjectOperateModel model = new SyncSubProjectOperateModel();
                model.ProjectId = Guid.Parse(ProjectId);
                model.IsSyncLock = true;
                model.IsSyncDownload = false;
                model.IsSyncUpload = true;

                string subProjectFileExtension = GlobalClientObject.SubProjectConfig.GetSubProjectSoftConfigItem(SoftId).SubProjectFileExtension;
                // The configured extension is appended when missing: with extension .ext,
                // D:\p\Plant becomes D:\p\Plant.ext, while D:\p\Plant.ext is sent unchanged.
                if (!ProjectFilePath.EndsWith(subProjectFileExtension))
                {
                    model.SubProjectFileName = ProjectFilePath + subProjectFileExtension;
                }
                else
                {
                    model.SubProjectFileName = ProjectFilePath;
                }

                model.RevisionId = 0;

                if (VersionRemark != "")
                    model.RevisionRemark = VersionRemark;

                // The static list itself is assigned to the model, so entries added by callers
                // before this call are included in the request.
                model.IgnoreUploadFiles = IgnoreUploadFiles;

                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                string projectSyncResult = CloudAccess.SyncSubProject(strModel, OnProjectSyncOperateProgressHandle, OnProjectSyncOperateResultHandle);

                SyncSubProjectResultModel result;
                if (!helper.ParseOperateResult(projectSyncResult, out result))
                {
                    return false;
                }

                // The server-assigned operation id replaces OperateId, so pause, resume and cancel
                // apply to this sync from now on.
                OperateId = result.OpereateId;

                return result.OperateResult == 0;
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.CloudProjectSynchronous Method" + e);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 获取图纸码信息
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="subProjectId"></param>
        /// <returns></returns>
        public GetModelPinnResultModelList GetModelPinList(string projectId, string subProjectId)
        {
            // Requests the pin list for the given project and sub-project ids, passed as text
            // rather than parsed GUIDs; exceptions are logged and return null.
            try
            {
                SetModelPinOperateModel model = new SetModelPinOperateModel();
                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);
                model.ProjectId = projectId;
                model.SubProjectId = subProjectId;
                string strModel = helper.MakeEncryptOperateModel(model);

                string getPin = CloudAccess.GetModelPinList(strModel);
                GetModelPinnResultModelList result;
                // The parse result is ignored, so the method returns whatever ParseOperateResult
                // wrote to result, even when parsing failed.
                helper.ParseOperateResult(getPin, out result);

                return result;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.DownLoadProjectPhoto Method" + ex);
                return null;
            }
        }

        public bool UploadModelFile(string projectPath, string filePath, string projectId, FileOperateResultHandle resultHandle)
        {
            // Uploads one model file, reporting progress through the sync progress handler but
            // completion through the caller's resultHandle. OnProjectSyncOperateResultHandle does
            // not run for it, so NodeId and IsExsitModelFile are not refreshed. OperateId is not
            // set here.
            try
            {
                if (IgnoreUploadFiles == null)
                    IgnoreUploadFiles = new List<string>();

                UploadFileOperateModel model = new UploadFileOperateModel();
                model.ProjectId = Guid.Parse(projectId);
                model.FileType = eFileType.ModelFile;
                model.FileToUpload = filePath;
                model.SubProjectFilePath = projectPath;

                helper.FillOperateModel(model, UserTicket.Current.UserName, UserTicket.Current.UserId,SoftId ,ModuleId ,AreaId , VersionId);

                string strModel = helper.MakeEncryptOperateModel(model);

                // Returns true only when the reply parses and OperateResult is 0; the
                // short-circuit keeps result unread when parsing fails.
                string projectSyncResult = CloudAccess.UploadModelFile(strModel, OnProjectSyncOperateProgressHandle, resultHandle);

                UploadFileResultModel result;
                return helper.ParseOperateResult(projectSyncResult, out result) && result.OperateResult == 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudOperateClass), "Faild in CloudOperateClass.UploadModelFile Method" + ex);
                return false;
            }
        }

        #region 获取公有项目列表
        /// <summary>
        /// Returns the project list for the static SoftId and ModuleId as JSON text; a failed
        /// lookup serialises the empty list, giving "[]".
        /// </summary>
        public string GetProjectList()
        {
            List<ProjectModel> list = GetProjectList(SoftId, ModuleId);

            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// Builds a two-level tree with one node per project and its sub-projects as children. The
        /// value named projectId is actually the SubProjectId read from Synchronous.xml in
        /// filePath, and only the child with that id is enabled. Each project triggers its own
        /// GetSubProjectList call, so N projects cost N + 1 requests.
        /// </summary>
        public ObservableCollection<VOCloudProject> GetProjectObList(string filePath = "")
        {
            string projectId = GetSubProjectId(filePath);

            List<ProjectModel> list = GetProjectList(SoftId, ModuleId);

            ObservableCollection<VOCloudProject> cp = new ObservableCollection<VOCloudProject>();

            // Only the first project, i = 0, starts expanded; all later ones start collapsed.
            for (int i = 0; i < list.Count; i++)
            {
                VOCloudProject p = new VOCloudProject();
                p.Id = list[i].ProjectId.ToString();
                p.Text = list[i].ProjectName;

                p.AddTime = list[i].AddTime;

                p.Image = 1;
                p.Children = GetSubProjectObList(p.Id, projectId);
                // Project rows use fixed colours, height 30 and left margin 15; sub-project rows
                // use height 28 and left margin 30, which makes children appear indented.
                p.BackgroudColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c1d4e8"));
                p.ForegroudColor = new SolidColorBrush(((Color)ColorConverter.ConvertFromString("#000000")));
                p.ItemTextMargin = new Thickness { Left = 15, Top = 8 };
                p.ItemHeight = 30;
                if (i == 0)
                {
                    p.IsExpanded = true;
                }
                else
                {
                    p.IsExpanded = false;
                }

                p.Enabled = true;

                cp.Add(p);
            }
            return cp;
        }

        /// <summary>
        /// Converts the sub-projects of one project into child tree nodes, recording projectId as
        /// ParentId on each.
        /// </summary>
        public ObservableCollection<VOCloudProject> GetSubProjectObList(string projectId, string projectIdCur)
        {
            List<SubProjectModel> list = GetSubProjectList(projectId, SoftId, ModuleId);

            ObservableCollection<VOCloudProject> cp = new ObservableCollection<VOCloudProject>();

            foreach (SubProjectModel item in list)
            {
                VOCloudProject p = new VOCloudProject();
                p.Id = item.SubProjectId.ToString();
                p.Text = item.SubProjectName;
                p.ParentId = projectId;

                p.BackgroudColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
                p.ForegroudColor = new SolidColorBrush(((Color)ColorConverter.ConvertFromString("#000000")));
                p.ItemTextMargin = new Thickness { Left = 30, Top = 8 };
                p.ItemHeight = 28;
                p.Image = 2;
                // Enabled only on an exact text match with projectIdCur; with an empty filePath
                // upstream, projectIdCur is empty, so a child is enabled only if its id text is
                // also empty.
                p.Enabled = (p.Id == projectIdCur);
                cp.Add(p);
            }
            return cp;
        }
        #endregion

        /// <summary>
        /// The boolean from CloudProjectSynchronous is dropped, so callers learn the outcome only
        /// through CloudResultHandle; ProjectId and ProjectFilePath must be set beforehand.
        /// </summary>
        public void ProjectSynchronous(bool isUpLoad)
        {
            CloudProjectSynchronous(isUpLoad);
        }

    }
}
