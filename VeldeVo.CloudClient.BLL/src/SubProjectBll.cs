/*
 * Client-side business layer that wraps the cloud platform's sub-project web API through one
 * shared instance. Most public methods forward to an API agency, catch any exception, log it
 * through PmLog and return a failed mResult, so callers only need to check Success and Code.
 * NewSubProject, AddProjectDirNode, BeginLockSubProject, EndLockSubProject, IsSubProjectExists and
 * GetLatestRevision build on those wrappers. They turn results into integer codes where 0 means
 * success, into bools, or into out Guids. Both lock methods copy the server's lock state into a
 * caller-supplied SubProjectLockInfoModel through FillSubProjectLockInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VeldeVo.CloudClient.Model;
using VeldeVo.Common;
using VeldeVo.Log;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;
using System.Linq;

namespace VeldeVo.CloudClient.BLL
{
    public class SubProjectBll
    {
        /// <summary>
        /// Single shared instance; the private constructor below keeps other code from creating
        /// more.
        /// </summary>
        public static readonly SubProjectBll Instance = new SubProjectBll();

        private SubProjectBll()
        {

        }

        /// <summary>
        /// Any exception from the remote call is logged twice, first as a message and then as the
        /// exception, and becomes a failed result with code 操作失败.
        /// </summary>
        public mResult<mSubProjectExt> AddSubProject(mSubProjectExt model)
        {
            try
            {
                return SubProjectApiAgency.AddSubProject(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "新建工程虚拟节点失败!");

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mSubProjectExt>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = "新建工程虚拟节点失败"
            };
        }

        /// <summary>
        /// Decides existence from Get in three steps. A failure with 无此工程 means the sub-project is
        /// deleted, and a success whose RecycleStatus is set and not 0 means it is recycled;
        /// otherwise Success decides. Example: Success true with RecycleStatus 2 gives false,
        /// Success true with RecycleStatus null gives true, and an empty id (参数错误) gives false.
        /// </summary>
        public bool IsSubProjectExists(Guid subProjectId)
        {
            mResult<mSubProjectExt> getRes = Get(subProjectId);

            if (getRes.Success == false &&
                getRes.Code == eResultCode.无此工程)
            {
                // 检查当前是否已经不存在的工程
                PmLog.Instance.Warn(
                    typeof(SubProjectBll),
                    "Invoke IsSubProjectExists return false because SubProject is deleted,SubProjectId:{0}",
                    subProjectId);

                return false;
            }

            // 解决已经被手动删除的工程，再次打开客户端时，获取工程虚拟节点会提示成功，但工程并没有虚拟节点的问题
            // 检查工程是否未被删除 
            int cvtStatus = 0;

            if (getRes.Success &&
                getRes.Item?.RecycleStatus.HasValue == true &&
                getRes.Item.RecycleStatus != cvtStatus)
            {
                PmLog.Instance.Warn(
                    typeof(SubProjectBll),
                    "Invoke IsSubProjectExists return false because SubProject.RecycleStatus:{0},SubProjectId:{1}",
                    getRes.Item.RecycleStatus,
                    subProjectId);

                return false;
            }

            // Any other failure, such as a caught exception reported as 操作失败, also yields false
            // here.
            return getRes.Success;
        }

        /// <summary>
        /// Returns 0 on success together with the ids from the returned SubProjectNode. Otherwise
        /// it returns the server's result code as an int, or eResultCode.Exception if anything
        /// throws. Both out ids are cleared first, so they stay Guid.Empty on every failure path.
        /// </summary>
        public int NewSubProject(int softId, Guid projectId, string subProjectFileName, out Guid subProjectParentNodeId, out Guid subProjectId)
        {
            subProjectId = Guid.Empty;
            subProjectParentNodeId = Guid.Empty;

            try
            {
                // 新建工程
                mSubProjectExt subProject = new mSubProjectExt()
                {
                    SubProjectName = subProjectFileName,
                    SubProjectId = subProjectId,
                    ProjectId = projectId,
                    AppId = softId
                };

                // 调用云平台webapi新建工程
                mResult<mSubProjectExt> addResult = AddSubProject(subProject);

                // If Item or SubProjectNode is null here, the NullReferenceException is caught
                // below and eResultCode.Exception is returned; a null id inside the node just
                // becomes Guid.Empty while 0 is still returned.
                if (addResult.Success)
                {
                    // 添加工程虚拟并存储节点成功
                    // 获取工程虚拟节点id
                    subProjectParentNodeId = addResult.Item.SubProjectNode.NodeID ?? Guid.Empty;

                    // 获取工程id
                    subProjectId = addResult.Item.SubProjectNode.SubProjectID ?? Guid.Empty;

                    return 0;
                }
                return (int)addResult.Code;
            }
            catch (Exception exceptionError)
            {
                PmLog.Instance.Error(
                         typeof(SubProjectBll),
                         "Failed to NewSubProject with error info: {0}",
                         exceptionError);

                return (int)eResultCode.Exception;
            }
        }

        /// <summary>
        /// Follows the same flow as NewSubProject, but the software id comes from the file name via
        /// GlobalClientObject.SubProjectConfig. Only a bool is returned, and failures are written
        /// to the log rather than returned as codes.
        /// </summary>
        public bool AddProjectDirNode(string fileName, Guid projectId, string nodeName, out Guid subProjectParentNodeId, out Guid subProjectId)
        {
            subProjectId = Guid.Empty;
            subProjectParentNodeId = Guid.Empty;

            try
            {
                // 新建工程
                mSubProjectExt subProject = new mSubProjectExt()
                {
                    SubProjectName = nodeName,                    
                    SubProjectId = subProjectId,
                    ProjectId = projectId,
                    AppId = GlobalClientObject.SubProjectConfig.GetSoftIdByFileName(fileName)
                };

                // A software id of -1 is logged as 软件号不合法 and stops the method before any remote
                // call, leaving both out ids Guid.Empty.
                if (subProject.AppId == -1)
                {
                    PmLog.Instance.Error(
                    GetType(),
                    "Failed to AddSubProject in AddProjectDirNode,nodeName:{0},resultCode:{1},ResultMsg:{2}",
                    nodeName,
                    49,
                    "软件号不合法");

                    return false;
                }
                    

                // 调用云平台webapi新建工程
                mResult<mSubProjectExt> addResult = AddSubProject(subProject);

                if (addResult.Success)
                {
                    // 添加工程虚拟并存储节点成功
                    // 目录结点id
                    subProjectParentNodeId = addResult.Item.SubProjectNode.NodeID ?? Guid.Empty;

                    // 工程id
                    subProjectId = addResult.Item.SubProjectNode.SubProjectID ?? Guid.Empty;
                }
                else
                {
                    PmLog.Instance.Error(
                    GetType(),
                    "Failed to AddSubProject in AddProjectDirNode,nodeName:{0},resultCode:{1},ResultMsg:{2}",
                    nodeName,
                    addResult.Code,
                    addResult.Msg);
                }
                // On a failed add the out ids remain Guid.Empty and the server's code and message
                // exist only in the log.
                return addResult.Success;
            }

            catch (Exception exceptionError)
            {
                PmLog.Instance.Error(
                         typeof(SubProjectBll),
                         "Failed to AddProjectDirNode with error info: {0}",
                         exceptionError);

                return false;
            }           
        }

        /// <summary>
        /// Starts a synchronization on the server and returns 0 on success, otherwise a result
        /// code. newestRevision defaults to 1 and is replaced only when the server returns a
        /// revision id. Example: a success whose SubProjectRevision is null returns 0, leaves
        /// newestRevision at 1 and fills the lock info.
        /// </summary>
        public int BeginLockSubProject(Guid subProjectId, SubProjectLockInfoModel subProjectLockInfo, string revisionRemark, out long newestRevision)
        {
            int operateResult = 0;
            string resultMsg = string.Empty;

            newestRevision = 1;

            mResult<mSubProjectExt> beginRes = BeginSynchronization(subProjectId, revisionRemark);

            if (beginRes.Success)
            {
                mSubProjectExt subProject = beginRes.Item;

                // A successful call without an Item is still reported as 同步失败, and the lock info
                // is left untouched.
                if (subProject != null)
                {
                    FillSubProjectLockInfo(ref subProjectLockInfo, subProject);

                    newestRevision = subProject.SubProjectRevision?.SubProjectRevisionId ?? 1;
                }
                else
                {
                    operateResult = (int)eResultCode.同步失败;
                }
            }
            else
            {
                operateResult = (int)beginRes.Code;

                // resultMsg only feeds the warning below and is not returned to the caller.
                resultMsg = CloudCommonFun.OperateResultDescription(
                    operateResult,
                    beginRes.Msg);
            }

            if (operateResult != 0)
                PmLog.Instance.Warn(
                    typeof(SubProjectBll),
                    "Failed in BeginLockSubProject,OperateResult:{0},ResultMsg:{1}",
                    operateResult,
                    resultMsg);

            return operateResult;
        }

        /// <summary>
        /// Ends the synchronization for the given revision. Unlike BeginLockSubProject, the lock
        /// info is refreshed only when the server refuses and returns the sub-project; on success
        /// subProjectLockInfo is left as it was.
        /// </summary>
        public int EndLockSubProject(Guid subProjectId, SubProjectLockInfoModel subProjectLockInfo, int revision)
        {
            int operateResult;
            string resultMsg;

            var endRes = EndSynchroization(subProjectId, revision);

            if (endRes.Success)
            {
                operateResult = 0;

                resultMsg = CloudCommonFun.OperateResultDescription(operateResult);
            }
            else
            {
                mSubProject subProject = endRes.Item;

                if (subProject != null)
                {
                    FillSubProjectLockInfo(ref subProjectLockInfo, subProject);

                    operateResult = (int)endRes.Code;

                    resultMsg = CloudCommonFun.OperateResultDescription(
                        operateResult,
                        endRes.Msg);
                }
                else
                {
                    // A failure without an Item is reported as 同步失败 instead of the server's own
                    // code.
                    operateResult = (int)eResultCode.同步失败;

                    resultMsg = CloudCommonFun.OperateResultDescription(
                        operateResult,
                        endRes.Msg);
                }
            }

            if (operateResult != 0)
                PmLog.Instance.Warn(
                    typeof(SubProjectBll),
                    "Failed in EndLockSubProject,OperateResult:{0},ResultMsg:{1}",
                    operateResult,
                    resultMsg);

            return operateResult;
        }

        /// <summary>
        /// An empty id is rejected locally with 参数错误 and never reaches the server, which makes
        /// IsSubProjectExists return false for Guid.Empty.
        /// </summary>
        public mResult<mSubProjectExt> Get(Guid subProjectId)
        {
            try
            {
                if (subProjectId.Equals(Guid.Empty))
                {
                    return new mResult<mSubProjectExt>()
                    {
                        Success = false,

                        Code = eResultCode.参数错误,

                        Msg = "不合法的工程Id"
                    };
                }

                return SubProjectApiAgency.Get(subProjectId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "获取工程信息失败,subProjectId:{0}!", subProjectId);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mSubProjectExt>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = "Get Failed"
            };
        }

        /// <summary>
        /// Returns 0 when the fetch fails or the server gives no revision id, so callers cannot
        /// tell a failure from a stored revision of 0.
        /// </summary>
        public long GetLatestRevision(Guid subProjectId)
        {
            long latestRevision = 0;

            mResult<mSubProjectExt> getRes = Get(subProjectId);

            if (getRes.Success &&
                getRes?.Item?.SubProjectRevision?.SubProjectRevisionId != null)
            {
                latestRevision = getRes.Item.SubProjectRevision.SubProjectRevisionId.Value;
            }

            return latestRevision;
        }

        /// <summary>
        /// Calls the subproject/{id}/GetSubprojectMaxNormalRevision route directly through
        /// WebApiAgencyBase and returns 0 on a reported failure. Nothing here catches exceptions,
        /// so a throwing call reaches the caller.
        /// </summary>
        public long GetSubprojectMaxNormalRevision(Guid subprojectid)
        {
            long maxRevision = 0;

            mResult<long> getRes = WebApiAgencyBase.GetRemoteSource<mResult<long>, object>(
                string.Format("subproject/{0}/GetSubprojectMaxNormalRevision", subprojectid),
                HttpMethod.Get,
                null,
                null);

            if (getRes.Success)
            {
                maxRevision = getRes.Item;
            }

            return maxRevision;
        }

        public mResult<mClientSubProjectExt> GetList(mClientSubProjectExt model)
        {
            try
            {
                return SubProjectApiAgency.GetList(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "获取工程列表失败!");

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mClientSubProjectExt>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = "获取工程列表失败"
            };
        }

        /// <summary>
        /// Returns whatever Item the server result carries; an empty mNode is substituted only when
        /// an exception is thrown.
        /// </summary>
        public mNode GetVirtualSubProjectNode(Guid projectId)
        {
            try
            {
                return ProjectApiAgency.GetVirtualSubProjectNode(projectId).Item;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "获取项目虚拟工程节点失败,projectId:{0}",
                    projectId);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mNode();
        }

        public mResult<string> DeleteSubProject(Guid subProjectId)
        {
            try
            {
                return SubProjectApiAgency.DeleteSubProject(subProjectId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "删除工程失败,subProjectId:{0}!", subProjectId);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<string>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = "删除工程失败"
            };
        }

        /// <summary>
        /// The fallback code is 开启同步失败 rather than 操作失败, and BeginLockSubProject passes that code
        /// straight on to its caller.
        /// </summary>
        public mResult<mSubProjectExt> BeginSynchronization(Guid subProjectId, string revisionRemark)
        {
            try
            {
                return SubProjectApiAgency.StartSyncSubProject(subProjectId, revisionRemark);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "请求同步失败,subProjectId:{0}!",
                    subProjectId);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mSubProjectExt>()
            {
                Success = false,
                Code = eResultCode.开启同步失败,
                Msg = "请求同步失败"
            };
        }

        /// <summary>
        /// Returns the plain mSubProject, whose lock fields EndLockSubProject reads when the server
        /// refuses to end the sync.
        /// </summary>
        public mResult<mSubProject> EndSynchroization(Guid subProjectId, int revision)
        {
            try
            {
                return SubProjectApiAgency.EndSyncSubProject(subProjectId, revision);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "结束同步失败,subProjectId:{0},revision:{1}!",
                    subProjectId,
                    revision);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mSubProject>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = "结束同步失败"
            };
        }

        /// <summary>
        /// On an exception the result's Msg is the exception message instead of a fixed text;
        /// ManualUnlockSubProject follows the same pattern.
        /// </summary>
        public mResult<mSubProject> ManualLockSubProject(Guid subProjectId)
        {
            string eMsg = string.Empty;

            try
            {
                return SubProjectApiAgency.ManualLockSubProject(subProjectId);
            }
            catch (Exception ex)
            {
                eMsg = ex.Message;

                PmLog.Instance.Error(
                    GetType(),
                    "手动锁定工程失败,subProjectId:{0}!",
                    subProjectId);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mSubProject>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = eMsg
            };
        }

        public mResult<mSubProject> ManualUnlockSubProject(Guid subProjectId)
        {
            string eMsg = string.Empty;

            try
            {
                return SubProjectApiAgency.ManualUnlockSubProject(subProjectId);
            }
            catch (Exception ex)
            {
                eMsg = ex.Message;

                PmLog.Instance.Error(
                    GetType(),
                    "手动解锁工程失败,subProjectId:{0}!",
                    subProjectId);

                PmLog.Instance.Error(
                  GetType(),
                  ex);
            }

            return new mResult<mSubProject>()
            {
                Success = false,
                Code = eResultCode.操作失败,
                Msg = eMsg
            };
        }

        /// <summary>
        /// Copies lock fields from the server model, and a null subProject leaves the target
        /// unchanged. A missing LockState maps to AllowSyn, while a present one is cast straight
        /// from its integer to SubProjectLockState. LockTime is overwritten only when UpdateTime
        /// has a value; otherwise the earlier time stays.
        /// </summary>
        public void FillSubProjectLockInfo(ref SubProjectLockInfoModel subProjectLockInfo, mSubProject subProject)
        {
            if (subProject != null)
            {
                if (subProject.LockState.HasValue)
                    subProjectLockInfo.LockState = (SubProjectLockState)subProject.LockState.Value;

                else
                    subProjectLockInfo.LockState = SubProjectLockState.AllowSyn;

                subProjectLockInfo.LockUserName = subProject.LockUserTrueName;

                if (subProject.UpdateTime.HasValue)
                    subProjectLockInfo.LockTime = subProject.UpdateTime.Value;
            }
        }

        /// <summary>
        /// Fetches nodes of type 文件 or 草图 with file type 三维模型 or 二维零件 for the given project and app
        /// ids. The result is null on an exception or when the server returns no Items.
        /// </summary>
        public List<mNodeExt> GetModelData(Guid? projectId, string appIds)
        {
            try
            {
                mNodeExt model = new mNodeExt();
                // Both filters are sent as comma-separated integer values of the enum members.
                model.NodeTypes = string.Format("{0},{1}", (int)eNodeType.文件, (int)eNodeType.草图);
                model.FileTypeIds = string.Format("{0},{1}", (int)eFileType.三维模型, (int)eFileType.二维零件);
                model.AppIDs = appIds;
                model.ProjectID = projectId;
                model.ReturnAppID = true;
                // Only one page of PageSize entries is requested; no further pages are fetched.
                model.PageSize = 10000;
                var res = NodeApiAgency.GetList(model);
                return res.Items?.ToList();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(
                    GetType(),
                    "Exception in GetModelData with error info:{0}",
                    ex);
            }

            return null;
        }

        /// <summary>
        /// The server's string is parsed with DateTime.TryParse under the current culture.
        /// DateTime.MinValue stands for any failure: a failed call, an unparsable string or an
        /// exception.
        /// </summary>
        public DateTime GetLastUpdateTime(Guid subProjectId)
        {
            try
            {
                var res = SubProjectApiAgency.GetLastUpdateTime(subProjectId.ToString());
                if (res.Success)
                {
                    string str = res.Item;
                    DateTime time;
                    if (DateTime.TryParse(str, out time))
                        return time;
                }
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(
                    typeof(SubProjectBll),
                    "获取工程最后更新时间失败,subProjectId:{0},message:{1}",
                    subProjectId,
                    e);
            }
            return DateTime.MinValue;
        }
    }
}
