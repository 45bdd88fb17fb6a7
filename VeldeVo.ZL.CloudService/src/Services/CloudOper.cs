/*
 * Wraps the cloud web API behind ICloudService as a lazily created singleton: it handles login
 * with a background heartbeat, lists and deletes projects, reports storage space, and uploads,
 * downloads or two-way syncs a project. Each public call blocks its caller by running the web
 * request on a task and waiting on Result or Wait. Server ret codes become return values, with 1
 * meaning success and -19 meaning the account is logged in elsewhere. StartSync runs CheckUpdate
 * first because that call fills _projectId and _remoteUpdateTableList, which choose and feed the
 * sync operation. Login stores server keys in LoginStatus and starts the heartbeat, and only the
 * heartbeat raises LogoutEvent.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Services.TableDal;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.Model;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.Configuration;

namespace VeldeVo.ZL.CloudService.Services
{
    public class CloudOper : ICloudService
    {
        #region 常量与变量

        /// <summary>
        /// Single shared instance, created on the first read of Instance.
        /// </summary>
        private static CloudOper _instance;
        /// <summary>
        /// Set by a successful Login, and cleared by Logout or when the heartbeat ends the session.
        /// </summary>
        private bool _isLogined;
        /// <summary>
        /// Only ever set to true, by CheckNet.
        /// </summary>
        private bool _hasNet;
        /// <summary>
        /// Relays (stage, progress, currProgress) from whichever project operation StartSync or
        /// DownloadProject is running.
        /// </summary>
        public event SyncProgressEvent SyncEvent;
        /// <summary>
        /// Table ids the server reported as changed in the last CheckUpdate; StartSync hands them
        /// to the two-way sync.
        /// </summary>
        private List<int> _remoteUpdateTableList;
        /// <summary>
        /// Server-side project id from the last CheckUpdate, or 0 when the response had no content.
        /// </summary>
        private int _projectId;
        /// <summary>
        /// Replaced on each successful Login; Logout cancels it to stop the heartbeat loop.
        /// </summary>
        private CancellationTokenSource _loginTokenSource;
        #endregion

        #region 属性

        public bool IsLogined => _isLogined;

        public bool HasNet => _hasNet;
        #endregion

        #region 构造函数

        #region 实例化
        
        public static CloudOper Instance
        {
            get
            {
                // The first access runs the constructor, so the table DAL registration and Build
                // happen on first use of Instance.
                if (_instance == null)
                {
                    _instance = new CloudOper();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        protected CloudOper()
        {
            // Must exist before CheckUpdate clears and fills it.
            _remoteUpdateTableList = new List<int>();
            //跳过拦截器的服务实现注册
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<ArchitectureCatalogDalBehavior, ITableDal>("ArchitectureCatalog");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<ArchitecturePartsDalBehavior, ITableDal>("ArchitectureParts");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<ComanyItemDalBehavior, ITableDal>("ComanyItem");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<CompaniesDalBehavior, ITableDal>("Companies");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<DataSampTypeDalBehavior, ITableDal>("DataSampType");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<InfoStoreDalBehavior, ITableDal>("InfoStore");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<NodesDalBehavior, ITableDal>("Nodes");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<DatasDalBehavior, ITableDal>("Datas");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<PackInfoDalBehavior, ITableDal>("PackInfo");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<PreInfoStoreDalBehavior, ITableDal>("PreInfoStore");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<ProjectTreeDalBehavior, ITableDal>("ProjectTree");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<TemplatePacksDalBehavior, ITableDal>("TemplatePacks");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<FileDalBehavior, ITableDal>("File");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<DataAttachDalBehavior, ITableDal>("AttachFile");
            TableDalServiceManager.GetInstance().RegisterTypeAsImplementWithoutInterceptors<BuildingStructDalBehavior, ITableDal>("BuildingStruct");
            // Finalises the registrations made above; nothing can be registered after this call.
            TableDalServiceManager.GetInstance().Build();
        }
        #endregion
        #endregion
        #region 公有方法
        /// <summary>
        /// 检查是否需要需要更新
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public CloudUpdateStatus CheckUpdate(IProjectMge project)
        {
            try
            {
                // The request runs on a pool thread, but task.Result below blocks the caller. Any
                // exception inside arrives wrapped in an AggregateException and the catch turns it
                // into Not.
                var task = new Task<CloudUpdateStatus>(() =>
                {
                    int version = project.PackInfoMge.GetPackVersion();
                    string projectGuid = project.PackInfoMge.GetPackGuid();
                    //定义请求实体
                    var webReq = new WebReqBehavior();
                    var reqEntity = new ReqEntityCheckVersion();
                    reqEntity.localPjId = projectGuid;
                    reqEntity.version = version;

                    // Asks the server whether this local pack GUID and version are known and which
                    // tables changed remotely.
                    string res = webReq.Post("PackInfo/CheckVersion", reqEntity);
                    var respEntityData = JsonHelper.DeserializeObject<ReqRespData<RespEntityCheckVersion>>(res);
                    // The shared state is reset and _projectId is written before ret is checked,
                    // so even failed checks overwrite the values used by the last StartSync. A
                    // null response throws here and ends as Not.
                    _remoteUpdateTableList.Clear();
                    _projectId = respEntityData.Content?.PjId ?? 0;
                    //业务处理成功
                    if (respEntityData.ret == 1)
                    {
                        // The server either does not know the project or reports a status other
                        // than 1, so the whole project is uploaded and no remote tables are
                        // recorded.
                        if (respEntityData.Content.IsNew == 1 || respEntityData.Content.Status != 1)
                        {
                            //云端无此工程，整体上传
                            return CloudUpdateStatus.New;
                        }
                        //云端有最新数据
                        respEntityData.Content.DataList.ForEach(x =>
                        {
                            // Table ids are recorded so StartSync can pull just these tables in a
                            // two-way sync.
                            _remoteUpdateTableList.Add(x.tableId);
                        });
                        // The result is chosen from a two-by-two table. For example, 2 remote
                        // entries and no local changed tables give RemoteNew. 0 remote entries and
                        // 3 local ones give LocalNew. Both non-empty gives LocalAndRemoteNew, and
                        // both empty gives NoNew.
                        bool remoteHasData = respEntityData.Content.DataList.Count > 0;
                        bool localHasData = project.GetUpdateTable().Count > 0;
                        if (remoteHasData && localHasData==false)
                        {
                            //云端有最新版本，本地无变化
                            return CloudUpdateStatus.RemoteNew;
                        }
                        else if (!remoteHasData &localHasData)
                        {
                            //本地有更新，云端无更新
                            return CloudUpdateStatus.LocalNew;
                        }
                        else if (remoteHasData & localHasData)
                        {
                            //云端和本地都有更新
                            return CloudUpdateStatus.LocalAndRemoteNew;
                        }
                        else
                        {
                            //本地 和云端都没有新的更新
                            return CloudUpdateStatus.NoNew;
                        }
                    }
                    else if (respEntityData.ret == -19)
                    {
                        //云端异地登陆
                        return CloudUpdateStatus.OtherLogin;
                    }
                    else
                    {
                        //其他错误
                        return CloudUpdateStatus.Not;
                    }
                });
                // The task is started explicitly because it was built with new Task rather than
                // StartNew.
                task.Start();
                return task.Result;
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error("转云检查更新失败", ex);
                // Callers see every failure, network or parsing, as Not, and StartSync treats Not
                // as "do not sync".
                return CloudUpdateStatus.Not;
            }
        }


        /// <summary>
        /// 检查网络是否可用
        /// </summary>
        /// <returns></returns>
        public bool CheckNet()
        {
            try
            {
                // No request is sent. The result is false only if constructing WebReqBehavior
                // throws; otherwise it is true.
                var webReq = new WebReqBehavior();
                _hasNet = true;
                return _hasNet;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns></returns>
        public UserInfo GetUserInfo()
        {
            // Built from LoginStatus alone, without a server call, so UserName is empty or stale
            // until Login succeeds.
            return new UserInfo() {
                UserName = LoginStatus.Instance.UserName
            };
        }

        /// <summary>
        /// 获取用户空间信息
        /// </summary>
        /// <returns></returns>
        public UserSpace GetUserSpace()
        {
            // There is no try/catch here, so a network or parsing failure reaches the caller as an
            // AggregateException from task.Result.
            var task = new Task<UserSpace>(() => {
                var webReq = new WebReqBehavior();
                var reqEntity = new ReqEntityBase();
                string res = webReq.Post("Account/GetMemberSpace", reqEntity);
                var resEntityData = JsonHelper.DeserializeObject<ReqRespData<RepRespGetMemberSpace>>(res);
                var result = new UserSpace();
                // On any non-1 ret the caller gets a UserSpace with default values, and the raw
                // response is logged.
                if (resEntityData != null && resEntityData.ret == 1)
                {
                    result.FreeSpace = resEntityData.Content.FreeSpace;
                    result.TotalSpace = resEntityData.Content.TotalSpace;
                    result.UsedSpace = resEntityData.Content.UsedSpace;
                }
                else
                {
                    PmLogFactory.Instance.Error("获取用户空间失败：" + res);
                }
                return result;
            });
            task.Start();
            return task.Result;
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPwd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Login(string userNo, string userPwd,bool pwdHasEncode, out string msg)
        {
            // This default message covers paths that return false without setting a more specific
            // one.
            msg = "登陆失败";
            try
            {
                var webReq = new WebReqBehavior();
                //获取公钥
                string appKey = string.Empty;
                // Fetching the key from the configured SecretUrl starts first, so it runs while
                // the password is being prepared.
                var task = new Task<string>(() =>
                {
                    return webReq.Get(ConfigurationManager.SoftInfomation.SecretUrl);
                });
                task.Start();

                var reqEntity = new ReqEntityLogin();
                reqEntity.loginNo = userNo;
                // An already-encoded password is sent as given; a plain one is hashed by
                // FileHelper.StrToMD5 first.
                if (pwdHasEncode)
                {
                    reqEntity.pwd = userPwd;
                }
                else
                {
                    reqEntity.pwd = FileHelper.StrToMD5(userPwd);
                }
                // The login post runs only after the key request finishes, and it uses that result
                // as appKey. If either step throws, .Result raises an AggregateException, which is
                // caught below.
                string res = task.ContinueWith(getTask =>
                {
                    appKey = getTask.Result;
                    return webReq.Post("Account/Login", reqEntity,String.Empty, appKey,true);
                }).Result;

                var resEntityData = JsonHelper.DeserializeObject<ReqRespData<ReqRespLogin>>(res);
                if (resEntityData != null && resEntityData.ret == 1)
                {
                    //登陆成功
                    msg = "登陆成功";
                    
                    PmLogFactory.Instance.Debug($"云服务登陆成功：{resEntityData.Content.Mid}");
                    // The keys below are what later requests and the heartbeat rely on; EncryptKey
                    // is sent with each heartbeat.
                    _isLogined = true;
                    LoginStatus.Instance.EncryptKey = resEntityData.Content.EncryptKey;
                    LoginStatus.Instance.Key = resEntityData.Content.Key;
                    LoginStatus.Instance.UserId = resEntityData.Content.Mid;
                    LoginStatus.Instance.UserName = resEntityData.Content.MName;
                    LoginStatus.Instance.AppKey = resEntityData.Content.AppKey;
                    LoginStatus.Instance.SetIsOtherUserLogined(false);
                    // Starts only after LoginStatus is filled, because the heartbeat reads
                    // EncryptKey from it.
                    StartLoginHeart();
                    return true;
                }
                else if (resEntityData != null && resEntityData.ret == -12)
                {
                    // ret -12 gets its own user message; every other failure, including a null
                    // response, gets the generic one.
                    PmLogFactory.Instance.Error($"云服务登陆失败:{resEntityData.msg}");
                    msg = "获取登录信息异常";
                }
                else
                {
                    PmLogFactory.Instance.Error($"云服务登陆失败:{resEntityData?.msg}");
                    msg = "登陆失败";
                }

            }
            catch (Exception ex)
            {
                msg = "登陆失败";
                PmLogFactory.Instance.Error($"云服务登陆失败", ex);
            }

            return false;
        }

        /// <summary>
        /// 启动登陆心跳
        /// </summary>
        private void StartLoginHeart()
        {
            // A new source is created per login, and the Work loop reads this field on each pass.
            _loginTokenSource = new CancellationTokenSource();
            void Work()
            {
                long ticks = DateTime.Now.Ticks;
                int error = 0;
                string msg = String.Empty;
                while (true)
                {
                    // Cancellation is checked only after each 5-second sleep, so after Logout the
                    // loop can run up to about 5 seconds before it ends.
                    Thread.Sleep(5000);
                    if (_loginTokenSource.IsCancellationRequested)
                    {
                        PmLogFactory.Instance.Debug("登陆心跳结束");
                        return;
                    }

                    // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. After
                    // twelve 5 s sleeps the value is 60, which is not greater than 60, so the
                    // first heartbeat goes out at about 65 s and then roughly every 65 s.
                    if ((DateTime.Now.Ticks - ticks) / 10000000 > 60)
                    {
                        //60s检查一次
                        ticks = DateTime.Now.Ticks;
                        try
                        {
                            var webReq = new WebReqBehavior();
                            var reqEntity = new ReqEntityCheckLogin();
                            reqEntity.encryptKey = LoginStatus.Instance.EncryptKey;
                            string res = webReq.Post("Account/HeartBeat", reqEntity);
                            var resEntityData = JsonHelper.DeserializeObject<ReqRespRet>(res);
                            if (resEntityData != null && resEntityData.ret == 1)
                            {
                                PmLogFactory.Instance.Debug("登陆心跳成功");
                                // A success resets the failure count, so only consecutive failures
                                // end the session.
                                error = 0;
                                continue;
                            }
                            PmLogFactory.Instance.Error($"登陆心跳失败:{res}");
                            msg = "账号已异地登陆";
                            // ret -19 ends the session at once, without waiting for three
                            // failures, and marks LoginStatus as taken over by another login.
                            if (resEntityData != null && resEntityData.ret == -19)
                            {
                                //云端其他登陆
                                _isLogined = false;
                                LoginStatus.Instance.SetIsOtherUserLogined(true);
                                LoginStatus.Instance.Reset();
                                LogoutEvent?.Invoke(msg);
                                return;
                            }

                        }
                        catch (HttpRequestException ex)
                        {
                            // Only HttpRequestException is caught here. Any other exception
                            // escapes Work and ends the loop without resetting state or raising
                            // LogoutEvent.
                            msg = "服务器或网络繁忙";
                            PmLogFactory.Instance.Error("登陆心跳异常", ex);
                        }
                        error++;
                        // The third consecutive failure, whether a bad ret or an HTTP error,
                        // leaves the loop, about 3 heartbeat periods after the first failure.
                        if (error == 3)
                        {
                            break;
                        }
                    }
                }
                //连接服务器异常
                _isLogined = false;
                LoginStatus.Instance.Reset();
                LogoutEvent?.Invoke(msg);

            }

            // The token only stops Work from starting if it is already cancelled; after that,
            // stopping relies on the IsCancellationRequested check. The continuation runs however
            // Work ends, including by an exception.
            Task.Factory.StartNew(Work, _loginTokenSource.Token)
                .ContinueWith((task) =>
                {
                    PmLogFactory.Instance.Debug("异步任务成功完成");
                });
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Logout()
        {
            // Only the heartbeat's token is cancelled. LogoutEvent is not raised here because the
            // caller started the logout.
            _loginTokenSource?.Cancel();
            _isLogined = false;
            LoginStatus.Instance.Reset();
        }

        /// <summary>
        /// 获取工程列表
        /// </summary>
        /// <returns></returns>
        public List<VeldeVo.ZL.IModule.Model.ProjectInfo> GetProjectList()
        {
            try
            {
                var task = new Task<List<VeldeVo.ZL.IModule.Model.ProjectInfo>>(() =>
                {
                    var webReq = new WebReqBehavior();
                    var reqEntity = new ReqEntityGetProjectList();
                    // Page 1 with a page size of int.MaxValue asks for all projects in a single
                    // response.
                    reqEntity.pageNum = 1;
                    reqEntity.pageSize = int.MaxValue;
                    string res = webReq.Post( "PackInfo/GetProjectList", reqEntity);
                    var resEntityData = JsonHelper.DeserializeObject<ReqResp<RespEntityProject>>(res);
                    var projects = new List<VeldeVo.ZL.IModule.Model.ProjectInfo>();
                    if (resEntityData != null && resEntityData.ret == 1)
                    {
                        // Server fields are copied one-to-one into the module's ProjectInfo.
                        resEntityData.content.DataList.ForEach(x => {
                            var projectInfo = new VeldeVo.ZL.IModule.Model.ProjectInfo();
                            projectInfo.ProjectName = x.projectName;
                            projectInfo.Version = x.version;
                            projectInfo.AttachmentCount = x.attachmentCount;
                            projectInfo.FileCount = x.fileCount;
                            projectInfo.GmtSync = x.gmtSync;
                            projectInfo.GmtCreate = x.gmtCreate;
                            projectInfo.LocalPjId = x.localPjId;
                            projectInfo.PjId = x.pjId;
                            projectInfo.ProjectSize = x.projectSize;
                            projects.Add(projectInfo);
                        });
                    }
                    else
                    {
                        PmLogFactory.Instance.Error("获取工程列表失败:" + res);
                    }
                    return projects;
                });
                task.Start();

                return task.Result;
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error("获取工程列表失败", ex);
            }
            // Failure on any path gives an empty list, never null.
            return new List<VeldeVo.ZL.IModule.Model.ProjectInfo>();

        }

        /// <summary>
        /// Holds the operation running now, shared by StartSync and DownloadProject, so its
        /// temporary data can be cleared after a failure.
        /// </summary>
        private CloudProjectOper projectOper;
        public CloudUpdateStatus StartSync(IProjectMge project, string tmpProjectPath, out string msg)
        {
            msg = "同步失败";
            // Resets the shared task state before a new run; the catch blocks below call Cancel on
            // it.
            TaskStatus.Instance.Reset();

            // Must run before the operation is built, because it sets _projectId and
            // _remoteUpdateTableList for this project.
            var status = CheckUpdate(project);
            //云端异地登陆
            if (status == CloudUpdateStatus.OtherLogin)
            {
                msg = "账号已异地登陆";
                return status;
            }

            //检查更新失败，不转云
            if (status == CloudUpdateStatus.Not)
            {
                return status;
            }

            //没有最新工程，不转云
            if (status == CloudUpdateStatus.NoNew)
            {
                return status;
            }

            projectOper = null;
            try
            {
                // At this point status is New, RemoteNew, LocalNew or LocalAndRemoteNew.
                if (status != CloudUpdateStatus.Not && status != CloudUpdateStatus.NoNew)
                {
                    //处理任务
                    var task = Task.Factory.StartNew(() =>
                    {
                        // New uploads the whole project under _projectId. The three other statuses
                        // run a two-way sync limited to the tables the server reported.
                        if (status == CloudUpdateStatus.New)
                        {
                            //同步工程到云端
                            projectOper = new CloudUploadProjectOper(tmpProjectPath, project, _projectId);
                        }
                        else
                        {
                            //双向同步
                            projectOper = new CloudSyncProjectOper(tmpProjectPath, project, _projectId, _remoteUpdateTableList);
                        }

                        // Progress is forwarded through this instance's SyncEvent so callers
                        // subscribe in one place whichever operation runs.
                        projectOper.SyncEvent += (stage, progress, currProgress) =>
                        {
                            SyncEvent?.Invoke(stage, progress, currProgress);
                        };
                        projectOper.Execute();
                    });
                    // Blocks until Execute finishes; an exception inside comes out as an
                    // AggregateException.
                    task.Wait();
                    return status;
                }
            }
            catch (AggregateException e)
            {
                TaskStatus.Instance.Cancel();
                // Each inner exception is logged. If several are SyncExceptions, the last one's
                // message is the one reported.
                foreach (var item in e.InnerExceptions)
                {
                    PmLogFactory.Instance.Error("转云失败", item);
                    if (item is SyncException ex)
                    {
                        msg = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                TaskStatus.Instance.Cancel();
                PmLogFactory.Instance.Error("转云失败", ex);
            }
            // projectOper can still be null if the failure came before or during its construction.
            projectOper?.ClearData();
            // A failed sync always reports Not, whatever status the check returned.
            return CloudUpdateStatus.Not;

        }

        /// <summary>
        /// 下载工程
        /// </summary>
        /// <param name="tmpProjectPath"></param>
        /// <param name="projectInfo"></param>
        /// <returns></returns>
        public bool DownloadProject(string tmpProjectPath, VeldeVo.ZL.IModule.Model.ProjectInfo projectInfo, out string msg)
        {
            msg = "导入工程失败";
            projectOper = null;
            try
            {
                //处理任务
                var task = Task.Factory.StartNew(() =>
                {
                    //下载工程到本地
                    projectOper = new CloudDownloadProjectOper(tmpProjectPath, projectInfo);
                    projectOper.SyncEvent += (stage, progress, currProgress) =>
                    {
                        SyncEvent?.Invoke(stage, progress, currProgress);
                    };
                    projectOper.Execute();
                });
                // Blocks until the download finishes; true means Execute returned without
                // throwing.
                task.Wait();
                return true;
            }
            catch (AggregateException ae)
            {
                PmLogFactory.Instance.Error("导入工程失败",ae);
                TaskStatus.Instance.Cancel();
                foreach (var item in  ae.InnerExceptions)
                {
                    if (item is SyncException ex)
                    {
                        msg = ex.Message;
                    }
                }
                
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error("导入工程失败", ex);
            }
            // Clears the partial download data from the failed operation, if one was created.
            projectOper?.ClearData();
            return false;
        }

        /// <summary>
        /// 删除云端工程
        /// </summary>
        /// <param name="pjId"></param>
        /// <returns></returns>
        public bool DeleteProject(int pjId)
        {
            try
            {
                var task = new Task<bool>(() =>
                {
                    var webReq = new WebReqBehavior();
                    var reqEntity = new ReqEntityDeleteProject();
                    reqEntity.PjId = pjId;
                    // Sends only the server-side PjId, as found in ProjectInfo.PjId from
                    // GetProjectList.
                    string res = webReq.Post("PackInfo/DeletePackUrl", reqEntity);
                    var resEntityData = JsonHelper.DeserializeObject<ReqRespRet>(res);
                    // Only ret 1 counts as deleted; any other reply is logged and reported as
                    // false.
                    if (resEntityData != null && resEntityData.ret == 1)
                    {
                        return true;
                    }
                    PmLogFactory.Instance.Error("删除工程失败:"+res);
                    return false;
                });
                task.Start();
                return task.Result;
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Error("删除工程失败",ex);
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Raised from the heartbeat thread with a reason when the session ends by another login or
        /// after three failed heartbeats, so handlers run off the caller's thread.
        /// </summary>
        public event LogoutEventDelegate LogoutEvent;
    }
}
