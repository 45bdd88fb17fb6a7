using Newtonsoft.Json;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Common.Extension;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;

namespace VeldeVo.CloudAccess
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM clients reach
    /// these members only through the implemented interfaces such as ICloudAccess. Callback-taking
    /// operations come in pairs: the long overload turns raw addresses into delegates and forwards
    /// to the delegate overload, which does all the work.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CloudAccess : CloudApi, ICloudAccess, IModelPin, IModelReuse
    {
        #region ICloudAccess 实现
        /// <summary>
        /// 构造
        /// </summary>
        public CloudAccess()
        {
            PmLog.Instance.Debug(this.GetType(), "Create CloudAccess Object in constructor of CloudAccess");
            // Session lives on the static GlobalClientObject, so creating a second CloudAccess
            // replaces the session that every instance sees; the login methods below read
            // CurrentLoginUser from whichever session is installed at that moment.
            GlobalClientObject.Session = new VeldeVo.CloudClient.Model.Session();
        }

        /// <summary>
        /// 初始化插件动态库.
        /// </summary>     
        /// <param name="param">参数配置文件路径</param>
        public void InitData(string param)
        {
            PmLog.Instance.Debug(this.GetType(), "Invoke InitData{0} of CloudAccess", param);
            // The configuration file path is only recorded through the base class here; nothing in
            // this class reads the file, so its effect depends on how the base class later uses
            // the path.
            this.SetConfigFileName(param);
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <returns></returns>
        public string LogIn(string param)
        {
            // Each of the login fields is copied one-to-one into the client LoginModel. After the
            // call, the failure branch reads OperateResult and LoginResultMessage from that same
            // loginModel, so those values are whatever UserBll.Login left on it.
            LogInOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                // A failed parse returns before any login attempt, with empty user fields, soft id
                // 0 and no payload, so the caller gets only the InvalidParameter code.
                return this.MakeEncryptGeneralResult<LogInResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            VeldeVo.CloudClient.Model.LoginModel loginModel = new VeldeVo.CloudClient.Model.LoginModel()
            {
                UserName = operateModel.UserName,
                Pwd = operateModel.Pwd,
                SoftId = operateModel.SoftId,
                AreaId = operateModel.AreaId,
                ModuleId = operateModel.ModuleId
            };

            // userId stays empty unless login succeeds, so a failed result echoes the requested
            // user name but carries no user GUID.
            string userId = string.Empty;

            LogInResultModel resultModel = new LogInResultModel();

            if (UserBll.Instance.Login(loginModel))
            {
                // Background work starts only on success and before the session user is read;
                // LogOut undoes this in reverse order by stopping the work before UserBll.Logout.
                this.RunBackgroundWork();//后台工作线程开启

                resultModel.TrueName = GlobalClientObject.Session.CurrentLoginUser.UserTrueName;
                // The session user is read as mCloudUser for the picture URL and the GUID; the
                // as-cast yields null for any other user type, so this branch depends on the login
                // having installed an mCloudUser.
                resultModel.UserPicUrl = (GlobalClientObject.Session.CurrentLoginUser as mCloudUser).picUrl;
                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
                userId = (GlobalClientObject.Session.CurrentLoginUser as mCloudUser).UserGuid;
            }
            else
            {
                // Unlike LoginToSSO, the failure code is the one the business layer left on
                // loginModel, so callers can tell login errors apart instead of always receiving
                // one fixed code.
                resultModel.OperateResult = loginModel.OperateResult;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, loginModel.LoginResultMessage);
            }

            // The response pairs the requested user name with the session user's GUID and the
            // request's soft id, whichever branch ran.
            return this.MakeEncryptGeneralResult(operateModel.UserName, userId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        /// 发送SSOToken到SSO服务器登录
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <returns></returns>
        public string LoginToSSO(string param)
        {
            LogInOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                // Same early exit as LogIn: no user data, soft id 0 and only the InvalidParameter
                // code.
                return this.MakeEncryptGeneralResult<LogInResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            VeldeVo.CloudClient.Model.LoginModel loginModel = new VeldeVo.CloudClient.Model.LoginModel()
            {
                UserName = operateModel.UserName,
                Pwd = operateModel.Pwd,
                SoftId = operateModel.SoftId,
                AreaId = operateModel.AreaId,
                ModuleId = operateModel.ModuleId
            };

            string userId = string.Empty;

            LogInResultModel resultModel = new LogInResultModel();

            // The success path matches LogIn, including starting background work; only the
            // business call and the failure code differ.
            if (UserBll.Instance.LoginToSSO(loginModel))
            {

                this.RunBackgroundWork();//后台工作线程开启

                resultModel.TrueName = GlobalClientObject.Session.CurrentLoginUser.UserTrueName;
                resultModel.UserPicUrl = (GlobalClientObject.Session.CurrentLoginUser as mCloudUser).picUrl;
                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
                userId = (GlobalClientObject.Session.CurrentLoginUser as mCloudUser).UserGuid;
            }
            else
            {
                // Any SSO failure maps to LoginSSOFailed; the business layer's own reason survives
                // only as text, through LoginResultMessage passed to OperateResultDescription.
                resultModel.OperateResult = (int)ErrorInfoCode.LoginSSOFailed;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, loginModel.LoginResultMessage);
            }

            return MakeEncryptGeneralResult(operateModel.UserName, userId, operateModel.SoftId, resultModel);
        }
        /// <summary>
        /// 获取SSO票据
        /// </summary>
        /// <param name="param">Json格式的参数字符串</param>
        /// <returns></returns>
        public string GetSSOTicket(string param)
        {
            SSOTicketOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                return this.MakeEncryptGeneralResult<GetSSOTicketResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetSSOTicketResultModel resultModel = new GetSSOTicketResultModel();
            // The ticket string from UserApiAgency is stored unchecked; OperateResult is never set
            // here, so it keeps the result model's default value whether or not a ticket came
            // back.
            resultModel.SSOTicket = UserApiAgency.GetSSOTicket(operateModel.SSOToken, operateModel.SoftId);

            return MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        /// 验证SSO票据是否有效
        /// </summary>
        /// <param name="param">Json格式的参数字符串</param>
        /// <returns></returns>
        public string CheckSSOTicket(string param)
        {
            SSOTicketOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                return this.MakeEncryptGeneralResult<CheckSSOTicketResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            CheckSSOTicketResultModel resultModel = new CheckSSOTicketResultModel();
            // IsValid holds the agency's answer; as in GetSSOTicket, OperateResult stays at the
            // model default, so validity is read from IsValid and not from the result code.
            resultModel.IsValid = UserApiAgency.CheckSSOTicket(operateModel.SSOTicket, operateModel.SoftId);

            return MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void LogOut(string param)
        {
            // param is not read. Background work is stopped before UserBll.Logout, the reverse of
            // the order LogIn uses.
            this.StopBackgroundWork();//后台工作线程停止
            UserBll.Instance.Logout();
        }

        /// <summary>
        ///     转换进度回调
        /// </summary>
        /// <param name="progressHandle">进度回调地址</param>
        /// <returns></returns>
        private FileOperateProgressHandle ConvertToProgressHandle(long progressHandle)
        {
            FileOperateProgressHandle converProgreeHandle = null;

            // Zero means the caller passed no callback, and null is returned instead of a
            // delegate. Any other value is wrapped by Marshal.GetDelegateForFunctionPointer so the
            // task manager can invoke the native function as a FileOperateProgressHandle. The long
            // goes through new IntPtr(long), which throws OverflowException in a 32-bit process
            // when the value does not fit in 32 bits.
            if (progressHandle != 0)
            {
                converProgreeHandle =
                    (FileOperateProgressHandle)
                        Marshal.GetDelegateForFunctionPointer(
                            new IntPtr(progressHandle),
                            typeof(FileOperateProgressHandle));
            }
            return converProgreeHandle;
        }

        /// <summary>
        ///     转换结果回调
        /// </summary>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        private FileOperateResultHandle ConverToResultHandle(long resultHandle)
        {
            FileOperateResultHandle converResultHandle = null;
            // Same conversion for the result callback: 0 gives null, and any other address is
            // wrapped as a FileOperateResultHandle. GetDelegateForFunctionPointer does not check
            // the native signature, so the function must already match the delegate.
            if (resultHandle != 0)
            {
                converResultHandle =
                    (FileOperateResultHandle)
                        Marshal.GetDelegateForFunctionPointer(
                            new IntPtr(resultHandle),
                            typeof(FileOperateResultHandle));
            }

            return converResultHandle;
        }

        /// <summary>
        ///     转换未授权事件
        /// </summary>
        /// <param name="unauthorizedEvent"></param>
        /// <returns></returns>
        private EventHandler ConverToEventHandle(long unauthorizedEvent)
        {
            EventHandler converEventhandle = null;
            // The unauthorized callback is wrapped as a plain EventHandler, so the native function
            // is invoked with EventHandler's sender and EventArgs parameters; 0 gives null, which
            // SetUnauthorizedEvent then adds or removes.
            if (unauthorizedEvent != 0)
            {
                converEventhandle =
                    (EventHandler)
                    Marshal.GetDelegateForFunctionPointer(
                        new IntPtr(unauthorizedEvent),
                        typeof(EventHandler));
            }

            return converEventhandle;
        }


        /// <summary>
        /// 上传Pbim文件到云平台,并获取云点OperateId
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调死址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        /// <remarks>使用C#开发,请使用UploadFile(string,FileOperateProgressHandle,FileOperateResultHandle)</remarks>
        public string UploadFileToSSO(string param, long progressHandle, long resultHandle)
        {
            // All long overloads follow this pattern: convert both addresses, with 0 becoming
            // null, then forward to the delegate overload, which parses param and builds the
            // returned string unchanged.
            FileOperateProgressHandle progressCallback = this.ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = this.ConverToResultHandle(resultHandle);

            return this.UploadFileToSSO(param, progressCallback, resultCallback);

        }


        /// <summary>
        /// 上传Pbim文件到云平台,并获取云点OperateId
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调死址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        public string UploadFileToSSO(string param, FileOperateProgressHandle progressHandle, FileOperateResultHandle resultHandle)
        {
            UploadNormalFileOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in UploadFileToSSO");
                return this.MakeEncryptGeneralResult<UploadFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }
            // This flag is set on the shared FileServerManager and nothing in this class clears
            // it, so once any UploadFileToSSO call has run, it stays set for later transfers as
            // far as this class is concerned.
            VeldeVo.TorroRel.GlobalFileManObject.FileServerManager.IsUploadPBIMJsonFile = true;

            // Both SSO methods make these two configuration calls on shared objects before
            // building their task; UploadFile and DownloadFile skip them and run with whatever
            // configuration those objects already hold.
            VeldeVo.TorroRel.GlobalFileManObject.FileServerManager.SetFileServerManagerUrlWithoutAu();//生产环境需要进行访问控制
            VeldeVo.TorroRel.PmsFileOperate.SetControllerWithoutAu();
            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // The OperateId is a fresh Guid string made here and nowhere stored by this class; the
            // caller receives it in the result and needs it for Stop, Start or Cancel, and both
            // callbacks travel inside the args.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = Guid.NewGuid().ToString(),
                IsZip = operateModel.IsZip,
                IsHide = true,//隐藏进度条
                Direction = FileOperateType.Upload,
                BussinessType = TaskOperateType.NormalFS,
                SoftId = operateModel.SoftId,
                FileName = operateModel.FileName,
                ProgressHandle = progressHandle,
                ResultHandle = resultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.MobileUploadOther
            };
            // After the args are handed to UploadFileToServer the method returns args.OperateId at
            // once; the return value says nothing about how the transfer itself ends, which is
            // left to resultHandle.
            taskManager.UploadFileToServer(args);//上传及zip文件到服务器 (点击统一调用)
            return this.MakeEncryptGeneralResult<UploadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, args.OperateId);
        }

        /// <summary>
        /// 从云平台下载文件,并获取云点OperateId
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调死址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        /// <remarks>使用C#开发,请使用FileOperateProgressHandle和FileOperateResultHandle</remarks>
        public string DownloadFileFromSSO(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload below.
            FileOperateProgressHandle progressCallback = this.ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = this.ConverToResultHandle(resultHandle);
            return this.DownloadFileFromSSO(param, progressCallback, resultCallback);
        }

        /// <summary>
        /// 从云平台下载文件,并获取云点OperateId
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调死址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        public string DownloadFileFromSSO(string param, FileOperateProgressHandle progressHandle,
            FileOperateResultHandle resultHandle)
        {
            DownloadNormalFileOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DownloadFileFromSSO");
                return this.MakeEncryptGeneralResult<DownloadFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // Same shared configuration calls as UploadFileToSSO, but IsUploadPBIMJsonFile is not
            // touched, so it keeps whatever value an earlier upload left.
            VeldeVo.TorroRel.GlobalFileManObject.FileServerManager.SetFileServerManagerUrlWithoutAu();//生产环境需要进行访问控制
            VeldeVo.TorroRel.PmsFileOperate.SetControllerWithoutAu();
            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // Only FileBucket, FileKey and FileName identify the file here; no project,
            // sub-project or node ids are set, unlike DownloadFile, and the progress bar is hidden
            // as in the upload.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = Guid.NewGuid().ToString(),//初始化
                IsZip = operateModel.IsZip,
                IsHide = true,//隐藏进度条
                Direction = FileOperateType.Download,
                BussinessType = TaskOperateType.NormalFS,
                SoftId = operateModel.SoftId,
                FileName = operateModel.FileName,
                FileBucket = operateModel.FileBucket,
                FileKey = operateModel.FileKey,
                ProgressHandle = progressHandle,
                ResultHandle = resultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.MobileUploadOther
            };

            taskManager.DownloadFileFromServer(args);
            return this.MakeEncryptGeneralResult<DownloadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, args.OperateId);
        }

        /// <summary>
        /// 上传云平台文件(图纸等)
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="fileOperateProgressHandle">进度回调地址</param>
        /// <param name="fileOperateResultHandle">结果回调地址</param>
        /// <returns></returns>
        /// <remarks>使用C#开发,请使用FileOperateProgressHandle和FileOperateResultHandle</remarks>
        public string UploadFile(string param, FileOperateProgressHandle fileOperateProgressHandle,
            FileOperateResultHandle fileOperateResultHandle)
        {
            UploadFileOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in UploadFile");
                return this.MakeEncryptGeneralResult<UploadFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // Logs the local file, base directory, file type and sub-project before any task
            // exists, so a failure inside the task manager can be matched to the request.
            PmLog.Instance.Debug(typeof(CloudAccess), "Invoke UploadFile,FileName:{0},SubProjectFilePath:{1},FileType:{2},SubProjectId:{3}",
                operateModel.FileToUpload, operateModel.SubProjectFilePath, operateModel.FileType, operateModel.SubProjectId);

            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // The chained assignment writes one new Guid into both args.OperateId and
            // operateModel.OperateId, and the return uses the model's copy. All sync and silent
            // flags are cleared, making this a single NormalFile upload placed as FileInSubProject
            // under ParentNodeId, with SubProjectFilePath as the task's base directory.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = operateModel.OperateId = Guid.NewGuid().ToString(),
                IsSyncLock = false,
                IsSyncDownload = false,
                IsSyncUpload = false,
                IsResultDownload = false,
                IsSilentDownload = false,

                IsUploadTmpFileMake = false,
                Direction = FileOperateType.Upload,
                BussinessType = TaskOperateType.NormalFile,
                SoftId = operateModel.SoftId,
                FileType = operateModel.FileType,
                ProjectId = operateModel.ProjectId,
                Data = operateModel.Data,
                RevisionId = operateModel.FileNodeRevisionId ?? 0,
                ParentNodeId = operateModel.ParentNodeId,
                SubProjectId = operateModel.SubProjectId,
                NodeType = eNodeType.FileInSubProject,
                NodeId = operateModel.NodeId,
                FileName = operateModel.FileToUpload,
                OperateTaskBaseDirectory = operateModel.SubProjectFilePath,
                ProgressHandle = fileOperateProgressHandle,
                ResultHandle = fileOperateResultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.NativePlugin
            };

            // A missing FileNodeRevisionId was sent as revision 0 through the ?? 0 in the
            // initializer; the method returns as soon as UploadFileToServer returns.
            taskManager.UploadFileToServer(args);
            return this.MakeEncryptGeneralResult<UploadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, operateModel.OperateId);
        }

        /// <summary>
        /// 上传云平台文件(图纸等)
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调地址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        /// <remarks>使用VBA/LISP开发,请使用long</remarks>
        public string UploadFile(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload above.
            FileOperateProgressHandle progressCallback = ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.UploadFile(param, progressCallback, resultCallback);
        }

        /// <summary>
        /// 下载云平台文件(图纸等)
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="fileOperateProgressHandle">进度回调地址</param>
        /// <param name="fileOperateResultHandle">结果回调地址</param>
        /// <returns></returns>
        /// <remarks>使用C#开发,请使用FileOperateProgressHandle和FileOperateResultHandle</remarks>
        public string DownloadFile(string param, FileOperateProgressHandle fileOperateProgressHandle,
            FileOperateResultHandle fileOperateResultHandle)
        {
            DownloadFileOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DownloadFile");
                return this.MakeEncryptGeneralResult<DownloadFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // IsZip arrives as an integer and only exactly 1 turns it on, so 0, 2 or -1 all give
            // false. IsCheckMd5 comes from the request's CheckMd5, together with both Md5 values,
            // so verification settings are the caller's.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = operateModel.OperateId = Guid.NewGuid().ToString(),
                IsZip = operateModel.IsZip == 1,
                Direction = FileOperateType.Download,
                BussinessType = TaskOperateType.NormalFS,
                SoftId = operateModel.SoftId,


                ParentNodeId = operateModel.ParentNodeId,
                SubProjectId = operateModel.SubProjectId,

                NodeId = operateModel.NodeId,
                Data = operateModel.Data,

                FileName = operateModel.FileToDownload,
                FileBucket = operateModel.Filebucket,
                FileKey = operateModel.FileKey,
                FileMd5 = operateModel.FileMd5,
                ZipFileMd5 = operateModel.ZipFileMd5,
                IsCheckMd5 = operateModel.CheckMd5,

                ProgressHandle = fileOperateProgressHandle,
                ResultHandle = fileOperateResultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.NativePlugin
            };

            // Returns operateModel.OperateId, the same Guid placed in args, so the callbacks and
            // the returned id match.
            taskManager.DownloadFileFromServer(args);
            return this.MakeEncryptGeneralResult<DownloadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, operateModel.OperateId);
        }

        /// <summary>
        /// 下载云平台文件(图纸等)
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调地址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <returns></returns>
        /// <remarks>使用VBA/LISP开发,请使用long</remarks>
        public string DownloadFile(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload above.
            FileOperateProgressHandle progressCallback = ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.DownloadFile(param, progressCallback, resultCallback);
        }

        /// <summary>
        ///     下载一个分包
        /// </summary>
        /// <param name="param">
        ///     Json类
        /// </param>
        /// <param name="fileOperateProgressHandle">进度回调</param>
        /// <param name="fileOperateResultHandle">结果回调</param>
        public string DownloadSubProject(string param, FileOperateProgressHandle fileOperateProgressHandle,
            FileOperateResultHandle fileOperateResultHandle)
        {
            DownloadSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DownloadSubProject");
                return this.MakeEncryptGeneralResult<DownloadSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // The sub-project at RevisionId is requested through the task manager's
            // DownloadSubProject. The request's DownloadPath travels as FileName, Md5 checking is
            // switched off, and the request's IngoreFileTypes become IgnoreDownloadFileTypes.
            FileOperateTaskArgs args = new FileOperateTaskArgs


            {
                OperateId = operateModel.OperateId = Guid.NewGuid().ToString(),
                RevisionId = operateModel.RevisionId,
                SoftId = operateModel.SoftId,
                ProjectId = operateModel.ProjectId,
                SubProjectId = operateModel.SubProjectId,
                ResultHandle = fileOperateResultHandle,
                ProgressHandle = fileOperateProgressHandle,
                IsCheckMd5 = false,
                FileName = operateModel.DownloadPath,
                IgnoreDownloadFileTypes = operateModel.IngoreFileTypes,
                Direction = FileOperateType.Download,
                BussinessType = TaskOperateType.SubProject,
                OperateOwnerType = FileTaskOperateOwnerType.NativePlugin
            };
            taskManager.DownloadSubProject(args);
            return this.MakeEncryptGeneralResult<DownloadSubProjectResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, operateModel.OperateId);
        }

        /// <summary>
        ///     下载一个分包
        /// </summary>
        /// <param name="param">json类</param>
        /// <param name="progressHandle">进度回调</param>
        /// <param name="resultHandle">结果回调</param>
        public string DownloadSubProject(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload above.
            FileOperateProgressHandle progressCallback = ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.DownloadSubProject(param, progressCallback, resultCallback);
        }

        /// <summary>
        ///     下载分包图片
        /// </summary>
        /// <param name="param">json类</param>
        /// <param name="fileOperateProgressHandle">进度回调</param>
        /// <param name="fileOperateResultHandle">结果回调</param>
        public string DownloadSubProjectImage(string param, FileOperateProgressHandle fileOperateProgressHandle,
            FileOperateResultHandle fileOperateResultHandle)
        {
            DownloadSubProjectImageOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DownloadSubProjectImage");
                return this.MakeEncryptGeneralResult<DownloadSubProjectImageResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // Only the first image-type file returned for the sub-project is used. Any others are
            // ignored, and when none exist the call ends with NoImageFile and no task is created.
            mNodeExt imageFile = NodeBll.Instance.GetSubProjectFiles(operateModel.SubProjectId, operateModel.ProjectId,
                    null, (int)eFileType.Img).FirstOrDefault();

            if (null == imageFile)
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "No ImageFile in DownloadSubProjectImage");
                return this.MakeEncryptGeneralResult<DownloadSubProjectImageResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, "", (int)ErrorInfoCode.NoImageFile);
            }

            string localFile;

            // FilePath comes from the server node: when present, the file lands in that sub-folder
            // of DownloadPath, otherwise directly in DownloadPath. Example: DownloadPath C:\dl,
            // FilePath img and FileName a.png give C:\dl\img\a.png, and an empty FilePath gives
            // C:\dl\a.png.
            if (!string.IsNullOrWhiteSpace(imageFile.FilePath))
            {
                localFile = Path.Combine(operateModel.DownloadPath, imageFile.FilePath, imageFile.FileName);
            }
            else
            {
                localFile = Path.Combine(operateModel.DownloadPath, imageFile.FileName);
            }

            // Path.Combine drops the earlier parts when a later part is rooted, and .. segments
            // can climb upward, so server-supplied FilePath or FileName values could point outside
            // DownloadPath; such paths end with InvalidParameter before any task exists.
            if (!IsPathUnderDirectory(operateModel.DownloadPath, localFile))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "ImageFile path outside DownloadPath in DownloadSubProjectImage");
                return this.MakeEncryptGeneralResult<DownloadSubProjectImageResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, "", (int)ErrorInfoCode.InvalidParameter);
            }


            DownloadSubProjectImageResultModel resultModel = new DownloadSubProjectImageResultModel();
            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // One new Guid is written into both args and resultModel.OpereateId, and Data also
            // carries localFile into the task. ImageFileName and Success are set right after
            // DownloadFileFromServer returns, without checking that localFile exists.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = resultModel.OpereateId = Guid.NewGuid().ToString(),
                IsZip = false,
                SoftId = operateModel.SoftId,
                ProjectId = operateModel.ProjectId,
                SubProjectId = operateModel.SubProjectId,
                FileName = localFile,
                FileBucket = imageFile.FileBucket,
                FileKey = imageFile.FileKey,
                FileMd5 = imageFile.FileMd5,
                BussinessType = TaskOperateType.NormalFS,
                ResultHandle = fileOperateResultHandle,
                ProgressHandle = fileOperateProgressHandle,
                IsCheckMd5 = false,
                Direction = FileOperateType.Download,
                Data = localFile,
                OperateOwnerType = FileTaskOperateOwnerType.NativePlugin
            };

            taskManager.DownloadFileFromServer(args);
            resultModel.ImageFileName = localFile;
            resultModel.OperateResult = (int)ErrorInfoCode.Success;
            return this.MakeEncryptGeneralResult<DownloadSubProjectImageResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     判断路径是否位于指定目录之下
        /// </summary>
        /// <param name="baseDirectory">基础目录</param>
        /// <param name="path">待判断路径</param>
        /// <returns></returns>
        private static bool IsPathUnderDirectory(string baseDirectory, string path)
        {
            try
            {
                // A null or empty base is treated as ".", the current directory. GetFullPath
                // normalises both sides, so .. segments are resolved before the comparison.
                string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
                // The trailing separator makes the prefix test match whole folder names. Without
                // it, base C:\dl would accept C:\dl2\x.png, because that string starts with C:\dl.
                // The same rule means a path equal to the base itself, C:\dl, is rejected, since
                // it lacks the trailing separator.
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFull += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(path);
                // The comparison ignores case, so C:\DL\a.png passes for base c:\dl. Any exception
                // from GetFullPath, for example on illegal path characters, makes the path count
                // as outside.
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///     下载分包图片
        /// </summary>
        /// <param name="param">json类</param>
        /// <param name="progressHandle">进度回调</param>
        /// <param name="resultHandle">结果回调</param>
        public string DownloadSubProjectImage(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload above.
            FileOperateProgressHandle progressCallback = ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.DownloadSubProjectImage(param, progressCallback, resultCallback);
        }

        /// <summary>
        ///     删除云点上的文件
        /// </summary>
        /// <param name="param">json参数</param>
        /// <param name="fileOperateResultHandle">结果回调函数</param>
        public string DeleteFile(string param, FileOperateResultHandle fileOperateResultHandle)
        {
            DeleteFileOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DeleteFile");
                return this.MakeEncryptGeneralResult<DeleteFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // A delete task carries only a result callback, no progress one. The target is given
            // by node, parent node, sub-project, bucket and key from the request, as a NormalFile
            // task with Direction Delete.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = operateModel.OperateId = Guid.NewGuid().ToString(),
                BussinessType = TaskOperateType.NormalFile,
                Direction = FileOperateType.Delete,
                SoftId = operateModel.SoftId,
                ParentNodeId = operateModel.ParentNodeId,
                SubProjectId = operateModel.SubProjectId,
                NodeId = operateModel.NodeId,
                FileBucket = operateModel.Filebucket,
                FileKey = operateModel.FileKey,
                ResultHandle = fileOperateResultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.NativePlugin
            };

            taskManager.DeleteFileFromServer(args);
            return this.MakeEncryptGeneralResult<DeleteFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, operateModel.OperateId);
        }

        /// <summary>
        ///     删除云点上的文件
        /// </summary>
        /// <param name="param">json参数</param>
        /// <param name="resultHandle">结果回调函数</param>
        public string DeleteFile(string param, long resultHandle)
        {
            // Only the result address is converted, since deletion takes no progress callback; 0
            // gives a null callback.
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.DeleteFile(param, resultCallback);
        }

        /// <summary>
        ///     获取工程列表信息
        /// </summary>
        /// <param name="param">
        ///     获取工程列表参数结构体
        /// </param>
        public string GetProjectListInfo(string param)
        {
            GetProjectListInfoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetProjectListInfo");
                return this.MakeEncryptGeneralResult<GetProjectListInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetProjectListInfoResultModel resultModel = new GetProjectListInfoResultModel();

            // GetProjectList runs before the try block, so an exception it throws leaves this
            // method instead of becoming OtherException. Inside the try, a null list throws in
            // foreach and is reported as OtherException with the exception message.
            List<mClientProjectExt> projectList = ProjectBll.Instance.GetProjectList(operateModel.SoftId);
            try
            {
                resultModel.ProjectList = new List<ProjectModel>();
                foreach (var item in projectList)
                {
                    ProjectModel projTemp = new ProjectModel()
                    {
                        ProjectName = item.ProjectName,
                        ProjectSite = item.ProjectSite,
                        ProjectCost = item.ProjectCost,
                        CoveredArea = item.CoveredArea,
                        DevelopmentOrganization = item.DevelopmentOrganization,
                        DesignOrganization = item.DesignOrganization,
                        ConstructionOrganization = item.ConstructionOrganization,
                        StartingDate = item.StartingDate,
                        CompletionDate = item.CompletionDate,
                        Remark = item.Remark,
                        AddUser = item.AddUser
                    };

                    // Nullable id and time are copied only when present; a missing ProjectID or
                    // AddTime leaves the field at its default, which the caller cannot tell apart
                    // from a real default value.
                    if (item.ProjectID.HasValue)
                    {
                        projTemp.ProjectId = item.ProjectID.Value;
                    }

                    if (item.AddTime.HasValue)
                    {
                        projTemp.AddTime = item.AddTime.Value;
                    }

                    resultModel.ProjectList.Add(projTemp);
                }
                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
            }
            catch (Exception ex)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in GetProjectListInfo with info:{0}", ex);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     获取分包列表信息
        /// </summary>
        /// <param name="param">
        ///     获取工程列表参数结构体
        /// </param>
        public string GetSubProjectListInfo(string param)
        {
            GetSubProjectListInfoOperateModel model;
            if (!this.ParseOperateParam(param, out model))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectListInfo");
                return this.MakeEncryptGeneralResult<GetSubProjectListInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }
            GetSubProjectListInfoResultModel resultModel = new GetSubProjectListInfoResultModel();
            // The failure and empty-data exits below report empty user fields and soft id 0, while
            // the success path echoes the request's user name, user id and soft id.
            mResult<mClientSubProjectExt> result = ProjectBll.Instance.GetProjectFile(model.ProjectId, model.SoftId);
            if (result.Success == true)
            {
                List<mClientSubProjectExt> res = result.Items?.ToList();


                // A null and an empty Items list both give DataIsNull. This test runs on the
                // unfiltered list, so when every item is filtered out below, the method still
                // returns Success with an empty SubProjectModelList.
                if (res == null || res?.Count == 0)
                {
                    PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectListInfo   无数据");
                    return this.MakeEncryptGeneralResult<GetSubProjectListInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.DataIsNull);
                }

                List<mClientSubProjectExt> subProjectList = null;
                //虚拟分包需要特殊处理，AI和电气通用
                if (model.SoftId == 129)
                {
                    // Soft id 129 is matched against app ids 123 and 128 instead of its own id.
                    // Example: items with AppId 123, 128 and 129 under SoftId 129 keep only the
                    // first two, while under SoftId 128 only the 128 item is kept.
                    subProjectList = res.Where(x => x.AppId == 123 || x.AppId == 128).ToList();
                }
                else
                {
                    subProjectList = res.Where(x => x.AppId == model.SoftId).ToList();
                }

                resultModel.SubProjectModelList = new List<SubProjectModel>();
                if (subProjectList.Count > 0)
                {
                    foreach (mClientSubProjectExt t in subProjectList)
                    {
                        SubProjectModel subProjectModel = new SubProjectModel();
                        // Each nullable Guid is copied only when present, and node ids only when
                        // SubProjectNode exists: its ParentID becomes ProjectNodeId and its NodeID
                        // becomes SubProjectNodeId, and absent values leave the model's defaults.
                        if (t.ProjectId != null)
                        {
                            subProjectModel.ProjectId = (Guid)t.ProjectId;
                        }

                        if (t.SubProjectNode != null)
                        {
                            if (t.SubProjectNode.ParentID != null)
                            {
                                subProjectModel.ProjectNodeId = (Guid)t.SubProjectNode.ParentID;
                            }
                            if (t.SubProjectNode.NodeID != null)
                            {
                                subProjectModel.SubProjectNodeId = (Guid)t.SubProjectNode.NodeID;
                            }
                        }

                        if (t.SubProjectId != null)
                        {
                            subProjectModel.SubProjectId = (Guid)t.SubProjectId;
                        }
                        subProjectModel.SubProjectName = t.SubProjectName;
                        resultModel.SubProjectModelList.Add(subProjectModel);
                    }
                }

                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
            }
            else
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectListInfo   获取数据不成功 " + result.Msg);
                return this.MakeEncryptGeneralResult<GetSubProjectListInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.GetDataFailed);
            }

            return this.MakeEncryptGeneralResult(model.UserName, model.UserId, model.SoftId, resultModel);
        }

        /// <summary>
        ///     获取分包基本信息
        /// </summary>
        /// <param name="param">Json类</param>
        public string GetSubProjectInfo(string param)
        {
            GetSubProjectInfoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectInfo");
                return this.MakeEncryptGeneralResult<GetSubProjectInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }
            var tmpResultModel = new GetSubProjectInfoResultModel();

            // result?.Item covers a null result object as well as a null Item; both fall into the
            // else branch, which reports OtherCloudException with the server message when there is
            // one.
            mResult<mSubProjectExt> result = SubProjectBll.Instance.Get(operateModel.SubProjectId);

            mSubProjectExt model = result?.Item;

            if (null != model)
            {
                if (null != model.SubProjectNode && model.SubProjectNode.NodeID.HasValue)
                {
                    tmpResultModel.SubProjectNodeId = model.SubProjectNode.NodeID.Value;
                }
                tmpResultModel.SubProjectName = model.SubProjectName;
                if (model.SubProjectRevision.SubProjectRevisionId.HasValue)
                {
                    tmpResultModel.LatestRevision = model.SubProjectRevision.SubProjectRevisionId.Value;
                }
                tmpResultModel.RevisionRemark = model.SubProjectRevision.Remark;
                tmpResultModel.LastUpdateUserName = model.UpdateUser;
                if (model.UpdateTime.HasValue)
                {
                    tmpResultModel.LastUpdateTime = model.UpdateTime.Value;
                }

                // When a lock holder is recorded, its id is placed in the result's UserId.
                // LockTime below reuses UpdateTime, the same value reported as LastUpdateTime.
                if (model.LockUser.HasValue)
                {
                    tmpResultModel.UserId = model.LockUser.Value.ToString();
                }

                tmpResultModel.SubProjectLockInfo = new SubProjectLockInfoModel();
                if (model.LockState != null)
                {
                    // LockState is cast straight to SubProjectLockState, so a server number
                    // outside the enum's named values still casts without error and yields an
                    // unnamed enum value.
                    tmpResultModel.SubProjectLockInfo.LockState = (SubProjectLockState)model.LockState.Value;
                }
                tmpResultModel.SubProjectLockInfo.LockUserName = model.LockUserTrueName;
                if (model.UpdateTime.HasValue)
                {
                    tmpResultModel.SubProjectLockInfo.LockTime = model.UpdateTime.Value;
                }
                tmpResultModel.OperateResult = (int)ErrorInfoCode.Success;
                tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult);
            }
            else
            {
                tmpResultModel.OperateResult = (int)ErrorInfoCode.OtherCloudException;
                tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult, result?.Msg);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, tmpResultModel);
        }

        /// <summary>
        ///     获取版本信息
        /// </summary>
        /// <param name="param"></param>
        public string GetSubProjectRevision(string param)
        {
            GetSubProjectRevisionOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectRevision");
                return this.MakeEncryptGeneralResult<GetSubProjectRevisionResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetSubProjectRevisionResultModel resultModel = new GetSubProjectRevisionResultModel();
            // GetEntity takes only the sub-project id, so which revision comes back is decided by
            // SubProjectRevisionBll; a null answer gives OtherCloudException with an empty detail
            // message.
            mClientSubProjectRevisionExt revision = SubProjectRevisionBll.Instance.GetEntity(operateModel.SubProjectId);
            if (null != revision)
            {
                resultModel.RevisionData = ConvertSubProjectRevesionToModel(revision);

                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
            }
            else
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherCloudException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, "");
                PmLog.Instance.Warn(typeof(CloudAccess), "Failed in GetSubProjectRevision with resultMsg:{0}", resultModel.ResultMsg);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     获取版本列表
        /// </summary>
        /// <param name="param"></param>
        public string GetSubProjectRevisionList(string param)
        {
            GetSubProjectRevisionListOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectRevisionList");
                return this.MakeEncryptGeneralResult<GetSubProjectRevisionListResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetSubProjectRevisionListResultModel resultModel = new GetSubProjectRevisionListResultModel();

            resultModel.RevisionList = new List<SubProjectRevisionDataModel>();
            List<mClientSubProjectRevisionExt> revisionList = SubProjectRevisionBll.Instance.GetList(operateModel.SubProjectId);
            // Only a null list is a failure; an empty one returns Success with an empty
            // RevisionList, which exists before the call so the result never carries a null list.
            if (null != revisionList)
            {
                foreach (var revision in revisionList)
                {
                    // Each revision goes through ConvertSubProjectRevesionToModel, the same
                    // mapping GetSubProjectRevision uses, so single and list results share one
                    // shape.
                    SubProjectRevisionDataModel model = ConvertSubProjectRevesionToModel(revision);
                    resultModel.RevisionList.Add(model);
                }

                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
            }
            else
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherCloudException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
                PmLog.Instance.Warn(typeof(CloudAccess), "Failed in GetSubProjectRevisionList with resultMsg:{0}", resultModel.ResultMsg);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     获取分包文件列表
        /// </summary>
        public string GetSubProjectFileList(string param)
        {
            GetSubProjectFileListOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectFileList");
                return this.MakeEncryptGeneralResult<GetSubProjectFileListResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            mNodeExt parm = new mNodeExt
            {
                SubProjectID = operateModel.SubProjectId
            };

            // A requested revision of 0 is sent as a null TargetRevisionID, so 0 asks for no
            // particular revision rather than revision number 0; any other number passes through.
            if (operateModel.SubProjectRevisionId != 0)
            {
                parm.TargetRevisionID = operateModel.SubProjectRevisionId;
            }
            else
            {
                parm.TargetRevisionID = null;
            }
            parm.SubProjectID = operateModel.SubProjectId;
            parm.ProjectID = operateModel.ProjectId;

            // One request with PageSize 10000 and CurPage 0 is made and no further pages are
            // requested, so the list holds only what that single page returns.
            parm.PageSize = 10000;
            parm.CurPage = 0;
            GetSubProjectFileListResultModel resultModel = new GetSubProjectFileListResultModel();
            resultModel.FileList = new List<CloudFileModel>();
            mResult<mNodeExt> res = NodeBll.Instance.GetTargetVersionFiles(parm);
            // A null response and a null Items are treated alike as failure; the message then
            // comes from res?.Msg, which is null when res itself is null.
            if (null != res?.Items)
            {
                foreach (mNodeExt node in res.Items)
                {
                    CloudFileModel fileModel = ConvertNodeToCloudFileModel(node);
                    resultModel.FileList.Add(fileModel);
                }
                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);
            }
            else
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherCloudException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, res?.Msg);
                PmLog.Instance.Warn(typeof(CloudAccess), "Failed in GetSubProjectFileList with resultMsg:{0}", resultModel.ResultMsg);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     分包锁定
        /// </summary>
        /// <param name="param">Json格式返回</param>
        public string LockSubProject(string param)
        {
            LockSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in LockSubProject");
                return this.MakeEncryptGeneralResult<LockSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            LockSubProjectResultModel tmpResultModel = new LockSubProjectResultModel();
            // The lock info is created before the call so the result carries a non-null
            // SubProjectLockInfo even when locking fails; FillSubProjectLockInfo takes it by ref,
            // which C# allows for a field but not a property.
            tmpResultModel.SubProjectLockInfo = new SubProjectLockInfoModel();
            try
            {
                mResult<mSubProject> result = SubProjectBll.Instance.ManualLockSubProject(operateModel.SubProjectId);

                // Three outcomes: success with an entity fills the lock info and reports Success;
                // success without an entity reports SubProjectFileNotExistForSync; failure passes
                // the server's result.Code through as the operate result, with its message.
                if (result.Success)
                {
                    mSubProject model = result.Item;
                    if (null != model)
                    {
                        SubProjectBll.Instance.FillSubProjectLockInfo(ref tmpResultModel.SubProjectLockInfo, model);
                        tmpResultModel.OperateResult = (int)ErrorInfoCode.Success;
                        tmpResultModel.ResultMsg =
                            CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult);
                    }
                    else
                    {
                        tmpResultModel.OperateResult = (int)ErrorInfoCode.SubProjectFileNotExistForSync;
                        tmpResultModel.ResultMsg =
                            CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult);
                        PmLog.Instance.Warn(typeof(CloudAccess), "Failed to LockSubProject with error info: {0}", tmpResultModel.ResultMsg);
                    }

                }
                else
                {
                    tmpResultModel.OperateResult = (int)result.Code;
                    tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult, result.Msg);
                    PmLog.Instance.Warn(typeof(CloudAccess), "Failed to LockSubProject with error info: {0}", tmpResultModel.ResultMsg);
                }
            }
            catch (Exception ex)
            {
                // An exception from the business layer becomes OtherException with its message, so
                // the caller still receives a result string.
                tmpResultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in LockSubProject with error info: {0}", tmpResultModel.ResultMsg);
            }
            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, tmpResultModel);
        }

        /// <summary>
        ///     分包解锁
        /// </summary>
        /// <param name="param">Json格式返回</param>
        public string UnLockSubProject(string param)
        {
            UnLockSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in UnLockSubProject");
                return this.MakeEncryptGeneralResult<UnLockSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            UnLockSubProjectResultModel tmpResultModel = new UnLockSubProjectResultModel();
            try
            {
                // Unlike LockSubProject, no lock info is returned; only the code and message show
                // whether ManualUnlockSubProject succeeded, with server failures passing
                // result.Code through.
                mResult<mSubProject> result = SubProjectBll.Instance.ManualUnlockSubProject(operateModel.SubProjectId);
                if (result.Success)
                {
                    tmpResultModel.OperateResult = (int)ErrorInfoCode.Success;
                    tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult);
                }
                else
                {
                    tmpResultModel.OperateResult = (int)result.Code;
                    tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult, result.Msg);
                    PmLog.Instance.Warn(typeof(CloudAccess), "Failed to UnLockSubProject with error info: {0}", tmpResultModel.ResultMsg);
                }
            }
            catch (Exception ex)
            {
                tmpResultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                tmpResultModel.ResultMsg = CloudCommonFun.OperateResultDescription(tmpResultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in UnLockSubProject with error info: {0}", tmpResultModel.ResultMsg);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, tmpResultModel);
        }

        /// <summary>
        ///     获取一个新分包
        /// </summary>
        public string NewSubProject(string param)
        {
            NewSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in NewSubProject");
                return this.MakeEncryptGeneralResult<NewSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            NewSubProjectResultModel newSubProject = new NewSubProjectResultModel();
            try
            {
                Guid subProjectParentNodeId, subProjectId;
                // The business layer returns the operate code directly and the two new ids through
                // out parameters, which C# requires it to assign, so the ids are copied whatever
                // the code says and are meaningful only when OperateResult is Success.
                newSubProject.OperateResult = SubProjectBll.Instance.NewSubProject(operateModel.SoftId,
                        operateModel.ProjectId, operateModel.SubProjectFileName, out subProjectParentNodeId,
                        out subProjectId);

                newSubProject.ResultMsg = CloudCommonFun.OperateResultDescription(newSubProject.OperateResult);
                newSubProject.SubProjectId = subProjectId;
                newSubProject.SubProjectParentNodeId = subProjectParentNodeId;
                if (newSubProject.OperateResult != (int)ErrorInfoCode.Success)
                {
                    PmLog.Instance.Warn(typeof(CloudAccess), "Failed in NewSubProject with error info: {0}", newSubProject.ResultMsg);
                }
            }
            catch (Exception ex)
            {
                // If the business call throws, the id fields keep their defaults, because they are
                // copied only after the call returns.
                newSubProject.OperateResult = (int)ErrorInfoCode.OtherException;
                newSubProject.ResultMsg = CloudCommonFun.OperateResultDescription(newSubProject.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in NewSubProject with error info: {0}", newSubProject.ResultMsg);
            }

            return MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, newSubProject);
        }

        /// <summary>
        ///     通知云点服务器更新分包
        /// </summary>
        /// <param name="param">Json格式返回</param>返回最新的版本号
        /// <remarks>通知云点服务器开始上传文件,返回混合版本号</remarks>
        public string BeginUpdateSubProject(string param)
        {
            BeginUpdateSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in BeginUpdateSubProject");
                return this.MakeEncryptGeneralResult<BeginUpdateSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            BeginUpdateSubProjectResultModel retModel = new BeginUpdateSubProjectResultModel();
            retModel.SubProjectLockInfo = new SubProjectLockInfoModel();

            try
            {
                // BeginSynchronization receives the sub-project id and the caller's Remark; lock
                // info was created beforehand so FillSubProjectLockInfo can populate it by ref.
                mResult<mSubProjectExt> result = SubProjectBll.Instance.BeginSynchronization(operateModel.SubProjectId, operateModel.Remark);

                if (result.Success)
                {
                    mSubProjectExt model = result.Item;
                    if (null != model)
                    {
                        // NewestRevision falls back to 1 when the entity has no SubProjectRevision
                        // or its id is null. Example: SubProjectRevisionId 7 gives 7, while a
                        // missing revision gives 1.
                        retModel.NewestRevision = model.SubProjectRevision?.SubProjectRevisionId ?? 1;
                        SubProjectBll.Instance.FillSubProjectLockInfo(ref retModel.SubProjectLockInfo, model);
                        retModel.OperateResult = (int)ErrorInfoCode.Success;
                        retModel.ResultMsg = CloudCommonFun.OperateResultDescription(retModel.OperateResult);
                    }
                    else
                    {
                        retModel.OperateResult = (int)ErrorInfoCode.SubProjectFileNotExistForSync;
                        retModel.ResultMsg = CloudCommonFun.OperateResultDescription(retModel.OperateResult);
                        PmLog.Instance.Warn(typeof(CloudAccess), "Failed in BeginUpdateSubProject with error info: {0}", retModel.ResultMsg);
                    }
                }
                else
                {
                    retModel.OperateResult = (int)result.Code;
                    retModel.ResultMsg = CloudCommonFun.OperateResultDescription(retModel.OperateResult, result.Msg);
                    PmLog.Instance.Warn(typeof(CloudAccess), "Failed in BeginUpdateSubProject with error info: {0}", retModel.ResultMsg);

                }
            }
            catch (Exception ex)
            {
                retModel.OperateResult = (int)ErrorInfoCode.OtherException;
                retModel.ResultMsg = CloudCommonFun.OperateResultDescription(retModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in BeginUpdateSubProject with error info: {0}", ex.Message);
            }
            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, retModel);
        }

        /// <summary>
        ///     通知云点服务器下载分包完成,并将其解锁
        /// </summary>
        /// <param name="param">Json格式返回</param>返回最新的版本号
        public string EndUpdateSubProject(string param)
        {
            EndUpdateSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in EndUpdateSubProject");
                return this.MakeEncryptGeneralResult<EndUpdateSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            EndUpdateSubProjectResultModel returnModel = new EndUpdateSubProjectResultModel();
            try
            {
                // EndSynchroization receives the sub-project id and the request's RevisionId; only
                // success, or the server's code and message, is returned, with no revision data.
                mResult<mSubProject> result = SubProjectBll.Instance.EndSynchroization(
                        operateModel.SubProjectId, operateModel.RevisionId);

                if (result.Success)
                {
                    returnModel.OperateResult = (int)ErrorInfoCode.Success;
                    returnModel.ResultMsg = CloudCommonFun.OperateResultDescription(returnModel.OperateResult);
                }
                else
                {
                    returnModel.OperateResult = (int)result.Code;
                    returnModel.ResultMsg =
                        CloudCommonFun.OperateResultDescription(returnModel.OperateResult, result.Msg);
                    PmLog.Instance.Warn(typeof(CloudAccess), "Failed in EndUpdateSubProject with error info: {0}", returnModel.ResultMsg);

                }

            }
            catch (Exception ex)
            {
                returnModel.OperateResult = (int)ErrorInfoCode.OtherException;
                returnModel.ResultMsg = CloudCommonFun.OperateResultDescription(returnModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in EndUpdateSubProject with error info: {0}", ex.Message);
            }
            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, returnModel);
        }

        /// <summary>
        ///     分包更新，当需要下载完全部文件时返回最新版本ID
        /// </summary>
        public string SyncSubProject(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload below.
            FileOperateProgressHandle progressCallback = ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.SyncSubProject(param, progressCallback, resultCallback);
        }

        /// <summary>
        ///     分包更新，当需要下载完全部文件时返回最新版本ID
        /// </summary>
        public string SyncSubProject(string param, FileOperateProgressHandle fileOperateProgressHandle,
            FileOperateResultHandle fileOperateResultHandle)
        {
            SyncSubProjectOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in SyncSubProject");
                return this.MakeEncryptGeneralResult<SyncSubProjectResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // Fields are copied from the request, and the base directory is the folder of
            // SubProjectFileName, so D:\proj\a.pbim gives D:\proj. The three sync flags, the four
            // ignore lists and SubModelList pass through unchanged to the task manager.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                Direction = FileOperateType.SubProjectSync,
                BussinessType = TaskOperateType.SubProject,
                IsSyncLock = operateModel.IsSyncLock,
                IsSyncUpload = operateModel.IsSyncUpload,
                IsSyncDownload = operateModel.IsSyncDownload,
                IgnoreUploadFileTypes = operateModel.IgnoreUploadFileTypes,
                IgnoreUploadFiles = operateModel.IgnoreUploadFiles,
                IgnoreDownloadFileTypes = operateModel.IgnoreDownloadFileTypes,
                IgnoreDownloadFiles = operateModel.IgnoreDownloadFiles,
                OperateId = operateModel.OperateId = Guid.NewGuid().ToString(),
                RevisionId = operateModel.RevisionId,
                RevisionRemark = operateModel.RevisionRemark,
                FileName = operateModel.SubProjectFileName,
                OperateTaskBaseDirectory = Path.GetDirectoryName(operateModel.SubProjectFileName),
                SoftId = operateModel.SoftId,
                ProjectId = operateModel.ProjectId,
                ProgressHandle = fileOperateProgressHandle,
                ResultHandle = fileOperateResultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.NativePlugin,
                SubModelList = operateModel.SubModelList
            };

            // The args go to the shared task manager's SyncSubProject and the method returns the
            // OperateId at once; no revision outcome is contained in this return value.
            GlobalClientObject.FileOperateTaskMan.SyncSubProject(args);

            return this.MakeEncryptGeneralResult<SyncSubProjectResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, operateModel.OperateId);
        }

        /// <summary>
        ///     获取模型列表信息
        /// </summary>
        /// <param name="param">
        ///     获取工程列表参数结构体
        /// </param>
        public string GetModelListInfo(string param)
        {
            GetModelListInfo operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelListInfo");
                return this.MakeEncryptGeneralResult<GetModelListInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // A flat node list for the project and app ids is folded into projects, each holding
            // sub-projects, each holding at most one image and one model file. A null list gives
            // GetDataFailed and an empty one Success with no payload, both before the try block.
            List<mNodeExt> modeldatas = SubProjectBll.Instance.GetModelData(operateModel.ProjectId, operateModel.AppIds);
            if (null == modeldatas)
            {
                PmLog.Instance.Error(typeof(CloudAccess), "Failed in GetModelListInfo because result=null");
                return this.MakeEncryptGeneralResult<GetModelListInfoResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, "", (int)ErrorInfoCode.GetDataFailed);
            }
            if (modeldatas.Count == 0)
            {
                PmLog.Instance.Debug(typeof(CloudAccess), "GetModelListInfo return succeed result.count=0");
                return this.MakeEncryptGeneralResult<GetModelListInfoResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, "", (int)ErrorInfoCode.Success);
            }

            GetModelListInfoResultModel resultModel = new GetModelListInfoResultModel();

            try
            {
                resultModel.Datas = new List<ProjectResusedDataModel>();

                // Distinct project ids are joined with commas by the ToString<string> extension,
                // so GetProjectList fetches details for all projects in one call instead of one
                // call per node.
                string subProjIds = modeldatas
                    .Where(x => x.ProjectID.HasValue)
                    .Select(x => x.ProjectID.Value.ToString())
                    .Distinct()
                    .ToString<string>(",", true);

                var projectInfoList = ProjectBll.Instance.GetProjectList(subProjIds);

                // Example: nodes (P1,S1,image), (P1,S1,model) and (P1,S2,model) give one project
                // P1 whose sub-project S1 holds both files and S2 the model. Finding an existing
                // entry is a linear scan of the entries built so far.
                foreach (var x in modeldatas)
                {
                    bool projectFound = false;
                    ProjectResusedDataModel pModel = null;
                    foreach (var model in resultModel.Datas)
                    {
                        // A node without ProjectID is grouped under Guid.Empty, so all such nodes
                        // share one project entry, filled from the blank fallback unless
                        // GetProjectList returned an entry with that id.
                        if (model.ProjectId.Equals(x.ProjectID ?? Guid.Empty))
                        {
                            projectFound = true;
                            pModel = model;
                            break;
                        }
                    }
                    if (!projectFound)
                    {
                        ProjectResusedDataModel projectModel = new ProjectResusedDataModel();
                        projectModel.ProjectId = x.ProjectID ?? Guid.Empty;
                        projectModel.ProjectName = x.ProjectName;

                        //找到工程
                        mProjectExt projectInfo = projectInfoList.FirstOrDefault(et => et.ProjectID == projectModel.ProjectId) ?? new mProjectExt();
                        // When GetProjectList has no entry for the id, the ?? fallback supplies a
                        // blank mProjectExt, so the project still appears with its id and the
                        // node's name but null details.
                        projectModel.ProjectSite = projectInfo.ProjectSite;
                        projectModel.ProjectCost = projectInfo.ProjectCost;
                        projectModel.CoveredArea = projectInfo.CoveredArea;
                        projectModel.DevelopmentOrganization = projectInfo.DevelopmentOrganization;
                        projectModel.DesignOrganization = projectInfo.DesignOrganization;
                        projectModel.ConstructionOrganization = projectInfo.ConstructionOrganization;
                        // Dates are formatted with a 24-hour clock, zero-padding and seconds, and
                        // a missing date becomes an empty string rather than null.
                        projectModel.StartingDate = projectInfo.StartingDate?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;
                        projectModel.CompletionDate = projectInfo.CompletionDate?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;
                        projectModel.Remark = projectInfo.Remark;
                        projectModel.AddUser = projectInfo.AddUser;
                        projectModel.AddTime = projectInfo.AddTime;

                        projectModel.DataModels = new List<SubProjectReusedModel>();
                        resultModel.Datas.Add(projectModel);
                        pModel = projectModel;
                    }

                    bool subProjectFound = false;
                    SubProjectReusedModel subProjectModel = null;
                    foreach (var model in pModel.DataModels)
                    {
                        // x.SubProjectID is nullable and a null never equals a Guid, so each node
                        // without SubProjectID starts its own sub-project entry with Guid.Empty
                        // instead of merging with earlier ones.
                        if (model.SubProjectId == x.SubProjectID)
                        {
                            subProjectFound = true;
                            subProjectModel = model;
                            break;
                        }
                    }
                    {
                        if (!subProjectFound)
                        {
                            subProjectModel = new SubProjectReusedModel();
                            subProjectModel.SubProjectId = x.SubProjectID ?? Guid.Empty;
                            subProjectModel.SubProjectName = x.SubProjectName;
                            subProjectModel.SoftId = x.AppID ?? 0;
                            subProjectModel.SoftName =
                                GlobalClientObject.SubProjectConfig.GetSoftDescriptionBySoftId(subProjectModel.SoftId);
                            pModel.DataModels.Add(subProjectModel);
                        }
                        // A later node of the same type overwrites an earlier one, so with two
                        // image nodes in one sub-project the last one wins.
                        if (x.FileTypeId == (int)eFileType.Img)
                        {
                            subProjectModel.ImageFile = this.ConvertNodeToCloudFileModel(x);
                        }
                        else if (x.FileTypeId == (int)eFileType.Mod)
                        {
                            // Model files whose extension is .rvt, compared after ToLower so .RVT
                            // counts too, set ModelFile to null, which also clears a model file an
                            // earlier node of that sub-project had set.
                            if (Path.GetExtension(x.FileName).ToLower() == ".rvt")
                            {
                                subProjectModel.ModelFile = null;
                            }
                            else
                            {
                                subProjectModel.ModelFile = this.ConvertNodeToCloudFileModel(x);
                            }
                        }
                        else
                        {
                            // Nodes of any other file type still create their project and
                            // sub-project entries above, but contribute no file; only a warning is
                            // logged.
                            PmLog.Instance.Warn(typeof(CloudAccess), "Invalid FileTypeId in GetModelListInfo");
                        }

                    }
                }
                resultModel.OperateResult = (int)ErrorInfoCode.Success;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult);

            }
            catch (Exception ex)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in GetModelListInfo with error info: {0}", ex.Message);
            }
            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     注册未授权事件
        /// </summary>
        /// <param name="param">爱链接的Json格式字符串</param>
        /// <param name="unauthorizedEvent">未授权信息回调函数长整型地址</param>
        /// <returns></returns>
        /// <remarks>使用VBA/LISP开发时,需要转换函数指针</remarks>
        public string SetUnauthorizedEvent(string param, long unauthorizedEvent)
        {
            // The address is wrapped as an EventHandler, or null for 0, and passed to the delegate
            // overload, which adds or removes it.
            EventHandler converEventhandle = this.ConverToEventHandle(unauthorizedEvent);
            return this.SetUnauthorizedEvent(param, converEventhandle);
        }

        /// <summary>
        ///     注册未授权事件
        /// </summary>
        /// <param name="param">爱链接的Json格式字符串</param>
        /// <param name="unauthorizedEvent">未授权事件</param>
        /// <returns></returns>
        /// <remarks>使用C#开发时,可以使用函数指针</remarks>
        public string SetUnauthorizedEvent(string param, EventHandler unauthorizedEvent)
        {
            SetUnauthorizedEventOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in SetUnauthorizedEvent");
                return this.MakeEncryptGeneralResult<SetUnauthorizedEventResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            SetUnauthorizedEventResultModel resultModel = new SetUnauthorizedEventResultModel();
            try
            {
                if (operateModel.IsRegister)
                {
                    // IsRegister true adds the handler to the shared
                    // GlobalClientObject.UnauthorizedEvent and false removes it. Removal affects
                    // only a delegate equal to one added before, so unregistering needs the same
                    // handler that was registered.
                    GlobalClientObject.UnauthorizedEvent += unauthorizedEvent;
                }
                else
                {
                    GlobalClientObject.UnauthorizedEvent -= unauthorizedEvent;
                }

                // On success only OperateResult is set; ResultMsg keeps the model default, unlike
                // most methods here, which fill it from OperateResultDescription.
                resultModel.OperateResult = (int)ErrorInfoCode.Success;
            }
            catch (Exception ex)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in SetUnauthorizedEvent with error info: {0}", ex.Message);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        /// 将云平台数据转化为云文件类
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CloudFileModel ConvertNodeToCloudFileModel(mNodeExt node)
        {
            // Field-by-field copy with no conversion, shared by GetSubProjectFileList and
            // GetModelListInfo so both describe files in the same CloudFileModel shape.
            return new CloudFileModel
            {
                FileId = node.FileID,
                NodeId = node.NodeID,
                ParentNodeId = node.ParentID,
                FileRevision = node.NodeRevisionId,
                FileName = node.FileName,
                FileTypeId = node.FileTypeId,
                FileBucket = node.FileBucket,
                FileKey = node.FileKey,
                FileSize = node.FileSize,
                FileMd5 = node.FileMd5,
                ZipFileMd5 = node.ZipFileMd5,
                IsZip = node.IsZip,
                AddTime = node.AddTime,
                AddUser = node.AddUser
            };
        }

        /// <summary>
        /// 将云端版本转换为请求模型对象
        /// </summary>
        /// <param name="revision"></param>
        /// <returns></returns>
        private SubProjectRevisionDataModel ConvertSubProjectRevesionToModel(mClientSubProjectRevisionExt revision)
        {
            // Copies the revision one-to-one, renaming the server's Remark to RevisionRemark.
            return new SubProjectRevisionDataModel
            {
                SubProjectName = revision.SubProjectName,
                RevisionId = revision.RevisionId,
                SubProjectRevisionId = revision.SubProjectRevisionId,
                UpdateUser = revision.UpdateUser,
                UpdateDate = revision.UpdateDate,
                RevisionRemark = revision.Remark
            };
        }

        /// <summary>
        /// 日志接口挂载函数.
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="logEvent">日志回调地址</param>
        /// <returns>返回信息字符串.</returns>.
        public string SetLogHandleEvent(string param, LogEventHandle logEvent)
        {
            SetLogHandleEventOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                //日志接口没有注册，采用直接打印的方法.
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in SetLogHandleEvent");
                return this.MakeEncryptGeneralResult<SetLogHandleEventResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            SetLogHandleEventResultModel resultModel = new SetLogHandleEventResultModel();
            try
            {
                // LogEvent is assigned, not combined, so only the latest registration is active;
                // IsRegister false clears it whatever logEvent was passed.
                PmLog.Instance.LogEvent = (operateModel.IsRegister) ? logEvent : null;

                resultModel.OperateResult = (int)ErrorInfoCode.Success;
            }
            catch (Exception ex)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in SetLogHandleEvent with error info: {0}", ex.Message);
            }
            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);

        }


        /// <summary>
        ///     获取新版本信息,需要上传的文件列表
        /// </summary>
        /// <param name="param">
        ///     获取工程列表参数结构体
        /// </param>
        /// <returns></returns>
        /// <remarks>内部判断本地版本和服务器版本是否一致</remarks>
        public string GetSubProjectVerificationInfo(string param)
        {
            GetSubProjectVerificationInfoModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetSubProjectVerificationInfo");
                return this.MakeEncryptGeneralResult<GetSubProjectVerificationInfoResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetSubProjectVerificationInfoResultModel resultModel = new GetSubProjectVerificationInfoResultModel();
            try
            {
                // The checks run in a fixed order, each able to return early: sub-project
                // existence, CheckSubProjectSyncList, project membership, permission bits, then
                // whether anything differs. syncObj's lists and CloudVersion are read only after
                // CheckSubProjectSyncList has run on it.
                SubProjectSyncObj syncObj = new SubProjectSyncObj();
                mSubProjectExt model = SubProjectBll.Instance.Get(operateModel.SubProjectId)?.Item;
                if (null != model)
                {
                    // These args exist only to drive the check: OperateId and NodeId are fresh
                    // Guids, a new CancellationTokenSource is attached, and nothing here hands the
                    // args to the task manager or returns them.
                    FileOperateTaskArgs fileMan = new FileOperateTaskArgs
                    {
                        ProjectId = model.ProjectId ?? Guid.Empty,
                        FileName = operateModel.SubProjectFileName,
                        OperateId = Guid.NewGuid().ToString(),
                        OperateTaskBaseDirectory = Path.GetDirectoryName(operateModel.SubProjectFileName),
                        NodeId = Guid.NewGuid(),
                        Direction = FileOperateType.SubProjectSync,
                        OperateOwnerType = FileTaskOperateOwnerType.CloudClient,
                        IgnoreDownloadFiles = operateModel.IgoreDownloadList,
                        IgnoreUploadFiles = operateModel.IgoreUploadList,
                        IsSyncUpload = true,
                        CancelToken = new CancellationTokenSource()
                    };

                    // The check's code becomes the result code directly; any non-Success code ends
                    // the method with that code and no ResultMsg.
                    resultModel.OperateResult = syncObj.CheckSubProjectSyncList(fileMan);
                    if (resultModel.OperateResult != (int)ErrorInfoCode.Success)
                    {
                        return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
                    }

                    Guid userid;
                    // A UserId that does not parse leaves userid as Guid.Empty, which matches only
                    // a member stored with that id; with no match the call ends with NoPermission.
                    Guid.TryParse(operateModel.UserId, out userid);
                    mUserProjectExt userproject = ProjectBll.Instance.GetEntity(model.ProjectId.ToString())?.Item?.UserProject?.FirstOrDefault(x => x.UserID == userid);

                    if (null == userproject)//没有用户参与该工程返回没有权限
                    {
                        resultModel.OperateResult = (int)ErrorInfoCode.NoPermission;
                        return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
                    }
                    // With a PowerCode present and SoftId other than 123 or 128, holding either
                    // the JHBM or the DZBM bit denies access. Each test masks PowerCode with one
                    // flag and compares with that flag, so a code holding the flag plus other bits
                    // is still denied. SoftId is read from fileMan, whose initializer does not set
                    // it.
                    if (userproject.PowerCode.HasValue && fileMan.SoftId != 123 && fileMan.SoftId != 128)//PowerCode为null代表未隔离--默认给权限
                    {
                        if ((userproject.PowerCode.Value & (int)ePowerType.JHBM) == (int)ePowerType.JHBM ||
                        (userproject.PowerCode.Value & (int)ePowerType.DZBM) == (int)ePowerType.DZBM )
                        {
                            resultModel.OperateResult = (int)ErrorInfoCode.NoPermission;
                            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
                        }
                    }

                    // With all three lists empty nothing needs syncing, and
                    // NoNeedToUpdateSubProject returns before any revision or lock data is filled.
                    if (syncObj.UploadFileList.Count == 0 && syncObj.DownloadFileList.Count == 0 && syncObj.MarkDelFileList.Count == 0)
                    {
                        resultModel.OperateResult = (int)ErrorInfoCode.NoNeedToUpdateSubProject;
                        return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
                    }

                    // IsUpdate marks pending uploads only; a sync with only downloads or deletions
                    // leaves it false while revision and lock data are still reported.
                    if (syncObj.UploadFileList.Count > 0)
                    {
                        resultModel.IsUpdate = true;
                    }

                    // Reaching this point means CheckSubProjectSyncList returned Success, and that
                    // code stays as the final OperateResult.
                    resultModel.SubProjectRevisionId = syncObj.CloudVersion;
                    resultModel.SubProjectLockInfo = new SubProjectLockInfoModel();
                    // LockState is nullable: null differs from 0, so a missing state takes the
                    // locked branch and is reported as state 0 through ?? 0; only an explicit 0
                    // reports the last updater and update time instead.
                    if (model.LockState != 0)
                    {
                        resultModel.SubProjectLockInfo.LockState = (SubProjectLockState)(model.LockState ?? 0);
                        resultModel.SubProjectLockInfo.LockUserName = model.LockUserTrueName;
                        if (model.UpdateTime.HasValue)
                        {
                            resultModel.SubProjectLockInfo.LockTime = model.UpdateTime.Value;
                        }
                    }
                    else
                    {
                        resultModel.UpdateUser = model.UpdateUser;
                        resultModel.UpdateDate = model.UpdateTime;
                    }
                }
                else
                {
                    // A missing sub-project reports SubProjectFileNotExistForSync with no message
                    // and no lock data.
                    resultModel.OperateResult = (int)ErrorInfoCode.SubProjectFileNotExistForSync;
                }
            }
            catch (Exception ex)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.OtherException;
                resultModel.ResultMsg = CloudCommonFun.OperateResultDescription(resultModel.OperateResult, ex.Message);
                PmLog.Instance.Error(typeof(CloudAccess), "Exception in GetSubProjectVerificationInfo with error info: {0}", ex.Message);
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     关闭动态库
        /// </summary>
        public void ShutDownApp()
        {
        }

        /// <summary>
        ///     暂停一个任务
        /// </summary>
        /// <param name="operateId">云点的操作号</param>
        public void Stop(string operateId)
        {
            // operateId is the string the transfer and sync methods returned. Stop, Start and
            // Cancel each hand it to the shared task manager and return nothing, so an unknown id
            // gives no feedback here.
            GlobalClientObject.FileOperateTaskMan.StopTaskByOperateId(operateId);
        }

        /// <summary>
        ///     启动一个任务
        /// </summary>
        /// <param name="operateId">云点的操作号</param>
        public void Start(string operateId)
        {
            // Takes the same OperateId as Stop; the task manager decides what resuming means for
            // that task.
            GlobalClientObject.FileOperateTaskMan.StartTaskByOperateId(operateId);
        }

        /// <summary>
        ///     取消一个任务
        /// </summary>
        /// <param name="operateId">云点的操作号</param>
        public void Cancel(string operateId)
        {
            // Takes the same OperateId as Stop and Start; nothing in this class removes the id
            // from its results, so callers must stop using it themselves.
            GlobalClientObject.FileOperateTaskMan.CancelTaskByOperateId(operateId);
        }

        public bool SwitchUserCompany(int companyId)
        {
            // The int company id reaches ChangeCompany as its decimal string, 42 becoming "42",
            // and the bool from UserBll is returned unchanged.
            return UserBll.Instance.ChangeCompany(companyId.ToString());
        }

        /// <summary>
        ///     设置文件节点的当前版本
        /// </summary>
        /// <param name="param">Json类</param>
        public string SetFileRevision(string param)
        {
            SetFileRevisionOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in SetFileRevision");
                return this.MakeEncryptGeneralResult<SetFileRevisionOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetFilesRevisionResultModel resultModel = new GetFilesRevisionResultModel();
            // On success the result echoes the requested node and revision ids while OperateResult
            // keeps its default. On failure the server code passes through, and ResultMsg is the
            // raw server message rather than OperateResultDescription text.
            mResult<string> result = NodeBll.Instance.SetCurrentVersion(operateModel.NodeId, operateModel.RevisionId);
            if (result.Success)
            {
                resultModel.NodeId = operateModel.NodeId;
                resultModel.RevisionId = operateModel.RevisionId;
                return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
            }
            else
            {
                resultModel.OperateResult = (int)result.Code;
                resultModel.ResultMsg = result.Msg;
                return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
            }
        }



        /// <summary>
        ///     更新批注实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string UpdateModelPinEntity(string param)
        {
            SetModelPinOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in UpdateModelPinEntity");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinnResultModel resultModel = new GetModelPinnResultModel();
            // The operate model is converted to the client entity with the Cast extension. On
            // success the whole result model is replaced by a conversion of the returned item, so
            // response fields come from the saved entity; on failure the code is GetDataFailed
            // whatever the server's reason, with the server's text.
            mResult<mClientModelPin> result = ModelPinBLL.Instance.UpdateEntity(operateModel.Cast<mClientModelPin>());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinnResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     添加批注实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string AddModelPinEntity(string param)
        {
            SetModelPinOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in AddModelPinEntity");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinnResultModel resultModel = new GetModelPinnResultModel();
            // Same pattern as the update: convert, call the business layer, and on success return
            // the converted stored entity in place of the blank result model.
            mResult<mClientModelPin> result = ModelPinBLL.Instance.AddEntity(operateModel.Cast<mClientModelPin>());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinnResultModel>();
            }
            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     删除批注实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string DeleteModelPinEntity(string param)
        {
            SetModelPinOperateModel operateModel;
            // Deletion is refused when MPID is null or casts to 0; the id is sent to the business
            // layer as its string form.
            if (!this.ParseOperateParam(param, out operateModel) || null == operateModel || null == operateModel.MPID || (int)operateModel.MPID == 0)
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DeleteModelPinEntity");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinnResultModel resultModel = new GetModelPinnResultModel();
            mResult<mClientModelPin> result = ModelPinBLL.Instance.DeleteEntity(operateModel.MPID.ToString());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinnResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     获取批注实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string GetModelPin(string param)
        {
            SetModelPinOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelPin");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinnResultModel resultModel = new GetModelPinnResultModel();
            // MPID is not validated here; a nullable MPID without a value gives an empty string
            // from ToString, and that empty id goes to the business layer.
            mResult<mClientModelPin> result = ModelPinBLL.Instance.Get(operateModel.MPID.ToString());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinnResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }
        /// <summary>
        ///     获取批注实体列表
        /// </summary>
        /// <param name="param">Json类</param>
        public string GetModelPinList(string param)
        {
            SetModelPinOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelPinList");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            if (operateModel == null || (string.IsNullOrWhiteSpace(operateModel.NodeId) && string.IsNullOrWhiteSpace(operateModel.SubProjectId) && string.IsNullOrWhiteSpace(operateModel.ProjectId)))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelPinList");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModelList>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }
            // 旧插件版本节点id参数为空，根据分包和工程查找模型文件节点
            if (string.IsNullOrWhiteSpace(operateModel.NodeId) && !string.IsNullOrWhiteSpace(operateModel.SubProjectId) && !string.IsNullOrWhiteSpace(operateModel.ProjectId))
            {
                // Both ids go through new Guid, which throws FormatException on malformed text and
                // is not caught here. The lookup asks for file types 101 and 111 and takes the
                // first node's id; with no match NodeId stays blank and the check below refuses
                // the call.
                var tempImageOrModelFile = NodeBll.Instance.GetSubProjectFiles(new Guid(operateModel.SubProjectId), new Guid(operateModel.ProjectId), null, "101,111");
                if (tempImageOrModelFile != null && tempImageOrModelFile.Count > 0)
                {
                    operateModel.NodeId = tempImageOrModelFile[0].NodeID.Value.ToString();
                }
            }
            if (string.IsNullOrWhiteSpace(operateModel.NodeId))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelPinList");
                return this.MakeEncryptGeneralResult<GetModelPinnResultModelList>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinnResultModelList resultModel = new GetModelPinnResultModelList();
            mResult<mClientModelPin> result = ModelPinBLL.Instance.GetList(operateModel.NodeId);
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                // Each returned item is converted to GetModelPinnResultModel; on success the list
                // model's OperateResult keeps its default.
                resultModel.List = result.Items.Select(x => x.Cast<GetModelPinnResultModel>()).ToList();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     更新批注信息实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string UpdateModelPinInfoEntity(string param)
        {
            SetModelPinInfoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in UpdateModelPinInfoEntity");
                return this.MakeEncryptGeneralResult<SetModelPinInfoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinInfonResultModel resultModel = new GetModelPinInfonResultModel();
            // Same convert, call and replace pattern as the pin methods, applied to pin info
            // entities.
            mResult<mClientModelPinInfo> result = ModelPinBLL.Instance.UpdateModelPinInfoEntity(operateModel.Cast<mClientModelPinInfo>());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinInfonResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     添加批注信息实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string AddModelPinInfoEntity(string param)
        {
            SetModelPinInfoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in AddModelPinInfoEntity");
                return this.MakeEncryptGeneralResult<SetModelPinInfoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinInfonResultModel resultModel = new GetModelPinInfonResultModel();
            // Adds the converted info entity; on success the response is the converted stored
            // item, on failure GetDataFailed with the server text.
            mResult<mClientModelPinInfo> result = ModelPinBLL.Instance.AddModelPinInfoEntity(operateModel.Cast<mClientModelPinInfo>());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinInfonResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     删除批注信息实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string DeleteModelPinInfoEntity(string param)
        {
            SetModelPinInfoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DeleteModelPinInfoEntity");
                return this.MakeEncryptGeneralResult<SetModelPinInfoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // MIID must be nonzero, and it reaches the business layer as a string.
            if (operateModel == null || operateModel.MIID == 0)
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DeleteModelPinInfoEntity");
                return this.MakeEncryptGeneralResult<GetModelPinInfonResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinInfonResultModel resultModel = new GetModelPinInfonResultModel();
            mResult<mClientModelPinInfo> result = ModelPinBLL.Instance.DeleteModelPinInfoEntity(operateModel.MIID.ToString());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinInfonResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     获取批注信息实体
        /// </summary>
        /// <param name="param">Json类</param>
        public string GetModelPinInfo(string param)
        {
            SetModelPinInfoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelPinInfo");
                return this.MakeEncryptGeneralResult<SetModelPinInfoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // This lookup is keyed on MPID, not MIID, and a zero MPID is refused before any call.
            if (operateModel == null || operateModel.MPID == 0)
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in GetModelPinInfo");
                return this.MakeEncryptGeneralResult<GetModelPinInfonResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinInfonResultModel resultModel = new GetModelPinInfonResultModel();
            mResult<mClientModelPinInfo> result = ModelPinBLL.Instance.GetModelPinInfo(operateModel.MPID.ToString());
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinInfonResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     添加批注信息照片
        /// </summary>
        /// <param name="param">Json类</param>
        public string AddModelPinInfoPhotoEntity(string param)
        {
            SetModelPinInfoPhotoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in AddModelPinInfoPhotoEntity");
                return this.MakeEncryptGeneralResult<SetModelPinInfoPhotoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // Both Id and Content must be non-blank; they go to the business layer as two separate
            // strings instead of a converted entity.
            if (operateModel == null || string.IsNullOrWhiteSpace(operateModel.Id) || string.IsNullOrWhiteSpace(operateModel.Content))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in AddModelPinInfoPhotoEntity");
                return this.MakeEncryptGeneralResult<GetModelPinInfonResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinInfonResultModel resultModel = new GetModelPinInfonResultModel();
            mResult<mClientModelPinInfo> result = ModelPinBLL.Instance.AddModelPinInfoPhotoEntity(operateModel.Id, operateModel.Content);
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinInfonResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     删除批注信息照片
        /// </summary>
        /// <param name="param">Json类</param>
        public string DeleteModelPinInfoPhotoEntity(string param)
        {
            SetDeleteModelPinInfoPhotoOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DeleteModelPinInfoPhotoEntity");
                return this.MakeEncryptGeneralResult<SetDeleteModelPinInfoPhotoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // Id and FieldName must both be non-blank before the delete is attempted.
            if (operateModel == null || string.IsNullOrWhiteSpace(operateModel.Id) || string.IsNullOrWhiteSpace(operateModel.FieldName))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DeleteModelPinInfoPhotoEntity");
                return this.MakeEncryptGeneralResult<SetDeleteModelPinInfoPhotoOperateModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GetModelPinInfonResultModel resultModel = new GetModelPinInfonResultModel();
            mResult<mClientModelPinInfo> result = ModelPinBLL.Instance.DeleteModelPinInfoPhotoEntity(operateModel.Id, operateModel.FieldName);
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel = result.Item.Cast<GetModelPinInfonResultModel>();
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     添加模型复用记录
        /// </summary>
        /// <param name="param">Json类</param>
        public string AddModelReuse(string param)
        {
            SetModelReuseOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in AddModelReuse");
                return this.MakeEncryptGeneralResult<GeneralResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            GeneralResultModel resultModel = new GeneralResultModel();
            // Select is lazy, so each item is converted by Cast only while ModelReuseBLL.Add
            // enumerates the sequence; a null ModelReuseList throws ArgumentNullException from
            // Select, uncaught here. On success the general result keeps its default code and
            // message.
            mResult<bool> result = ModelReuseBLL.Instance.Add(operateModel.ModelReuseList.Select(x => x.Cast<mModelReuseExt>()));
            if (!result.Success)
            {
                resultModel.OperateResult = (int)ErrorInfoCode.GetDataFailed;
                resultModel.ResultMsg = result.Msg;
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     生成模型二维码地址
        /// </summary>
        /// <param name="param">Json类</param>
        public string MakeQRCodeUrl(string param)
        {
            MakeQRCodeUrlOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in MakeQRCodeUrl");
                return this.MakeEncryptGeneralResult<MakeQRCodeUrlResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            MakeQRCodeUrlResultModel resultModel = new MakeQRCodeUrlResultModel();
            Guid userId;
            // A UserId that fails to parse is stored as Guid.Empty.
            Guid.TryParse(operateModel.UserId, out userId);
            string password = string.Empty;
            // A null or empty password stays empty; otherwise the stored value is the
            // FilePubfun.StringToMd5 output rather than the password text.
            if (!string.IsNullOrEmpty(operateModel.Password))
            {
                password = FilePubfun.StringToMd5(operateModel.Password);
            }

            // IsEnable is set to 1 for each new code; AppId comes from SoftId and AddUser from the
            // user name, and everything else is taken from the request.
            mModelQRCode qrCode = new mModelQRCode()
            {
                ProjectId = operateModel.ProjectId,
                SubProjectId = operateModel.SubProjectId,
                NodeId = operateModel.NodeId,
                FileId = operateModel.FileId,
                ModelId = operateModel.ModelId,
                AppId = operateModel.SoftId,
                QRCodeType = operateModel.QRCodeType,
                IsEnable = 1,
                PassWord = password,
                ExpiredDate = operateModel.ExpiredDate,
                Memo = operateModel.Memo,
                PositionJson = operateModel.PositionJson,
                UserID = userId,
                AddUser = operateModel.UserName
            };

            mResult<string> result = ModelQRCodeBLL.Instance.Add(qrCode);
            // On failure the server code passes through with its raw message; on success the URL
            // is the string item the business layer returned.
            if (!result.Success)
            {
                resultModel.OperateResult = (int)result.Code;
                resultModel.ResultMsg = result.Msg;
            }
            else
            {
                resultModel.QRCodeUrl = result.Item;
            }

            return this.MakeEncryptGeneralResult(operateModel.UserName, operateModel.UserId, operateModel.SoftId, resultModel);
        }

        /// <summary>
        ///     上传模型文件到虚拟分包
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调地址</param>
        /// <param name="resultHandle">结果回调地址</param>
        /// <remarks>使用VBA/LISP开发,请使用long</remarks>
        public string UploadModelFile(string param, long progressHandle, long resultHandle)
        {
            // Converts both addresses, with 0 meaning no callback, and forwards to the delegate
            // overload below.
            FileOperateProgressHandle progressCallback = ConvertToProgressHandle(progressHandle);
            FileOperateResultHandle resultCallback = ConverToResultHandle(resultHandle);

            return this.UploadModelFile(param, progressCallback, resultCallback);
        }

        /// <summary>
        ///     上传模型文件到虚拟分包
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="fileOperateProgressHandle">进度回调地址</param>
        /// <param name="fileOperateResultHandle">结果回调地址</param>
        public string UploadModelFile(string param, FileOperateProgressHandle fileOperateProgressHandle,
            FileOperateResultHandle fileOperateResultHandle)
        {
            // The new UploadFileOperateModel is discarded, because an out argument must be
            // assigned by ParseOperateParam, so operateModel holds whatever that call produced.
            UploadFileOperateModel operateModel = new UploadFileOperateModel();
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in UploadModelFile");
                return this.MakeEncryptGeneralResult<UploadFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            // The upload targets the project's virtual sub-project; a project without one ends
            // with GetDataFailed and no task.
            mNode virtualNode = SubProjectBll.Instance.GetVirtualSubProjectNode(operateModel.ProjectId);
            if (null == virtualNode)
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "No virtual sub-project node in UploadModelFile");
                return this.MakeEncryptGeneralResult<UploadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, "", (int)ErrorInfoCode.GetDataFailed);
            }
            bool isQueued = false;
            // GetFile is asked for nodes of type 2 in the virtual sub-project. Only the first
            // returned node is used: its NodeID becomes the upload's ParentNodeId and its
            // SubProjectID replaces the request's SubProjectId.
            mResult<mNodeExt> result = NodeBll.Instance.GetFile(new mNodeExt()
            {
                ProjectID = operateModel.ProjectId,
                SubProjectID = virtualNode.SubProjectID,
                NodeType = 2
            });

            // A null Items list skips queuing, leaving isQueued false so the GetDataFailed return
            // below applies.
            if (result.Items != null)
            {
                mNodeExt node = result.Items?.FirstOrDefault();
                if (node != null && node.SubProjectID.HasValue)
                {
                    operateModel.SubProjectId = node.SubProjectID.Value;
                }
                if (node != null && node.NodeID.HasValue)
                {
                    operateModel.ParentNodeId = node.NodeID.Value;
                }
                // The task is queued only when the node has both ids. Otherwise the method
                // returns GetDataFailed and no task exists.
                if (node != null && node.SubProjectID.HasValue && node.NodeID.HasValue)
                {
                    // The upload is a NormalFile task placed as FileInVirtualSubProject with
                    // revision 0 and IsNewRevision false; the new OperateId is stored on both args
                    // and the model and is what the method returns.
                    FileOperateTaskArgs args = new FileOperateTaskArgs
                    {
                        Direction = FileOperateType.Upload,
                        IsNewRevision = false,
                        BussinessType = TaskOperateType.NormalFile,
                        SubProjectId = operateModel.SubProjectId,
                        ParentNodeId = operateModel.ParentNodeId,
                        ProjectId = operateModel.ProjectId,
                        OperateId = operateModel.OperateId = Guid.NewGuid().ToString(),
                        NodeId = operateModel.NodeId,
                        RevisionId = 0,
                        ProgressHandle = fileOperateProgressHandle,
                        FileName = operateModel.FileToUpload,
                        ResultHandle = fileOperateResultHandle,
                        OperateOwnerType = FileTaskOperateOwnerType.CloudPlugin,
                        NodeType = eNodeType.FileInVirtualSubProject
                    };
                    GlobalClientObject.FileOperateTaskMan.UploadFileToServer(args);
                    isQueued = true;
                }
            }

            if (!isQueued)
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "No target node in UploadModelFile");
                return this.MakeEncryptGeneralResult<UploadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, "", (int)ErrorInfoCode.GetDataFailed);
            }

            return this.MakeEncryptGeneralResult<UploadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, operateModel.OperateId);
        }

        /// <summary>
        ///     从外部存储下载文件
        /// </summary>
        /// <param name="param">json格式的参数字符串</param>
        /// <param name="progressHandle">进度回调地址</param>
        /// <param name="resultHandle">结果回调地址</param>
        public string DownloadExtraFileFromSSO(string param, FileOperateProgressHandle progressHandle,
            FileOperateResultHandle resultHandle)
        {
            DownloadExtraFileOperateModel operateModel;
            if (!this.ParseOperateParam(param, out operateModel))
            {
                PmLog.Instance.Warn(typeof(CloudAccess), "Invalid param in DownloadFileFromSSO");
                return this.MakeEncryptGeneralResult<DownloadFileResultModel>("", "", 0, "", (int)ErrorInfoCode.InvalidParameter);
            }

            FileOperateTaskMan taskManager = GlobalClientObject.FileOperateTaskMan;
            // Besides the usual download fields, IsExtra and the Extra settings carry the caller's
            // storage access mode, credentials, bucket, endpoint and token into the task. Unlike
            // DownloadFileFromSSO, the shared file-server configuration calls are not made first.
            FileOperateTaskArgs args = new FileOperateTaskArgs
            {
                OperateId = Guid.NewGuid().ToString(),
                IsZip = operateModel.IsZip,
                IsHide = true,//隐藏进度条
                Direction = FileOperateType.Download,
                BussinessType = TaskOperateType.NormalFS,
                SoftId = operateModel.SoftId,
                FileName = operateModel.FileName,
                FileBucket = operateModel.FileBucket,
                FileKey = operateModel.FileKey,
                ProgressHandle = progressHandle,
                ResultHandle = resultHandle,
                OperateOwnerType = FileTaskOperateOwnerType.MobileUploadOther,
                IsExtra = true,
                ExtraOssAccessMode = operateModel.OssAccessMode,
                ExtraAccessKeyId = operateModel.AccessKeyId,
                ExtraAccessKeySecret = operateModel.AccessKeySecret,
                ExtraOssBucketName = operateModel.OssBucketName,
                ExtraOssEndPoint = operateModel.OssEndPoint,
                ExtraSecurityToken = operateModel.SecurityToken
            };

            taskManager.DownloadFileFromServer(args);
            // Returns args.OperateId, the id Stop, Start and Cancel accept for this download.
            return this.MakeEncryptGeneralResult<DownloadFileResultModel>(operateModel.UserName, operateModel.UserId, operateModel.SoftId, args.OperateId);
        }

        #endregion
    }
}
