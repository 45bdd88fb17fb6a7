/*
 * Sends project requests to the cloud service and blocks until a typed reply arrives: project
 * query, import, import status check and sequence number. Each method builds a request object and
 * posts it through ResolveRequest to rootPath plus a fixed route. It then passes the raw reply,
 * with the token time stamp, to ResolveResponse<T>. Both steps are chained with ContinueWith and
 * waited on, so callers get a plain return value. A non-success result is thrown inside a
 * continuation and surfaces through Wait. It is then rethrown as a new Exception carrying only the
 * message, without the original type or stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperSocket.ProtoBase;
using VeldeVo.TORMEZO.CloudCommon.CommonActionMark;
using Newtonsoft.Json;
using VeldeVo.TORMEZO.CloudCommon.CommonClass;
using VeldeVo.TORMEZO.CloudCommon.CommonFunction;
using VeldeVo.TORMEZO.CloudCommon.EnumObject;
using VeldeVo.TORMEZO.CloudCommon;
using SuperSocket.ClientEngine;
using VeldeVo.Log;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    public class DataRequest : DataResolveBasic
    {
        /// <summary>
        /// 工程信息查询
        /// </summary>
        /// <param name="rootPath">请求根地址</param>
        /// <param name="userID">用户ID</param>
        /// <param name="token">Token值</param> 
        /// <param name="proGuid">工程Guid</param>
        /// <param name="appVer">程序版本</param>
        /// <param name="timeStamp">Token产生的时间戳，相对1970-01-01 T00:00:00Z</param>
        /// <returns>工程信息查询返回</returns>
        public QueryResponse ProInfoQuery(string rootPath, string userID, string token, string proGuid, string appVer, string timeStamp)
        {
            try
            {
                QueryResponse result = new QueryResponse();

                //注册请求
                var requestUrl = rootPath + "project/query";
                // Query and import build the same request fields through SetQueryRequest; only the
                // route and the extra file set differ.
                var actionParameter = SetQueryRequest(userID, token, proGuid, appVer, timeStamp);

                // Wait blocks the calling thread until this continuation and the one nested inside
                // it have finished. An exception thrown in either reaches the catch below, wrapped
                // in an AggregateException.
                this.ResolveRequest(requestUrl, actionParameter).ContinueWith((t) =>
                {
                    // A continuation runs only after its antecedent has finished, so IsCompleted
                    // holds here even for a faulted task. Reading t.Result on a faulted task
                    // rethrows its fault, so request errors also end up in the catch.
                    if (t.IsCompleted)
                    {
                        this.ResolveResponse<QueryResponse>(t.Result, timeStamp).ContinueWith((tsk) =>
                        {
                            // Only a Success reply is copied out. Any other code throws, with the
                            // OperResult name appended to the failure text.
                            if (tsk.IsCompleted && tsk.Result.OperResult == OperResult.Success)
                            {
                                result = tsk.Result;
                            }
                            else
                            {
                                throw new Exception("工程信息查询失败:" + tsk.Result.OperResult);
                            }
                        }).Wait();
                    }
                    else
                    {
                        throw new Exception(t.Exception.InnerExceptions.First().Message);
                    }
                }).Wait();

                return result;
            }
            catch (Exception ex)
            {
                // Only this method logs before rethrowing; the other three request methods rethrow
                // without logging.
                PmLog.Instance.Error(typeof(CloudService), "工程信息查询错误：" + ex.Message);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 工程下载
        /// </summary>
        /// <param name="rootPath">请求根地址</param>
        /// <param name="userID">用户ID</param>
        /// <param name="token">Token值</param>
        /// <param name="proGuid">工程Guid</param>
        /// <param name="appVer">程序版本</param>
        /// <param name="timeStamp">Token产生的时间戳，相对1970-01-01 T00:00:00Z</param>
        /// <param name="files">待上传文件列表</param>
        /// <returns>工程导入返回</returns>
        public ImportResponse ProImport(string rootPath, string userID, string token, string proGuid, string appVer, string timeStamp, HashSet<string> files)
        {
            try
            {
                ImportResponse result = new ImportResponse();

                //注册请求
                var requestUrl = rootPath + "project/import";
                var actionParameter = SetQueryRequest(userID, token, proGuid, appVer, timeStamp);

                // files goes to a ResolveRequest overload that takes a file set along with the
                // request object.
                this.ResolveRequest(requestUrl, actionParameter, files).ContinueWith((tsk) =>
                {
                    if (tsk.IsCompleted)
                    {
                        this.ResolveResponse<ImportResponse>(tsk.Result, timeStamp).ContinueWith((t) =>
                        {
                            if (t.IsCompleted && t.Result.OperResult == OperResult.Success)
                            {
                                result = t.Result;
                            }
                            else
                            {
                                // Uses the first inner exception message if the response task
                                // carries an exception; otherwise reports the OperResult name.
                                throw new Exception(t.Exception != null ? t.Exception.InnerExceptions.First().Message : "工程下载失败:" + t.Result.OperResult);
                            }
                        }).Wait();
                    }
                    else
                    {
                        throw new Exception(tsk.Exception.InnerExceptions.First().Message);
                    }
                }).Wait();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 工程异步下载检查
        /// </summary>
        /// <param name="rootPath">请求根地址</param>
        /// <param name="userID">用户ID</param>
        /// <param name="token">Token值</param>
        /// <param name="proGuid">工程Guid</param>
        /// <param name="taskId">操作任务Id</param>
        /// <param name="timeStamp">Token产生的时间戳，相对1970-01-01 T00:00:00Z</param>
        /// <returns>工程异步下载检查返回</returns> 
        public ImportCheckResponse ProImportCheck(string rootPath, string userID, string token, string proGuid, int taskId, string timeStamp)
        {
            try
            {
                ImportCheckResponse result = null;

                //注册请求
                var requestUrl = rootPath + "project/importcheck";
                // Carries taskId in place of appVer, so the check refers to one import operation.
                var actionParameter = new ImportCheckRequest()
                {
                    UserID = userID,
                    Token = token,
                    ProGuid = proGuid,
                    TaskId = taskId,
                    TimeStamp = timeStamp
                };

                this.ResolveRequest(requestUrl, actionParameter).ContinueWith((t) =>
                {
                    if (t.IsCompleted)
                    {
                        this.ResolveResponse<ImportCheckResponse>(t.Result, timeStamp).ContinueWith((tsk) =>
                        {
                            if (tsk.IsCompleted && tsk.Result.OperResult == OperResult.Success)
                            {
                                var execStatus = tsk.Result.execStatus;

                                // Only ExecStatus.Failed is treated as an error. Every other
                                // status is returned to the caller as is, so the caller sees the
                                // status reported for the task.
                                switch (execStatus)
                                {
                                    case ExecStatus.Failed:
                                        throw new Exception("导入检查失败，请尝试重新操作！");
                                    default:
                                        result = tsk.Result;
                                        break;
                                }
                            }
                            else
                            {
                                // Same message choice as in ProImport: the inner exception message
                                // if present, otherwise the OperResult name.
                                throw new Exception(tsk.Exception != null ? tsk.Exception.InnerExceptions.First().Message : "工程异步下载检查失败:" + tsk.Result.OperResult);
                            }
                        }).Wait();
                    }
                    else
                    {
                        throw new Exception(t.Exception.InnerExceptions.First().Message);
                    }
                }).Wait();

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 工程Seq
        /// </summary>
        /// <param name="rootPath">请求根地址</param>
        /// <param name="userID">用户ID</param>
        /// <param name="token">Token值</param>
        /// <param name="proGuid">工程Guid</param>
        /// <param name="seqType">工程Seq类型：0 - DOM文档顺序号，1 - 项目顺序号，2 - 图纸顺序号</param>
        /// <param name="timeStamp">Token产生的时间戳，相对1970-01-01 T00:00:00Z</param>
        /// <returns>工程Seq返回(顺序号)</returns>
        public int ProSeq(string rootPath, string userID, string token, string proGuid, SeqType seqType, string timeStamp)
        {
            try
            {
                int seq = 0;

                //注册请求
                var requestUrl = rootPath + "project/seq";
                // seqType selects which counter the server draws the number from.
                var actionParameter = new SequenceRequest()
                {
                    UserID = userID,
                    Token = token,
                    ProGuid = proGuid,
                    SeqType = seqType,
                    TimeStamp = timeStamp
                };

                this.ResolveRequest(requestUrl, actionParameter).ContinueWith((t) =>
                {
                    if (t.IsCompleted)
                    {
                        this.ResolveResponse<SequenceResponse>(t.Result, timeStamp).ContinueWith((tsk) =>
                        {
                            if (tsk.IsCompleted && tsk.Result.OperResult == OperResult.Success)
                            {
                                // Data holds the sequence number the server assigned for the
                                // requested SeqType.
                                seq = tsk.Result.Data;
                            }
                            else
                            {
                                throw new Exception(tsk.Exception != null ? tsk.Exception.InnerExceptions.First().Message : "工程Seq获取失败:" + tsk.Result.OperResult);
                            }
                        }).Wait();
                    }
                    else
                    {
                        throw new Exception(t.Exception.InnerExceptions.First().Message);
                    }
                }).Wait();

                // The 0 default is returned only if no continuation assigned seq; a failed reply
                // throws instead.
                return seq;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
