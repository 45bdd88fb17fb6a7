/*
 * Runs the client side of a table-by-table database sync over a DotNetty channel: StartAsync asks
 * the server to begin, and the Resolve* methods handle the server's replies. When the server
 * reports changed tables, the database file is copied, the copy is changed inside one transaction,
 * and on the final reply it is checked and copied back over the original; otherwise the original
 * file is used directly. Downloads for every server table run first on a background task, then
 * uploads for every locally changed table, and each request waits on an AutoResetEvent that the
 * matching response handler sets. Keys the server deleted are kept in deleteList during downloads,
 * so the uploads can send locally changed rows back as updates. A run ends with a DONE request on
 * success or a CANC request on failure or timeout, and the handlers for those replies close the
 * connection and channel, release the caller's wait handle and raise the static result event.
 */
using VeldeVo.Common;
using VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model;
using VeldeVo.TORMEZO.CloudSynchronous.EnumObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static VeldeVo.TORMEZO.CloudSynchronous.DataResolve.ModelDal;
using PmModels;
using CloudSynchronous.Common;
using VeldeVo.Log;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 同步非最新版,副本并更新版本号
    /// 本地有修改,访问服务比较后concat更新
    /// 本地无修改,直接更新
    /// 最新版或同步失败直接用副本覆盖
    /// 
    /// 无 副本，没有更新版本号，没有本地更新记录
    /// 无 副本，没有更新版本号，有本地更新记录
    /// 有 副本，有更新版本号，没有本地更新记录
    /// 有 副本，有更新版本号，有本地更新记录
    /// 事务:全部更新和发送服务器失败则回退本地
    /// </summary>
    public class ResolveSocket
    {
        /// <summary>
        /// Progress callback giving num finished steps out of total, where each table counts for
        /// two steps: one for changed rows and one for deletions.
        /// </summary>
        public delegate void SynchProgressDelegate(int num, int total);
        /// <summary>
        /// Final outcome callback with a project version: the server's proVer after a finished
        /// sync, otherwise the version this instance was built with.
        /// </summary>
        public delegate void SynchResultDelegate(SynchResult result,int proVer);

        /// <summary>
        /// Id assigned by the server in the start reply and sent back with the DONE and CANC
        /// requests.
        /// </summary>
        private string _SyncId;
        /// <summary>
        /// Tables the server has changes for; when this is nonempty, downloads run and all writes
        /// go to a copy of the database file.
        /// </summary>
        List<string> serverUpdateTableList;
        List<ConstraintTableInfo> constraintTableInfos;
        /// <summary>
        /// Local tables with changes to upload, taken from the data field of the start reply.
        /// </summary>
        List<ServerTableInfo> localUpdateTableList;
        /// <summary>
        /// Keys deleted by the server, per table, filled while downloading and read while
        /// uploading; table names compare without regard to case, and TryClose empties the
        /// dictionary.
        /// </summary>
        Dictionary<string, List<string>> deleteList;
        IDal dal;
        /// <summary>
        /// Static, so one flag is shared by all instances, and each constructor resets it to false;
        /// once it is set, later failures do not send another CANC request.
        /// </summary>
        private static bool cancelFlag;
        /// <summary>
        /// The caller's handle, set on the nothing-to-do, done, cancel and Dispose paths.
        /// </summary>
        private EventWaitHandle _SynchHandle;

        /// <summary>
        /// Static events, so handlers attached once receive results and progress from every
        /// instance.
        /// </summary>
        public static event SynchResultDelegate SynchResultHandle;
        public static event SynchProgressDelegate SynchProgressHandle;

        /// <summary>
        /// Version given at construction; it is sent with download requests and reported on
        /// failure, while ResolveDone reports the server's version without storing it here.
        /// </summary>
        int localVer { get; set; }
        /// <summary>
        /// Total progress steps, two per table on each side; Num counts the steps finished so far.
        /// </summary>
        int UnionUpdateCnt { get; set; }
        int Num { get; set; }
        /// <summary>
        /// Transaction on the copy; it stays null when no copy is made, and the dal calls then
        /// receive a null transaction.
        /// </summary>
        DbTransaction DbTrans { get; set; }
        /// <summary>
        /// Handles shared between the background task and the response handlers: each request waits
        /// on the handle its reply handler sets, and an AutoResetEvent lets one wait through for
        /// each set.
        /// </summary>
        EventWaitHandle _DownModWaitHandle = new AutoResetEvent(false);
        EventWaitHandle _DownDelWaitHandle = new AutoResetEvent(false);
        EventWaitHandle _UpModWaitHandle = new AutoResetEvent(false);
        EventWaitHandle _UpDelWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Set by UploadModifyData and UploadRemoveData themselves when a table's pages are
        /// finished or its upload fails, so LocalDataResolve can move on.
        /// </summary>
        EventWaitHandle _UpModSucWaitHandle = new AutoResetEvent(false);
        EventWaitHandle _UpDelSucWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Timeout in milliseconds used by every WaitOne in a run.
        /// </summary>
        int WaitTimeOut { get; set; }
        string FormalDbPath { get; set; }
        /// <summary>
        /// Path of the copy inside the temp folder; it stays null when no copy is made.
        /// </summary>
        string TempDbPath { get; set; }
        /// <summary>
        /// 临时文件夹
        /// </summary>
        string TempDirectoryFullPath { get; set; }
        /// <summary>
        /// Sent to the server with the DONE request.
        /// </summary>
        double ClientPackageVer { get; set; }
        /// <summary>
        /// Channel that every request goes through; it must be set with SetChannelHandlerContext
        /// before StartAsync is called.
        /// </summary>
        global::DotNetty.Transport.Channels.IChannelHandlerContext Context { get; set; }
        /// <summary>
        /// Rows per upload page, and also the number of keys per page of deletions.
        /// </summary>
        int PageSize { get; set; }
        /// <summary>
        /// Only stores settings; nothing is opened or sent until StartAsync is called and the start
        /// reply arrives.
        /// </summary>
        public ResolveSocket(string dbPath, int localver, double clientPackageVer, EventWaitHandle _SynchSuccessHandle, int waitTimeOut, string tempDirectoryPath, List<ConstraintTableInfo> cons, IDal dal, int pageSize)
        {
            this.FormalDbPath = dbPath;
            this.localVer = localver;
            this.deleteList = new Dictionary<string, List<string>>(StringComparer.CurrentCultureIgnoreCase);
            this._SynchHandle = _SynchSuccessHandle;
            this.dal = dal;
            this.WaitTimeOut = waitTimeOut;
            cancelFlag = false;
            TempDirectoryFullPath = tempDirectoryPath;
            ClientPackageVer = clientPackageVer;
            constraintTableInfos = cons;
            PageSize = pageSize;
        }
        public void SetChannelHandlerContext(global::DotNetty.Transport.Channels.IChannelHandlerContext ctx)
        {
            Context = ctx;
        }
        /// <summary>
        /// Ends a run early: it rolls back only while the connection is still usable, removes the
        /// copy if one was made, and reports Failed with the starting version.
        /// </summary>
        public void Dispose()
        {
            if (DbTrans != null && DbTrans.Connection != null && DbTrans.Connection.State != ConnectionState.Broken && DbTrans.Connection.State != ConnectionState.Closed)
                DbTrans?.Rollback();
            TryClose();
            if (serverUpdateTableList?.Count > 0 && !string.IsNullOrEmpty(TempDbPath))
            {
                File.Delete(TempDbPath);
            }
            _SynchHandle.Set();
            SynchResultHandle?.Invoke(SynchResult.Failed,localVer);
        }
        /// <summary>
        /// Sends a CANC request unless one was already sent, then marks the run as cancelled.
        /// </summary>
        public void ResolveHandlerException()
        {
            if (!cancelFlag) { Cancel(_SyncId); }
            cancelFlag = true;
        }
        #region 处理响应
        /// <summary>
        /// 处理同步请求
        /// </summary>
        public void ResolveStar(StartAsyncResponse response)
        {
            try
            {
                // Throws when the reply's operResult is not SUCCESS, before any file or connection
                // is touched.
                ResolveCommonResp(response);
                PmLog.Instance.Debug(typeof(CloudService), "处理开始同步响应：Finished!");
                _SyncId = response.syncId;
                serverUpdateTableList = response.tableNameList;
                localUpdateTableList = response.data;
                if (serverUpdateTableList.Count > 0)
                {
                    // The copy is named from a new GUID, an underscore and the formal file name,
                    // so each run writes its own file in the temp folder.
                    TempDbPath = System.IO.Path.Combine(TempDirectoryFullPath, $"{Guid.NewGuid()}_{Path.GetFileName(FormalDbPath)}");
                    File.Copy(FormalDbPath, TempDbPath);
                    PmLog.Instance.Debug(typeof(ResolveSocket), "建立副本、打开连接、开启事务：原文件路径=>" + FormalDbPath + ";副本文件路径=>" + TempDbPath);
                    var dbTrigger = new SQLiteTriggerHelper(TempDbPath);
                    // Triggers are dropped in the copy only for the constraint tables the server
                    // named (matched without case); ResolveDone recreates the same set before the
                    // copy replaces the formal file.
                    dbTrigger.DropTrigger(constraintTableInfos.FindAll(s => serverUpdateTableList.Exists(x => string.Equals(x, s.tableName, StringComparison.CurrentCultureIgnoreCase))).ToList());
                    dbTrigger.Release();
                    // All download writes go through this one transaction on the copy, so a failed
                    // run can be rolled back without touching the formal file.
                    dal.StartConnection(TempDbPath);
                    DbTrans = dal.DbConn.BeginTransaction();
                }
                else
                {
                    // Upload-only run: the formal file is opened directly and no transaction is
                    // started.
                    dal.StartConnection(FormalDbPath);
                    PmLog.Instance.Debug(typeof(ResolveSocket), $"打开连接：{FormalDbPath}");
                }
                // When neither side has changes, the connections are closed, the waiting caller is
                // released and the sync reports Nothing with full progress (1 of 1). No further
                // requests are sent.
                if (localUpdateTableList.Count < 1 && serverUpdateTableList.Count < 1)
                {
                    TryClose();
                    Context.CloseAsync();
                    _SynchHandle.Set();
                    SynchProgressHandle ?.Invoke(1, 1);
                    SynchResultHandle?.Invoke(SynchResult.Nothing, localVer);
                    return;
                }
                // Example: 2 server tables and 3 local tables give (2 + 3) × 2 = 10 steps, since
                // each table adds one step after its change request and one after its delete
                // request.
                UnionUpdateCnt = (serverUpdateTableList.Count + localUpdateTableList.Count) * 2;
                Num = 0;
                // Downloads go first, and InseractResolve calls LocalDataResolve only when they
                // succeed, so the server's deletions are known before any upload.
                if (serverUpdateTableList.Count > 0)
                    InseractResolve(serverUpdateTableList);
                else
                    LocalDataResolve(localUpdateTableList);
            }
            catch (Exception ex)
            {
                // Only the message is passed on; the original exception type and stack trace do
                // not reach the caller.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 处理下载更新数据响应
        /// </summary>
        public void ResolveDownModify(DownDataResponse<Dictionary<OperType, List<List<object>>>> response)
        {
            try
            {
                ResolveCommonResp(response);
                // Local change records for the table; the DataKey column holds keys built from the
                // constraint fields joined by "|", which DataTableCompare matches against.
                DataTable dt = dal.GetUpdateDataRec(response.tableName, DbTrans);
                ConstraintTableInfo con = constraintTableInfos.Find(s => string.Equals(s.tableName, response.tableName, StringComparison.CurrentCultureIgnoreCase));
                // response.data maps each operation type to its rows, and each row is a list of
                // values in the order of con.columns.
                if (response.data != null && response.data.Count() > 0)
                {
                    foreach (var data in response.data)
                    {
                        // Drops server rows whose key has a local change record, so local edits
                        // are not overwritten here; the result is null when every row conflicts.
                        var clientDt = DataTableCompare(data.Value, dt, con);
                        if (clientDt != null)
                        {
                            // Rows already present in the copy for these keys, which also carry a
                            // DataKey column for the next compare.
                            var comDt = dal.GetUpdateData(con.tableName, clientDt.ToList(), con.constraintFileds, con.columns, DbTrans);
                            // Rows with no match in the copy are inserted as new.
                            var other = DataTableCompare(clientDt, comDt, con);
                            if (other != null)
                                dal.SetNewData(con.tableName, con.columns, other, DbTrans);
                            other = DataTableCompare(clientDt, comDt, con);
                            // The remaining rows already exist and are updated; Except matches the
                            // same list objects the compare returned, so it removes exactly the
                            // rows that were inserted.
                            var commonData = other == null ? clientDt : clientDt.Except(other).ToList();
                            if (commonData.Any())
                                dal.SetModifyData(con.tableName, con.constraintFileds, con.columns, commonData, DbTrans);
                            comDt?.Dispose();
                        }
                    }
                    PmLog.Instance.Debug(typeof(ResolveSocket), $"处理下载新增更新数据响应{response.tableName}：Handling!");
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理下载新增更新数据响应"+ ex);
                throw new Exception(ex.Message);
            }
            finally
            {
                // Set in finally, so the wait in InseractResolve ends even when this handler
                // fails, and the next request is sent.
                _DownModWaitHandle.Set();
            }
        }
        /// <summary>
        /// 处理下载删除数据响应
        /// </summary>
        public void ResolveDownDelete(DownDataResponse<List<string>> response)
        {
            try
            {
                ResolveCommonResp(response);
                ConstraintTableInfo con = constraintTableInfos.Find(s => string.Equals(s.tableName, response.tableName, StringComparison.CurrentCultureIgnoreCase));
                List<string> deLi = response.data ?? new List<string>();
                DataTable dt = dal.GetUpdateDataRec(response.tableName, DbTrans);
                if (deLi.Any())
                {
                    // Server-deleted keys without a local change record are removed now; keys that
                    // have one are kept, so the locally changed row survives.
                    var commonData = deLi.Except(dt.AsEnumerable().Select(x => x["DataKey"].ToString()));
                    if (commonData.Any())
                    {
                        dal.SetRemoveData(con.tableName, con.constraintFileds, commonData.ToList(), DbTrans);
                    }
                    // Every key the server deleted is remembered, conflicting or not:
                    // UploadModifyData resends conflicting changed rows as updates, and
                    // UploadRemoveData skips keys already deleted on the server.
                    if (deleteList.Keys.Contains(response.tableName))
                    {
                        deleteList[response.tableName].AddRange(deLi);
                    }
                    else
                    {
                        deleteList.Add(response.tableName, deLi);
                    }
                }
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理下载删除数据响应{response.tableName}：Finished!");
                dt?.Dispose();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理下载删除数据响应"+ ex);
                throw new Exception(ex.Message);
            }
            finally
            {
                // As in ResolveDownModify, this is set whether or not handling succeeded.
                _DownDelWaitHandle.Set();
            }
        }
        /// <summary>
        /// 处理上传更新数据响应
        /// </summary>
        public void ResolveUpModify(CompleteAsyncResponse response)
        {
            // The reply only confirms that a page arrived; nothing is written locally.
            try
            {
                ResolveCommonResp(response);
                PmLog.Instance.Debug(typeof(ResolveSocket), "处理上传新增更新数据响应：Finished!");
            }
            catch (Exception ex)
            {
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理上传新增更新数据响应"+ ex);
                throw new Exception(ex.Message);
            }
            finally
            {
                // Lets UploadModifyData read and send its next page.
                _UpModWaitHandle.Set();
            }
        }
        /// <summary>
        /// 处理上传删除数据响应
        /// </summary>
        public void ResolveUpDelete(CompleteAsyncResponse response)
        {
            try
            {
                ResolveCommonResp(response);
                PmLog.Instance.Debug(typeof(ResolveSocket), "处理上传删除数据响应：Finished!");
            }
            catch (Exception ex)
            {
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理上传删除数据响应"+ ex);
                throw new Exception(ex.Message);
            }
            finally
            {
                // Lets UploadRemoveData read and send its next page.
                _UpDelWaitHandle.Set();
            }
        }
        /// <summary>
        /// 处理同步完成响应
        /// </summary>
        public void ResolveDone(CompleteAsyncResponse response)
        {
            try
            {
                // Starts as the version given at construction and is replaced by the server's
                // proVer only after the reply passes its check.
                int localver = this.localVer;
                ResolveCommonResp(response);
                localver = response.proVer;
                PmLog.Instance.Debug(typeof(ResolveSocket), $"服务器返回最新版本号：" + localver + "!");
                // Local change records are cleared only when there were local tables to upload.
                if (localUpdateTableList.Count > 0)
                    dal.ClearUpdateDataRec();
                // Null-conditional because upload-only runs have no transaction.
                DbTrans?.Commit();
                if (serverUpdateTableList.Count > 0)
                {
                    // The copy is checked after the commit and before it replaces the formal file;
                    // a failed check leaves the formal file untouched and leads to a CANC request
                    // through the catch below.
                    if (dal.IntegrityCheck())
                    {
                        if (serverUpdateTableList != null && serverUpdateTableList.Count > 0)
                        {
                            var dbTrigger = new SQLiteTriggerHelper(TempDbPath);
                            dbTrigger.CreateTrigger(constraintTableInfos.FindAll(s => serverUpdateTableList.Exists(x => string.Equals(x, s.tableName, StringComparison.CurrentCultureIgnoreCase))).ToList());
                            dbTrigger.Release();
                        }
                        PmLog.Instance.Debug(typeof(ResolveSocket), $"副本迁回=>" + TempDbPath + ";新文件路径=>" + FormalDbPath);
                        // The connection is closed before the copy is written over the formal
                        // file.
                        TryClose();
                        File.Copy(TempDbPath, FormalDbPath, true);

                    }
                    else
                    {
                        TryClose();
                        PmLog.Instance.Error(typeof(ResolveSocket), "处理同步响应异常：文件已损坏!");
                        throw new Exception("sqlite database disk image is malformed");
                    }
                    // The copy is removed once it has replaced the formal file.
                    File.Delete(TempDbPath);
                    PmLog.Instance.Debug(typeof(ResolveSocket), $"副本删除=>" + TempDbPath);
                }
                else
                    TryClose();
                Context.CloseAsync();
                _SynchHandle.Set();
                PmLog.Instance.Debug(typeof(CloudService), $"同步结果事件触发!方法名:{SynchResultHandle?.Method.Name}!");
                // The outcome depends on which lists had tables: local 0 and server 2 give
                // OnlyDown, local 1 and server 0 give OnlyUp, and both nonempty give UpAndDown.
                SynchResultHandle?.Invoke(localUpdateTableList.Count < 1 ? (serverUpdateTableList.Count < 1 ? SynchResult.Nothing : SynchResult.OnlyDown)
                    : (serverUpdateTableList.Count < 1 ? SynchResult.OnlyUp : SynchResult.UpAndDown), localver);
                // Num equals UnionUpdateCnt here, since every table has finished both of its
                // steps.
                SynchProgressHandle?.Invoke(Num, UnionUpdateCnt);
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理同步完成响应：Finished!");
            }
            catch (Exception ex)
            {
                PmLog.Instance.Debug(typeof(ResolveSocket), "处理同步完成响应" + ex);
                // A failure here sends CANC once, and the handler for the cancel reply then cleans
                // up and reports Failed.
                if (!cancelFlag) { Cancel(_SyncId); }
            }
        }
        /// <summary>
        /// 处理取消同步响应
        /// </summary>
        public void ResolveCancel(CompleteAsyncResponse response)
        {
            try
            {
                ResolveCommonResp(response);
                // A failure inside ResolveDone can lead here after the commit and close, so a
                // rollback is tried only while the transaction still has an open connection.
                if (DbTrans != null && DbTrans.Connection != null && DbTrans.Connection.State != ConnectionState.Broken && DbTrans.Connection.State != ConnectionState.Closed)
                    DbTrans?.Rollback();
                TryClose();
                Context.CloseAsync();
                // A copy exists only when the server had tables, so the file is deleted only in
                // that case.
                if (serverUpdateTableList.Count > 0)
                    File.Delete(TempDbPath);
                _SynchHandle.Set();
                SynchResultHandle?.Invoke(SynchResult.Failed, localVer);
                PmLog.Instance.Debug(typeof(ResolveSocket), $"处理取消同步响应：Finished!");
            }
            catch (Exception ex)
            {
                PmLog.Instance.Debug(typeof(ResolveSocket), "处理取消同步响应" + ex);
                // Failed is reported even when the cleanup itself throws.
                SynchResultHandle?.Invoke(SynchResult.Failed, localVer);
            }
        }
        #endregion
        #region private私有方法
        /// <summary>
        /// 上传新增和更新的数据
        /// </summary>
        /// <param name="tableInfo">表信息</param>
        private void UploadModifyData(ServerTableInfo tableInfo)
        {
            try
            {
                // Inserts and updates are read by separate queries, so each has its own offset:
                // insertOffset always moves a full page, while updateOffset moves by the number of
                // rows requested.
                int insertOffset = 0;
                int updateOffset = 0;
                // deleteList ignores case in its keys, so the lowercased name finds the table
                // however the server cased it. A table without server deletions gets an empty list.
                List<string> delList = deleteList.Keys.Contains(tableInfo.tableName.ToLower()) ? deleteList[tableInfo.tableName.ToLower()] : new List<string>();
                // con supplies the constraint fields used to build keys, and tableInfo.fields
                // lists the columns that are read.
                var con = constraintTableInfos.Find(s => string.Equals(s.tableName, tableInfo.tableName, StringComparison.CurrentCultureIgnoreCase));
                do
                {
                    // Paging runs in two phases. Type 1 rows (inserts) are read first. When a page
                    // comes back short, the rest of the page is filled from type 2 rows (updates)
                    // with a separate offset. For example, with PageSize 100 and 40 insert rows
                    // left, 60 update rows are read starting at updateOffset.
                    DataTable insertTable = dal.GetModifyData(tableInfo.tableName, tableInfo.fields, con.constraintFileds, 1, PageSize, insertOffset, DbTrans);
                    insertOffset += PageSize;
                    DataTable updateTable = null;
                    List<Tuple<int, List<List<object>>>> dtL = new List<Tuple<int, List<List<object>>>>();
                    // A full page of inserts is sent alone. Example with PageSize 100, 140 inserts
                    // and 150 updates: page 1 sends 100 inserts; page 2 sends 40 inserts and
                    // updates 0–59; page 3 finds no inserts and reads the last 90 updates from
                    // offset 60; page 4 finds nothing at offset 160 and the table ends.
                    if (insertTable.Rows.Count == PageSize)
                        ResolveRecovery(con, insertTable, dtL, OperType.Insert, delList);
                    else
                    {
                        updateTable = dal.GetModifyData(con.tableName, tableInfo.fields, con.constraintFileds, 2, PageSize - insertTable.Rows.Count, updateOffset, DbTrans);
                        updateOffset += (PageSize - insertTable.Rows.Count);
                        // The only normal way out: both queries came back empty, so all of the
                        // table's changes have been sent.
                        if (insertTable.Rows.Count == 0 && updateTable.Rows.Count == 0)//没有变更记录时
                        {
                            _UpModSucWaitHandle.Set();
                            return;
                        }
                        if (insertTable.Rows.Count > 0)
                        ResolveRecovery(con, insertTable, dtL, OperType.Insert, delList);
                        if (updateTable.Rows.Count > 0)
                            ResolveRecovery(con, updateTable, dtL, OperType.Update, delList);
                    }
                    // Keyed by operation type; ResolveRecovery keeps one group per type when it is
                    // given a delete list, so Add never meets a duplicate key.
                    Dictionary<int, List<List<object>>> upData = new Dictionary<int, List<List<object>>>();
                    if (dtL.Count > 0)
                        dtL.AsEnumerable().ToList().ForEach(p => upData.Add(p.Item1, p.Item2));
                    // Sent without waiting for the reply; the while condition below waits for
                    // ResolveUpModify before the next page is read.
                    SubmitData(con.tableName, upData, RequestType.UPUP);
                    PmLog.Instance.Debug(typeof(ResolveSocket), $"发送上传新增和更新数据请求（{con.tableName} 变更记录条数:{dtL.Sum(x => x.Item2.Count)})：Start!");
                    insertTable?.Dispose();
                    dtL.Clear();
                    updateTable?.Dispose();
                    upData.Clear();
                }
                while (_UpModWaitHandle.WaitOne(WaitTimeOut, false));
                PmLog.Instance.Error(typeof(ResolveSocket), $"Error in ResolveSocket UploadModifyData Method:Synchronous TimeOut!");
                throw new Exception("数据同步等待超时！");
            }
            catch (Exception ex)
            {
                // Set on failure too, then rethrown, so the task in LocalDataResolve faults and a
                // CANC request is sent.
                _UpModSucWaitHandle.Set();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 上传删除数据
        /// </summary>
        /// <param name="tableInfo">表信息</param>
        private void UploadRemoveData(ServerTableInfo tableInfo)
        {
            try
            {
                // Same lookup, ignoring case, as in UploadModifyData.
                List<string> delList = deleteList.Keys.Contains(tableInfo.tableName.ToLower()) ? deleteList[tableInfo.tableName.ToLower()] : new List<string>();
                int page = 0;
                do
                {
                    // page is a row offset, not a page number: it grows by PageSize each round,
                    // for example 0, 100, 200 with PageSize 100.
                    var result = dal.GetRemoveData(tableInfo.tableName, 4, PageSize, page, null);
                    page += PageSize;
                    if (result.Count == 0)//没有变更记录时
                    {
                        _UpDelSucWaitHandle.Set();
                        return;
                    }
                    // Keys the server already deleted are not sent back; the page was read before
                    // this filter, so the offset still moves past them.
                    result = result.Except(delList).ToList();
                    // An empty result after the filter sends nothing, so no response is awaited:
                    // the wait handle is set here and the next page is read.
                    if (result.Count == 0)//处理失败的和要删除的一样
                    {
                        _UpDelWaitHandle.Set();
                        continue;
                    }
                    if (result.Count > 0)
                    {
                        SubmitData(tableInfo.tableName, result, RequestType.UPDE);
                        PmLog.Instance.Debug(typeof(ResolveSocket), $"发送上传删除数据请求（{tableInfo.tableName}变更记录条数:{result.Count})：Start!");
                    }
                    result?.Clear();
                }
                while (_UpDelWaitHandle.WaitOne(WaitTimeOut, false));
                PmLog.Instance.Error(typeof(ResolveSocket), $"Error in ResolveSocket UploadRemoveData Method:Synchronous TimeOut!");
                throw new Exception("数据同步等待超时！");
            }
            catch (Exception ex)
            {
                // Set on failure too, so the failure reaches LocalDataResolve's task as an
                // exception rather than as a wait that times out.
                _UpDelSucWaitHandle.Set();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 数据恢复整理
        /// </summary>
        private void ResolveRecovery(ConstraintTableInfo con, DataTable sourceTable, List<Tuple<int, List<List<object>>>> uploadData, OperType operType, List<string> recoveryDelData = null)
        {
            // Splits one page into groups of (operation type, rows as value lists) inside
            // uploadData, and merges rows into groups that are already there.
            try
            {
                // With no delete list, every row goes out under operType as a new group, without
                // checking for an existing one.
                if (recoveryDelData == null)
                    uploadData.Add(new Tuple<int, List<List<object>>>((int)operType, DataTableToValueList(sourceTable)));
                else
                {
                    // Each row's key is built from its constraint field values, read by column
                    // name and joined with "|", then compared with the server's deleted keys; for
                    // example, Id 7 and Code "X" give "7|X".
                    var recoveryTable = sourceTable.AsEnumerable().Select(r => new
                    {
                        r = r,
                        temp = string.Join("|", con.constraintFileds.Select(x => r[x]))
                    }).Where(p => recoveryDelData.Select(rr => rr).Contains(p.temp)).Select(p => p.r);
                    // Rows the server deleted but that changed locally are sent as Update, so the
                    // server takes them back. They join the page's Update group if one exists;
                    // otherwise a new Update group is added.
                    DataTable recoveyTableResult = recoveryTable == null || !recoveryTable.Any() ? null : recoveryTable.CopyToDataTable();
                    if (recoveyTableResult != null)
                    {
                        var updateData = uploadData.Find(s => s.Item1 == (int)OperType.Update);
                        if (updateData != null)
                            updateData.Item2.AddRange(DataTableToValueList(recoveyTableResult));
                        else
                            uploadData.Add(new Tuple<int, List<List<object>>>((int)OperType.Update, DataTableToValueList(recoveyTableResult)));
                    }
                    // The remaining rows are sent under the original operType, joining its group
                    // if the page has one (recovered inserts begin the Update group); none remain
                    // when every row was recovered.
                    var synTable = recoveyTableResult != null ? sourceTable.AsEnumerable().Except(recoveyTableResult.AsEnumerable(), DataRowComparer.Default) : sourceTable.AsEnumerable();
                    var commonTable = synTable.Any() ? synTable.CopyToDataTable() : null;
                    if (commonTable != null)
                    {
                        var commonData = uploadData.Find(s => s.Item1 == (int)operType);
                        if (commonData != null)
                            commonData.Item2.AddRange(DataTableToValueList(commonTable));
                        else
                            uploadData.Add(new Tuple<int, List<List<object>>>((int)operType, DataTableToValueList(commonTable)));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 下载时开始同步
        /// </summary>
        private void InseractResolve(List<string> inseractList)
        {
            try
            {
                // Runs on the thread pool so the caller returns at once; for each table it sends
                // DOWN and then DELE, and waits for each reply before sending the next request.
                Task.Run(() =>
                {
                    inseractList.ForEach(p =>
                    {
                        DownData(localVer, p, RequestType.DOWN);
                        PmLog.Instance.Debug(typeof(ResolveSocket), $"发送下载新增更新数据请求{p}：Start!");
                        // A reply that does not arrive within WaitTimeOut faults the task, and the
                        // tables after it are not requested.
                        if (!_DownModWaitHandle.WaitOne(WaitTimeOut, false))
                        {
                            PmLog.Instance.Debug(typeof(ResolveSocket), $"Error in ResolveSocket InseractResolve Method:Synchronous TimeOut!");
                            throw new Exception("数据同步等待超时！");
                        }
                        // Progress is reported from the background thread after each reply.
                        Num++;
                        SynchProgressHandle?.Invoke(Num, UnionUpdateCnt);
                        DownData(localVer, p, RequestType.DELE);
                        PmLog.Instance.Debug(typeof(ResolveSocket), $"发送下载删除数据请求{p}：Start!");
                        if (!_DownDelWaitHandle.WaitOne(WaitTimeOut, false))
                        {
                            PmLog.Instance.Debug(typeof(ResolveSocket), $"Error in ResolveSocket InseractResolve Method:Synchronous TimeOut!");
                            throw new Exception("数据同步等待超时！");
                        }
                        Num++;
                        SynchProgressHandle?.Invoke(Num, UnionUpdateCnt);
                    });
                }).ContinueWith(t =>
                {
                    // A fault from any table sends CANC once and marks the run as cancelled;
                    // otherwise the uploads start.
                    if (t.IsFaulted)
                    {
                        PmLog.Instance.Error(typeof(ResolveSocket), $"发送取消同步请求：Start!");
                        if (!cancelFlag) { Cancel(_SyncId); }
                        cancelFlag = true;
                        PmLog.Instance.Error(typeof(ResolveSocket), $"业务库数据同步错误：" + t.Exception);
                    }
                    else LocalDataResolve(localUpdateTableList);
                });
            }
            catch (Exception ex)
            {
                // Only errors in starting the task land here; failures inside the task are handled
                // by the continuation.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 上传时开始同步
        /// </summary>
        private void LocalDataResolve(List<ServerTableInfo> inseractList)
        {
            try
            {
                Task.Run(() =>
                {
                    // For each table it uploads changed rows first, then deleted keys; each Upload
                    // method sets its Suc handle before it returns, so the waits below normally
                    // pass at once.
                    inseractList.ForEach(p =>
                    {
                        UploadModifyData(p);
                        if (!_UpModSucWaitHandle.WaitOne(WaitTimeOut, false))
                        {
                            PmLog.Instance.Debug(typeof(ResolveSocket), $"Error in ResolveSocket LocalDataResolve Method:Synchronous TimeOut!");
                            throw new Exception("数据同步等待超时！");
                        }
                        Num++;
                        SynchProgressHandle?.Invoke(Num, UnionUpdateCnt);
                        UploadRemoveData(p);
                        if (!_UpDelSucWaitHandle.WaitOne(WaitTimeOut, false))
                        {
                            PmLog.Instance.Debug(typeof(ResolveSocket), $"Error in ResolveSocket LocalDataResolve Method:Synchronous TimeOut!");
                            throw new Exception("数据同步等待超时！");
                        }
                        Num++;
                        SynchProgressHandle?.Invoke(Num, UnionUpdateCnt);
                    });
                }).ContinueWith(t =>
                {
                    // A fault sends CANC once; success sends DONE with the client package version,
                    // and ResolveDone handles the reply.
                    if (t.IsFaulted)
                    {
                        if (!cancelFlag) { Cancel(_SyncId); }
                        PmLog.Instance.Error(typeof(ResolveSocket), $"发送取消同步请求：Start!");
                        cancelFlag = true;
                        PmLog.Instance.Error(typeof(ResolveSocket), $"业务库数据同步错误：" + t.Exception);
                    }
                    else
                    {
                        PmLog.Instance.Debug(typeof(ResolveSocket), $"发送同步完成请求：Start!");
                        Done(_SyncId, ClientPackageVer);
                    }

                });
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 释放非托管和托管资源
        /// </summary>
        private void TryClose()
        {
            // Closes the dal connection and empties deleteList; it is called when a run ends and
            // before the copy is written back.
            try
            {
                dal?.DbConnDispose();
                deleteList.Clear();
                PmLog.Instance.Debug(typeof(ResolveSocket), $"释放连接!");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 数据表转对象集合 
        /// </summary>
        private List<List<object>> DataTableToValueList(DataTable sourceTable)
        {
            try
            {
                // Each row becomes its ItemArray values in column order, the same shape as the
                // rows received from the server.
                return sourceTable.AsEnumerable().Select(s => s.ItemArray.ToList()).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 公共同步响应处理
        /// </summary>
        private void ResolveCommonResp<T>(T obj)
        {
            OperResult result = OperResult.SUCCESS;
            try
            {
                // Reads operResult by reflection on the static type T, so any reply type with that
                // property works; a missing property throws and is rethrown in the same way as a
                // failed result.
                result = (OperResult)(typeof(T).GetProperty("operResult").GetValue(obj, null));
                // Any value other than SUCCESS fails the reply, and the message names the result.
                if (result != OperResult.SUCCESS)
                    throw new Exception($"{result},请尝试重新操作！");
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ResolveSocket), $"业务库数据同步异常，同步结果为:{result}");
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 两表比较，多的部分返回列表集合——当前本地表与后来的操作新增修改_更新表比较(Column需要是列的字符串)
        /// </summary>
        private List<List<object>> DataTableCompare(List<List<object>> TargetDataTable, DataTable CompareTable, ConstraintTableInfo con)
        {
            try
            {
                // Keys are built per row: each constraint field is found by its index in
                // con.columns and the values are joined with "|". For example, fields [Id, Code],
                // columns [Id, Name, Code] and row [5, "a", "X"] give "5|X". Rows whose key
                // appears in the DataKey column of CompareTable are dropped.
                var tempResult = TargetDataTable.Select(r => new
                {
                    r = r,
                    temp = string.Join("|", con.constraintFileds.Select(s => r[con.columns.FindIndex(x => x == s)].ToString()))
                }).Where(p => !CompareTable.AsEnumerable().Select(rr => rr.Field<string>("DataKey")).Contains(p.temp)).Select(p => p.r);
                // Returns null instead of an empty list when every row matched, and the callers
                // test for null.
                List<List<object>> result = tempResult as List<List<object>> ?? tempResult.ToList();
                return result.Any() ? result : null;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region 请求
        public void StartAsync(string userId, string subProjectId, int localVer)
        {
            // The reply to this request is handled by ResolveStar, and it carries the constraint
            // table info so both sides use the same key fields.
            var request = new StartAsyncRequest()
            {
                userId = userId,
                proGuid = subProjectId,
                localVer = localVer,
                constraintTableInfo = constraintTableInfos
            };
            Send(request, RequestType.STAR, Context);
        }
        private void DownData(int localVer, string dbTable, RequestType requestType)
        {
            // Asks for one table's changed rows (DOWN) or deleted keys (DELE) with localVer; the
            // replies go to ResolveDownModify and ResolveDownDelete.
            var request = new DownDataRequest()
            {
                tableName = dbTable,
                localVer = localVer,
            };
            Send(request, requestType, Context);
        }
        private void SubmitData<T>(string tableName, T data, RequestType requestType)
        {
            // Wraps one page of upload data for a table: UPUP carries rows grouped by operation
            // type, and UPDE carries a list of keys.
            var request = new DataResolveRequest<T>()
            {
                tableName = tableName,
                data = data,
            };
            Send(request, requestType, Context);
        }
        private void Done(string syncId, double clientPackageVer)
        {
            // DONE carries the sync id and the client package version; a CANC request carries only
            // the sync id.
            var request = new CompleteAsyncRequest()
            {
                syncId = syncId,
                clientPackageVer = clientPackageVer,
            };
            Send(request, RequestType.DONE, Context);
        }
        private void Cancel(string syncId)
        {
            var request = new CompleteAsyncRequest()
            {
                syncId = syncId,
            };
            Send(request, RequestType.CANC, Context);
        }
        private void Send<T>(T obj, RequestType type, global::DotNetty.Transport.Channels.IChannelHandlerContext ctx)
        {
            try
            {
                // Every request is a MessageBase with the request type as its command type and the
                // request as its data; the call blocks until the write and flush finish.
                MessageBase mb = new MessageBase();
                mb.SetCommandType((int)type);
                mb.SetData(obj);
                ctx.WriteAndFlushAsync(mb).Wait();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
