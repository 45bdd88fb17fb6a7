/*
 * Wraps the remote node and file APIs for the cloud client: looking up ancestors, descendants,
 * folders and files, plus creating, renaming, moving and deleting nodes and managing versions.
 * Most query methods build an mNodeExt request that sets a page size and a comma-separated
 * NodeTypes filter, then pass it to NodeApiAgency, GlobalApiAgency.mFileApi or projectFileApi, or
 * WebApiAgencyBase. Most methods catch exceptions, log them through PmLog and return an empty
 * list, false, Guid.Empty or an mResult that carries the exception message. GetPathOfNodeName,
 * ModifyNodeName and AddEntity have no handler, so their exceptions reach the caller. Both
 * GetSubProjectFiles overloads and GetSubProjectFilesByIngoreFileTypes go through
 * InnerGetSubProjectFiles, which relies on GetFiles to set the final query shape. The class keeps
 * no state apart from the static Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    public class NodeBll
    {
        /// <summary>
        /// Returns the node's ancestor path in the order the API gives it. A blank id returns an
        /// empty list without calling the API. If a call fails, the exception is logged and any
        /// entries already added are still returned.
        /// </summary>
        public ObservableCollection<UrlPathModel> GetNodeAncestors(string nodeId)
        {
            var list = new ObservableCollection<UrlPathModel>();
            if (string.IsNullOrWhiteSpace(nodeId)) return list;
            try
            {
                var items = NodeApiAgency.GetNodeAncestors(nodeId).Items;
                foreach (var item in items)
                {
                    // Drops any ancestor whose NodeType is numerically below ProjectFolder, so the
                    // filter depends on the enum's ordering. Ancestors at ProjectFolder or deeper
                    // are kept.
                    if (item.NodeType < (int) NodeFileEnum.ProjectFolder) continue;
                    // Uses the Cast extension to turn each API item into a UrlPathModel for the
                    // path display.
                    var model = item.Cast<UrlPathModel>();
                    list.Add(model);
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in GetNodeAncestors,nodeId:{0},message:{1}", nodeId, ex);
            }

            return list;
        }

        /// <summary>
        ///     根据应用ID获得应用名称上级路径
        /// </summary>
        /// <param name="appid">应用ID</param>
        /// <returns></returns>
        public ObservableCollection<UrlPathModel> GetNodeAncestors(int? appid)
        {
            // Builds a one-entry path for the known app ids. The entry has a fixed display name
            // and the AppID. A null or unrecognised appid returns an empty list.
            var list = new ObservableCollection<UrlPathModel>();
            var model = new UrlPathModel {AppID = appid};
            // The switch is over an int?, so a null appid matches no case and falls to default.
            switch (appid)
            {
                    //项目企划
                case (int) AppIdEnum.BIMSL:
                    model.NodeName = "云筑BIM施工策划";
                    // Each case adds a Cast copy of the shared model rather than the model itself.
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //脚手架
                case (int) AppIdEnum.BIMJSJCalc:
                    model.NodeName = "云筑BIM脚手架";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //模板
                case (int) AppIdEnum.BIMMBCalc:
                    model.NodeName = "云筑BIM模板";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //iBIM
                case (int) AppIdEnum.IBIM:
                    model.NodeName = "云筑iBIM";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //5D
                case (int) AppIdEnum.BIM5D:
                    model.NodeName = "云筑BIM5D";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //HiBIM
                case (int) AppIdEnum.PmHiBim:
                    model.NodeName = "云筑HiBIM";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //安装算量
                case (int) AppIdEnum.PmBim3DInstallCalc:
                    model.NodeName = "云筑BIM安装算量";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                    //土建
                case (int) AppIdEnum.BIM3DCalc:
                    model.NodeName = "云筑BIM土建算量";
                    list.Add(model.Cast<UrlPathModel>());
                    return list;

                default:
                    return list;
            }
        }

        /// <summary>
        /// Asks the API for all nodes under item.NodeIDPath, with at most 2000 per page. For Word,
        /// CAD and model files the NodeTypes filter becomes a pair, for example "pdf,word" as the
        /// two enum values. Any other node type leaves NodeTypes unset, so no type filter is sent.
        /// </summary>
        public List<mNodeExt> GetNodeDesendents(mNodeExt item, Guid subProjectId)
        {
            try
            {
                // A null item.ProjectID is sent as Guid.Empty.
                var entity = new mNodeExt
                {
                    PageSize = 2000,
                    TopNodeIDPath = item.NodeIDPath,
                    ProjectID = item.ProjectID ?? Guid.Empty,
                    SubProjectID = subProjectId
                };
                if (item.NodeType == (int) NodeFileEnum.WordFile)
                {
                    //如果为Word文档，获取所有的Word和Pdf文件
                    entity.NodeTypes = string.Format("{0},{1}", (int) NodeFileEnum.PdfFile, (int) NodeFileEnum.WordFile);
                }
                else if (item.NodeType == (int) NodeFileEnum.CadFile)
                {
                    //如果为Cad文件，获取所有的图片和Cad文件
                    entity.NodeTypes = string.Format("{0},{1}", (int) NodeFileEnum.ImgFile, (int) NodeFileEnum.CadFile);
                }
                else if (item.NodeType == (int) NodeFileEnum.ModelFile)
                {
                    //如果为模型文件，获取所有的Nwc和模型文件
                    entity.NodeTypes = string.Format("{0},{1}", (int) NodeFileEnum.NwcFile, (int) NodeFileEnum.ModelFile);
                }
                // If Items is null, the method returns an empty list rather than null.
                return NodeApiAgency.GetNodeDescendants(entity).Items?.ToList() ?? new List<mNodeExt>();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll),
                    "Exception in GetNodeAncestors,idPath:{0},projectId:{1},subProjectId:{2},message:{3}", item.FilePath,
                    item.ProjectID, subProjectId, ex);
            }
            return new List<mNodeExt>();
        }

        /// <summary>
        /// 修改节点父Id
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="fieldvalue">父节点Id</param>
        /// <returns></returns>
        public bool ModifyNodeParent(Guid nodeId, string fieldvalue)
        {
            try
            {
                return GlobalApiAgency.mFileApi.ModifyNodeParent(nodeId, fieldvalue);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll),
                    "Exception in GetNodeAncestors,nodeId:{0},fieldvalue:{1},message:{2}", nodeId, fieldvalue, ex);
                return false;
            }
        }

        /// <summary>
        /// Gets the nodes of the given type together with sub-folders. For example, nodeType 5
        /// gives NodeTypes "5,&lt;SubFolder value&gt;", with up to 10000 entries on one page.
        /// </summary>
        public List<mNodeExt> GetFileFolder(Guid projectId, Guid subProjectId, int nodeType)
        {
            try
            {
                var entity = new mNodeExt();
                entity.ProjectID = projectId;
                entity.SubProjectID = subProjectId;
                entity.NodeTypes = string.Format("{0},{1}", nodeType, (int) NodeFileEnum.SubFolder);
                entity.PageSize = 10000;
                var res = GlobalApiAgency.mFileApi.GetFileFolder(entity);
                // An unsuccessful API response gives an empty list.
                if (!res.Success) return new List<mNodeExt>();
                var items = res.Items;
                // If the response succeeds but Items is null, this returns null, so callers must
                // check for null as well as for an empty list.
                return items?.ToList();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in GetFileFolder,projectId:{0},subProjectId:{1},message:{2}",
                    projectId, subProjectId, ex);
            }
            return new List<mNodeExt>();
        }

        /// <summary>
        ///     获取文件夹部分路径名
        /// </summary>
        /// <param name="nodeidpath">节点ID</param>
        /// <param name="projectid">项目ID</param>
        /// <param name="isDocumentCache">True:文档管理缓存，False无缓存</param>
        /// <returns></returns>
        public string GetPathOfNodeName(string nodeidpath, string projectid, bool isDocumentCache)
        {
            // Passes the call straight through with no handler, so exceptions reach the caller.
            return GlobalApiAgency.mFileApi.GetPathOfNodeName(nodeidpath, projectid, isDocumentCache);
        }

        public mResult<mNodeExt> GetTargetVersionFiles(mNodeExt entity)
        {
            try
            {
                // Sends the caller's entity unchanged to NodeApiAgency.GetList.
                return NodeApiAgency.GetList(entity);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetTargetVersionFiles with error info: {0}", ex);
                // The failure result sets only Msg. Success is not set explicitly, unlike in
                // AddNodeEntity.
                return new mResult<mNodeExt>
                {
                    Msg = ex.Message
                };
            }
        }

        /// <summary>
        ///     重命名文件
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="fieldvalue">文件名称</param>
        /// <returns></returns>
        public mResult<mNodeExt> ModifyNodeName(Guid nodeId, string fieldvalue)
        {
            // Has no exception handling, so the caller must deal with API failures.
            return GlobalApiAgency.mFileApi.ModifyNodeName(nodeId, fieldvalue);
        }

        /// <summary>
        ///     修改模型节点信息
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="nodeAlias"></param>
        /// <param name="fileId"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool ModifyModelNodeInfo(Guid nodeId, string nodeAlias, Guid fileId, string filePath)
        {
            // Makes two separate calls in order: the node alias, then the stored file path. Their
            // return values are not checked, so true only means neither call threw. If the second
            // call throws, the alias change has already been sent.
            try
            {
                GlobalApiAgency.mFileApi.ModifyNodeAlias(nodeId, nodeAlias);
                GlobalApiAgency.projectFileApi.ModifyFilePath(fileId, filePath);
                return true;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in ModifyModelNodeInfo,nodeId:{0},nodeAlias:{1},fileId:{2},filePath:{3},message:{4}",
                    nodeId, nodeAlias, fileId, filePath, ex);
                return false;
            }
        }

        /// <summary>
        ///     获取转换后的模型文件节点
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public mResult<mProjectFileExt> GetConvertedModelFile(Guid fileId)
        {
            try
            {
                // On an exception, an mResult carrying the message is returned instead.
                return GlobalApiAgency.projectFileApi.GetConvertedModelFile(fileId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetConvertedModelFile with error info: {0}", ex);
                return new mResult<mProjectFileExt>
                {
                    Msg = ex.Message
                };
            }
        }

        public mResult<MNodeResultExt> AddEntity(mNodeExt model)
        {
            // Passes the model to AddFile with no handler.
            return GlobalApiAgency.mFileApi.AddFile(model);
        }

        /// <summary>
        /// Changes the caller's model in place: order by alias, page size 10000, and NodeTypes set
        /// to NodePath plus NodeFile. Any NodeTypes, order or page size the caller set is
        /// overwritten, including the values that InnerGetSubProjectFiles sets.
        /// </summary>
        public mResult<mNodeExt> GetFiles(mNodeExt model)
        {
            try
            {
                model.OrderBy = (int) OrderByEnum.FileBasicInfoAlias;
                model.PageSize = 10000;
                model.NodeTypes = string.Format("{0},{1}", (int) NodeFileEnum.NodePath, (int) NodeFileEnum.NodeFile);
                return GlobalApiAgency.mFileApi.GetFiles(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in InnerGetFiles with error info: {0}", ex);
                return new mResult<mNodeExt>
                {
                    Msg = ex.Message
                };
            }
        }

        /// <summary>
        /// Like GetFiles, but the filter is NwcFile plus NodeFile and the caller's OrderBy is kept.
        /// The model is still changed in place.
        /// </summary>
        public mResult<mNodeExt> GetFilesByNodeId(mNodeExt model)
        {
            try
            {
                model.PageSize = 10000;
                model.NodeTypes = string.Format("{0},{1}", (int) NodeFileEnum.NwcFile, (int) NodeFileEnum.NodeFile);
                return GlobalApiAgency.mFileApi.GetFiles(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetFilesByNodeId with error info: {0}", ex);
                return new mResult<mNodeExt>
                {
                    Msg = ex.Message
                };
            }
        }

        /// <summary>
        /// Keeps the caller's NodeTypes filter and only forces alias ordering and a page size of
        /// 10000.
        /// </summary>
        public mResult<mNodeExt> GetFile(mNodeExt model)
        {
            try
            {
                model.OrderBy = (int) OrderByEnum.FileBasicInfoAlias;
                model.PageSize = 10000;
                return GlobalApiAgency.mFileApi.GetFiles(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetFile with error info: {0}", ex);
                return new mResult<mNodeExt>
                {
                    Msg = ex.Message
                };
            }
        }

        /// <summary>
        /// Asks for project-folder nodes of the sub-project and returns the NodeID of the first
        /// one. It returns Guid.Empty if the response fails, has no items, the first NodeID is
        /// null, or an exception occurs.
        /// </summary>
        public Guid GetSubProjectParentNodeId(Guid projectId, Guid subProjectId)
        {
            var parentNodeId = Guid.Empty;
            try
            {
                var entity = new mNodeExt
                {
                    ProjectID = projectId,
                    SubProjectID = subProjectId,
                    NodeType = (int) NodeDirecotryEnum.ProjectFolder,
                    OrderBy = (int) OrderByEnum.FileBasicInfoAlias,
                    PageSize = 10000
                };
                var result = GlobalApiAgency.mFileApi.GetSubProjectNodes(entity);
                if (result.Success)
                {
                    var items = result?.Items;
                    var list = items?.ToList();
                    if (list != null && list.Count > 0)
                    {
                        // Only the first returned node is used, so the order the API returns the
                        // nodes in decides the result.
                        parentNodeId = list[0].NodeID ?? Guid.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency),
                    "Exception in  GetSubProjectParentNodeId,projectId:{0},subProjectId:{1},message:{2}", projectId,
                    subProjectId, ex);
            }
            return parentNodeId;
        }


        /// <summary>
        /// Builds the sub-project file query that the public GetSubProjectFiles variants share,
        /// then filters the results. It returns an empty list when the response is null or
        /// unsuccessful.
        /// </summary>
        private List<mNodeExt> InnerGetSubProjectFiles(Guid subProjectId, Guid projectId, long? revisionId,
            string fileTypeIds,
            bool isSingleTypeId)
        {
            var result = new List<mNodeExt>();
            var parent = new mNodeExt {PageSize = 1000, ProjectID = projectId, SubProjectID = subProjectId};
            // A revision of 0 means no target revision and is sent as null, the same as a null
            // revision. For example, 0 is sent as null and 5 is sent as 5.
            if (revisionId.HasValue && revisionId == 0)
            {
                parent.TargetRevisionID = null;
            }
            else parent.TargetRevisionID = revisionId;
            // In single-id mode, fileTypeIds must be one integer string. Convert.ToInt32 throws on
            // a comma list or non-numeric text, and that exception is not caught here, so it
            // reaches the caller.
            if (isSingleTypeId)
            {
                if (!string.IsNullOrEmpty(fileTypeIds))
                {
                    parent.FileTypeId = Convert.ToInt32(fileTypeIds);
                }
                else parent.FileTypeId = null;
            }
            else
            {
                // In multi-id mode, the comma list is passed as FileTypeIds unchanged.
                if (!string.IsNullOrEmpty(fileTypeIds))
                {
                    parent.FileTypeIds = fileTypeIds;
                }
                else parent.FileTypeId = null;
            }

            // GetFiles replaces PageSize 1000 with 10000 and sets its own NodeTypes before the
            // request is sent.
            var res = GetFiles(parent);
            if (res == null || !res.Success)
            {
                return result;
            }
            foreach (var item in res.Items)
            {
                // Skips null items and items without a FileName, then skips items whose NodeType
                // is 2.
                if (item?.FileName == null) continue;
                if (item.NodeType.HasValue && item.NodeType.Value == 2) continue;
                // A blank alias falls back to NodeName, so callers can show NodeAlias directly.
                item.NodeAlias = string.IsNullOrWhiteSpace(item.NodeAlias) ? item.NodeName : item.NodeAlias;
                result.Add(item);
            }
            return result;
        }


        /// <summary>
        /// fileTyps is sent as a comma-separated list of file type ids. An empty or null value
        /// means no type filter.
        /// </summary>
        public List<mNodeExt> GetSubProjectFiles(Guid subProjectId, Guid projectId, long? revision, string fileTyps)
        {
            return InnerGetSubProjectFiles(subProjectId, projectId, revision, fileTyps, false);
        }

        public List<mNodeExt> GetSubProjectFiles(Guid subProjectId, Guid projectId, long? revisionId, int? fileTypeId)
        {
            // A null fileTypeId becomes an empty string, so no file type filter is set.
            var fileTypeIds = !fileTypeId.HasValue ? string.Empty : fileTypeId.ToString();
            return InnerGetSubProjectFiles(subProjectId, projectId, revisionId, fileTypeIds, true);
        }

        /// <summary>
        /// Turns an ignore list into an allow list: every eFileType value from PMSCHZ to HBIM
        /// inclusive, except the ignored ones. A null list means no type filter. An empty list
        /// allows the whole range.
        /// </summary>
        public List<mNodeExt> GetSubProjectFilesByIngoreFileTypes(Guid subProjectId,
            Guid projectId,
            long? revisionId,
            List<eFileType> ingoreFileTypes)
        {
            if (ingoreFileTypes == null)
                return InnerGetSubProjectFiles(subProjectId, projectId, revisionId, string.Empty, true);
            var fileTypeIds = string.Empty;
            // For example, if the range covered values 1 to 4 and the ignore list held 2, the
            // result would be "1,3,4". Values outside the range in the ignore list have no effect,
            // and duplicates do no harm.
            for (var i = (int) eFileType.PMSCHZ; i <= (int) eFileType.HBIM; ++i)
            {
                var needContinue = false;
                foreach (var t in ingoreFileTypes)
                {
                    if (i != (int) t) continue;
                    needContinue = true;
                    break;
                }
                if (needContinue)
                    continue;

                // Adds a comma only before the second and later entries, so the list has no
                // leading or trailing comma.
                if (!string.IsNullOrEmpty(fileTypeIds)) fileTypeIds += ",";
                fileTypeIds += i;
            }
            // Sends the list in multi-id mode, because it can contain several ids.
            return InnerGetSubProjectFiles(subProjectId, projectId, revisionId, fileTypeIds, false);
        }


        public bool AddFileDirNode(string nodename, Guid projectId, Guid parentNodeId, Guid subProjectId)
        {
            // Calls the out overload and discards the new node id.
            Guid nodeId;
            return AddFileDirNode(nodename, projectId, parentNodeId, subProjectId, out nodeId);
        }

        public bool AddFileDirNode(string nodeName, Guid projectId, Guid parentNodeId, Guid subProjectId, out Guid nodeId)
        {
            try
            {
                // The new node is created as a SubFolder under parentNodeId with SyncStatus 0.
                var file = new mNodeExt
                {
                    SubProjectID = subProjectId,
                    ParentID = parentNodeId,
                    ProjectID = projectId,
                    NodeName = nodeName,
                    SyncStatus = 0,
                    NodeType = (int) NodeDirecotryEnum.SubFolder
                };
                return GlobalApiAgency.mFileApi.AddFile(file, out nodeId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll),
                    "Exception in AddFileDirNode,nodeName:{0},projectId:{1},parentNodeId:{2},subProjectId:{3},message:{4}",
                    nodeName, projectId, parentNodeId, subProjectId, ex);
                // On failure, nodeId is set to Guid.Empty because an out parameter must be
                // assigned before returning.
                nodeId = Guid.Empty;
                return false;
            }
        }

        public void DelFileDirNode(Guid nodeid)
        {
            try
            {
                // The delete result is not used. Failures are only logged, so the caller gets no
                // success signal.
                var result = GlobalApiAgency.mFileApi.DelFile(nodeid);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in DelFileDirNode,nodeid:{0},message:{1}", nodeid, ex);
            }
        }

        public mResult<string> MuliNodeDeletes(IEnumerable<string> nodeIds)
        {
            try
            {
                // On an exception, an mResult carrying the message is returned.
                return NodeApiAgency.MuliNodeDeletes(nodeIds);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in MuliNodeDeletes,Message:{0}", ex);
                return new mResult<string>
                {
                    Msg = ex.Message
                };
            }
        }

        public mResult<mNodeExt> AddNodeEntity(mNodeExt mfile)
        {
            try
            {
                // Posts the node to the "Node" route through WebApiAgencyBase, with no extra
                // parameters.
                return WebApiAgencyBase.GetRemoteSource<mResult<mNodeExt>, mNodeExt>("Node", HttpMethod.Post, mfile,
                   null);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in AddNodeEntity,Message:{0}", ex);
                // This failure result sets Success to false explicitly as well as Msg.
                return new mResult<mNodeExt>
                {
                    Success = false,
                    Msg = ex.Message
                };
            }
        }

        public mResult<mNodeExt> DocRevision(mNodeExt mfile)
        {
            try
            {
                // Posts to the "Node/DocRevision" route. Failure handling is the same as in
                // AddNodeEntity.
                return WebApiAgencyBase.GetRemoteSource<mResult<mNodeExt>, mNodeExt>("Node/DocRevision",
                    HttpMethod.Post, mfile,
                   null);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in DocRevision,Message:{0}", ex);
                return new mResult<mNodeExt>
                {
                    Success = false,
                    Msg = ex.Message
                };
            }
        }

        public mResult<string> SetCurrentVersion(string nodeId, string revision)
        {
            try
            {
                // Passes the node id and revision through as strings. An exception gives Success
                // false with the message.
                return NodeApiAgency.SetCurrentVersion(nodeId, revision);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in SetCurrentVersion,Message:{0}", ex);
                return new mResult<string>
                {
                    Success = false,
                    Msg = ex.Message
                };
            }
        }

        public mResult<string> RenameAliasFor5D(Guid subProjectId, string nodeAlias, string filePath)
        {
            try
            {
                // Passes the sub-project, alias and file path to the API. An exception gives
                // Success false with the message.
                return NodeApiAgency.RenameAliasFor5D(subProjectId, nodeAlias, filePath);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (NodeBll), "Exception in RenameAliasFor5D,Message:{0}", ex);
                return new mResult<string>
                {
                    Success = false,
                    Msg = ex.Message
                };
            }
        }

        public mResult<MNodeResultExt> GetProjectDWGs(mNodeExt model)
        {
            try
            {
                // Passes the caller's model unchanged. On an exception, the returned result
                // carries the message.
                return NodeApiAgency.GetProjectDWGs(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetProjectDWGs with error info: {0}", ex);
                return new mResult<MNodeResultExt>
                {
                    Msg = ex.Message
                };
            }
        }

        public mResult<MNodeResultExt> GetProjectModels(mNodeExt model)
        {
            try
            {
                // Same pattern as GetProjectDWGs, but calls the model endpoint.
                return NodeApiAgency.GetProjectModels(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetProjectModels with error info: {0}", ex);
                return new mResult<MNodeResultExt>
                {
                    Msg = ex.Message
                };
            }
        }

        public mResult<MNodeResultExt> GetProjectDocs(mNodeExt model)
        {
            try
            {
                // Same pattern as GetProjectDWGs, but calls the document endpoint.
                return NodeApiAgency.GetProjectDocs(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof (FileApiAgency), "Exception in GetProjectDocs with error info: {0}", ex);
                return new mResult<MNodeResultExt>
                {
                    Msg = ex.Message
                };
            }
        }


        #region ==> 单例

        /// <summary>
        ///     NodeBll Singleton
        /// </summary>
        public static readonly NodeBll Instance = new NodeBll();

        #endregion
    }
}
