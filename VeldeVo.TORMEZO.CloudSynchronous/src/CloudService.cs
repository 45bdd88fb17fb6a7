/*
 * Runs one synchronization of a local database file with a server and passes its progress and
 * result on through public events. StartProcess reads table metadata through the registered IDal
 * and asks the server for the project version. It then takes one of two paths: it uploads the
 * whole file and polls the server import while triggers are built on a temporary copy, or it
 * ensures triggers exist on the file and hands over to a socket client, blocking until the shared
 * wait handle is signaled. The dal and trigger implementations must be registered before every
 * run, because StartProcess clears the Autofac state when it ends.
 */
using System;
using System.IO;
using Autofac;

using VeldeVo.Log;
using VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model;
using VeldeVo.TORMEZO.CloudSynchronous.EnumObject;
using VeldeVo.TORMEZO.CloudSynchronous.WebAPI;
using VeldeVo.TORMEZO.CloudCommon.EnumObject;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    public class CloudService
    {

        //静态 CloudService       
        private static CloudService Instance;

        /// <summary>
        /// 同步进度事件委托
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="num"></param>
        /// <param name="total"></param>
        public delegate void SynchProgressDelegate(SynchProgressType typeID, int num, int total);
        /// <summary>
        /// 同步结果事件委托
        /// </summary>
        /// <param name="result"></param>
        public delegate void SynchResultDelegate(SynchResult result, int localVer);

        #region 发布同步触发相关事件
        /// <summary>
        /// 同步进度事件
        /// </summary>
        public event SynchProgressDelegate SynchProgressHandle;
        /// <summary>
        /// 同步结果事件
        /// </summary>
        public event SynchResultDelegate SynchResultHandle;
        #endregion

        /// <summary>
        /// 用于同步等待与发布结果事件的状态信号
        /// </summary>
        private EventWaitHandle _SynchSuccessHandle = new AutoResetEvent(false);


        /// <summary>
        /// Not public, so outside code obtains the shared instance through CurrentClass.
        /// </summary>
        protected CloudService()//构造函数
        {


        }

        //公开方法                       

        public static CloudService CurrentClass()//获取当前类的实例

        {

            // The instance is created on the first call and the same object is returned on every
            // later call.
            if (Instance == null)
            {

                Instance = new CloudService();

            }

            return Instance;

        }




        /// <summary>
        /// Blocks the caller until the run ends. excludeTableList names tables to leave out of
        /// trigger handling. waitTimeOut and pageSize go to the socket client, and
        /// tempDirectoryPath goes to the client and also holds the working copy on the first-import
        /// path. Errors are logged and rethrown as a plain Exception that carries only the message.
        /// </summary>
        public void StartProcess(string dbPath, string serverRootPath, string userID, string token, string proGuid, string version, int localVer, double clientPackageVer, int waitTimeOut, string tempDirectoryPath, List<string> excludeTableList,int pageSize)
        {
            try
            {
                // A missing file is reported as a Failed result with the caller's localVer, and
                // the run ends without throwing.
                if(!File.Exists(dbPath))
                {//文件不存在，发布失败结果，并取消同步操作
                    PmLog.Instance.Error(typeof(ResolveSocket), "业务库数据同步错误：数据文件未能正确识别，请确认！");

                    SynchResultFunction(SynchResult.Failed, localVer);
                    return;
                }

                // This resolve throws unless RegisterDalInterface has been called since the last
                // run ended.
                var dal = AutofacHelper.GetFromFac<IDal>();
                
                List<ConstraintTableInfo> cons = SetConstraintTableInfo(excludeTableList, dal, dbPath);
               
                DataRequest dataService = new DataRequest();
                //1：第一步：获取专业版本；获取端口；
                var query = dataService.ProInfoQuery(serverRootPath, userID, token, proGuid, version, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // A server version of 0 selects the first-import path, which returns at its end
                // and never reaches the socket client below.
                if (query.proVer == 0)
                {//要进行大的数据包导入：其中包含数据库文件的上传；服务器进行数据导入操作；
                   
                    try
                    {
                        PmLog.Instance.Info(typeof(CloudService), "第一次导入上传业务库：Start!");
                        // Upload progress is passed on as FileUpload, and this handler is detached
                        // again on both the success exit and the failure exit of this block.
                        DataResolveBasic.ImportUploadPrograssHandle += ImportUploadPrograssResolve;
                        
                        //1：将数据库文件上传到服务器上；
                        var import = dataService.ProImport(serverRootPath, userID, token, proGuid, version, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), new HashSet<string> { dbPath });

                        PmLog.Instance.Info(typeof(CloudService), "第一次同步上传业务库：Finished!");
                        PmLog.Instance.Info(typeof(CloudService), "第一次同步服务器业务数据同步：Start!");

                        //2：本地备份一份数据库文件（复制一份原始的数据）；本地进行业务数据更新（为了保存原始数据）
                        FileInfo fi = new FileInfo(dbPath);
                        // A fresh Guid prefix gives each working copy its own name, so the
                        // non-overwriting File.Copy below does not collide with an earlier copy.
                        string tempDbPath = Path.Combine(tempDirectoryPath, System.Guid.NewGuid().ToString("") + fi.Name);
                        File.Copy(dbPath, tempDbPath);

                        // Opening the helper on the copy starts a transaction there; the original
                        // file stays untouched until SetTrigger copies the working copy back over
                        // it.
                        var trigger = new global::CloudSynchronous.Common.SQLiteTriggerHelper(tempDbPath);

                        //3：在副本上创建触发器(方便后继进行数据操作)；
                        var currenttask = System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            // Trigger creation runs on a pool thread while this thread polls the
                            // server, and it is awaited only in SetTrigger.
                            trigger.CreateTrigger(cons);

                        });

                        // The loop ends only on a Sucessful or Failed status, or when a call
                        // throws.
                        while (true)
                        {
                            //业务数据同步检查
                            var check = dataService.ProImportCheck(serverRootPath, userID, token, proGuid, import.taskId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                            // On success, the trigger task is awaited and the copy replaces the
                            // original before the final percent and the OnlyLocal result are
                            // published.
                            if (check.execStatus == ExecStatus.Sucessful)
                            {
                                //线程等待
                                SetTrigger(currenttask, trigger, tempDbPath, dbPath);

                                PmLog.Instance.Info(typeof(CloudService), "第一次同步服务器业务数据同步：Finished!");

                                Console.WriteLine("百分比:" + check.percent);
                                SynchProgressHandle?.Invoke(SynchProgressType.ServerDBImport, check.percent, 100);

                                //发布完成事件
                                SynchResultFunction(SynchResult.OnlyLocal, localVer);


                                break;
                            }
                            // Failure also copies the working copy back over the original before
                            // throwing; the inner catch detaches the upload handler and the outer
                            // catch logs the message.
                            if (check.execStatus == ExecStatus.Failed)
                            {
                                //线程等待
                                SetTrigger(currenttask, trigger, tempDbPath, dbPath);
                                throw new Exception("第一次同步服务器业务数据失败!");
                            }
                            else if (check.execStatus == ExecStatus.Running)
                            {
                                // A Running status waits two seconds and reports the current
                                // percent before the server is asked again.
                                Thread.Sleep(2000);
                                //发布进度
                                SynchProgressHandle?.Invoke(SynchProgressType.ServerDBImport, check.percent, 100);
                            }
                        }
                       
                        DataResolveBasic.ImportUploadPrograssHandle -= ImportUploadPrograssResolve;
                        return;
                     

                    }
                    catch (Exception ex)
                    {
                        DataResolveBasic.ImportUploadPrograssHandle -= ImportUploadPrograssResolve;
                        throw new Exception(ex.Message);
                    }
                }
                //2：生成PM5D触发器（新建数据库的对象）
                var triggerHelper = new global::CloudSynchronous.Common.SQLiteTriggerHelper(dbPath);
                //业务逻辑改变：如果原业务库中非触发器数据表>0触发器数目,则进行触发器创建，并进行触发器更新；
                triggerHelper.CreateTriggerIfNonExist(cons);
                // Release closes the transaction and connection on dbPath before the socket client
                // is given the same path.
                triggerHelper.Release();
                //3：添加同步 委托事件
                ResolveSocket.SynchResultHandle += SynchResultFunction;
                // SynchResultFunction detaches itself after its first call. SynchProgressResolve
                // stays attached unless the wait below fails or ImportUploadPrograssResolve
                // removes it.
                ResolveSocket.SynchProgressHandle += SynchProgressResolve;

                //4：开启SOCKET连接
                var client = new DotNettyClient(dbPath, query.serverIp, query.port, userID, proGuid, localVer, clientPackageVer,
                   _SynchSuccessHandle, waitTimeOut, tempDirectoryPath, cons, dal,pageSize );
                try
                {
                    // No timeout is applied here. Once the AutoResetEvent releases this wait it
                    // resets itself, so the next run waits again.
                    this._SynchSuccessHandle.WaitOne();
                    PmLog.Instance.Info(typeof(CloudService), "同步结束：End!");
                }
                catch (Exception ex)
                {
                    ResolveSocket.SynchResultHandle -= SynchResultFunction;
                    ResolveSocket.SynchProgressHandle -= SynchProgressResolve;
                    throw new Exception(ex.Message);
                }
              
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudService), "同步业务库错误:" + ex.Message);
                throw new Exception(ex.Message);
            }
            finally
            {
                // Clearing both means the next run builds a new container from fresh
                // registrations, so the Register methods must be called again before it.
                AutofacHelper.Builder = null;
                AutofacHelper.Container = null;

            }
        }

        /// <summary>
        /// Waits for the background trigger task and logs its failure instead of rethrowing it. In
        /// every case it then closes the helper's connection, overwrites the original file with the
        /// working copy and deletes the copy. Release comes first so the copy's connection is
        /// closed before the file is copied and deleted.
        /// </summary>
        private void SetTrigger(System.Threading.Tasks.Task task, global::CloudSynchronous.Common.SQLiteTriggerHelper trigger, string tempDbPath, string filePath)
        {
            try
            {
                task.Wait();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudService), ex);
            }
            finally
            {
                trigger.Release();

                File.Copy(tempDbPath, filePath, true);
                File.Delete(tempDbPath);

            }
        }

       
        /// <summary>
        /// Builds one ConstraintTableInfo for each table not named in excludeTableList. Columns and
        /// constraint fields are ordered by the keys the dal returns. The connection is disposed
        /// whether or not reading succeeds.
        /// </summary>
        private List<ConstraintTableInfo> SetConstraintTableInfo(List<string> excludeTableList, IDal dal, string path)
        {
            try
            {
                dal.StartConnection(path);

                List<ConstraintTableInfo> tableInfoList = new List<ConstraintTableInfo>();

                List<string> tables = dal.GetAllTables();

                List<string> updateTables = dal.GetUpdateTable();

                tables.ForEach(s =>
                {
                    // Excluded names are compared ignoring case under the current culture.
                    if (excludeTableList.All(x => !string.Equals(x, s, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        ConstraintTableInfo table = new ConstraintTableInfo();
                        table.tableName = s;

                        var tableInfo = dal.GetTableInfo(s);
                        table.columns = tableInfo.OrderBy(x => x.Key).Select(x => x.Value).ToList();
                        var constraintFileds = dal.GetUniqueOrPrimaryIndexInfo(s);
                        // A table with no unique or primary index falls back to its first column.
                        // For example, a table with columns keyed 0 for ID and 1 for Name and no
                        // index gets ID as its only constraint field. First throws if a table
                        // reports no columns.
                        table.constraintFileds = constraintFileds.Count == 0 ? new List<string> { table.columns.First() } : constraintFileds.OrderBy(x => x.Key).Select(x => x.Value).ToList();


                        // A null update-table list marks every table as not updated.
                        table.isUpdate = updateTables?.Any(z => string.Equals(z, s, StringComparison.CurrentCultureIgnoreCase)) ?? false;

                        tableInfoList.Add(table);

                    }
                });
                return tableInfoList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dal?.DbConnDispose();

            }
        }








        #region GetSeq:获取单号

        /// <summary>
        /// seqType is cast straight to SeqType. Any failure is logged and turned into -1, so
        /// callers must treat -1 as no number.
        /// </summary>
        public int GetSeq(string serverRootPath, string userID, string token, int seqType,string proGuid)
        {
            try
            {
                DataRequest dataHelper = new DataRequest();
                return dataHelper.ProSeq(serverRootPath, userID, token, proGuid, (SeqType)seqType, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudService), ex);
                return -1;
            }
        }

        #endregion


        #region GetCloudProVer:获取专业的版本

        /// <summary>
        /// Repeats the first server query of StartProcess on its own; unlike GetSeq, it lets
        /// request errors reach the caller.
        /// </summary>
        public int GetCloudProVer(string serverRootPath, string userID, string token, string proGuid, string version)
        {
            try
            {
                DataRequest dataHelper = new DataRequest();
                return dataHelper.ProInfoQuery(serverRootPath, userID, token, proGuid, version, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).proVer;
               
            }
            catch (Exception)
            {              
                throw;
            }
        }

        #endregion

        #region 事件触发与响应

        /// <summary>
        /// Called both by ResolveSocket and directly by StartProcess. It publishes to outside
        /// subscribers, then detaches from ResolveSocket, so a later socket result is not passed on
        /// until StartProcess subscribes again.
        /// </summary>
        private void SynchResultFunction(SynchResult result, int proVer)
        {
            PmLog.Instance.Info(typeof(CloudService), string.Format("同步结果事件触发!结果:{0}；版本:{1}!" , result , proVer));
            //调用方法
            SynchResultHandle?.Invoke(result, proVer);
            //解除方法绑定
            ResolveSocket.SynchResultHandle -= SynchResultFunction;
        }

        /// <summary>
        /// Passes upload progress on as FileUpload, and also detaches the data-transfer handler
        /// from ResolveSocket.
        /// </summary>
        private void ImportUploadPrograssResolve(int num, int total)
        {

            //调用方法
            SynchProgressHandle?.Invoke(SynchProgressType.FileUpload, num, total);
            ResolveSocket.SynchProgressHandle -= SynchProgressResolve;
        }

        /// <summary>
        /// Passes socket transfer progress on as DataTransfer.
        /// </summary>
        private void SynchProgressResolve(int num, int total)
        {
            //调用方法
            SynchProgressHandle?.Invoke(SynchProgressType.DataTransfer, num, total);
        }

        #endregion


        #region 外部接口依赖注入方法
        /// <summary>
        /// The given object becomes the ITrigger instance of the next container, so it must be
        /// registered before the container is first read in a run.
        /// </summary>
        public void RegisterTriggerInterface<T>(T obj)where T:class
        {
              AutofacHelper.Builder.RegisterInstance(obj).As<ITrigger>();
        }
        /// <summary>
        /// The same as above for IDal, which StartProcess resolves before anything else.
        /// </summary>
        public void RegisterDalInterface<T>(T obj) where T : class
        {
            AutofacHelper.Builder.RegisterInstance(obj).As<IDal>();
        }
        #endregion
    }
}
