// Stand-in for the cloud platform server: the web API routes (/api and /operateapi) the cloud client calls, answered from CloudData as mResult JSON; the changes are logged and deletions kept in the recycle bin.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudStandInServer
{
    public partial class CloudServer
    {
        private static T Copy<T>(object value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        private static Guid? QueryGuid(NameValueCollection query, string name)
        {
            Guid value;
            return Guid.TryParse(query[name], out value) ? value : (Guid?)null;
        }

        private static long? QueryLong(NameValueCollection query, string name)
        {
            long value;
            return long.TryParse(query[name], out value) ? value : (long?)null;
        }

        private static List<string> QueryList(NameValueCollection query, string name)
        {
            return string.IsNullOrEmpty(query[name]) ? null : query[name].Split(',').Select(x => x.Trim()).ToList();
        }

        #region 子项目与节点的输出形式
        private SubProjectRecord FindSubProject(Guid? id)
        {
            return Data.SubProjects.FirstOrDefault(s => s.Info.SubProjectId == id && !s.IsDeleted);
        }

        private mSubProjectExt SubProjectExt(SubProjectRecord record)
        {
            mSubProjectExt item = Copy<mSubProjectExt>(record.Info);
            NodeRecord node = Data.FindNode(record.NodeId);
            item.SubProjectNode = NodeExt(node, null);
            item.SubProjectRevision = record.Revisions.OrderBy(r => r.SubProjectRevisionId).LastOrDefault();
            return item;
        }

        /// <summary>
        /// 指定版本时取不超过该版本的最新版，否则取当前版（没有标记时取最新）
        /// </summary>
        private static mNodeRevisionExt ChooseRevision(NodeRecord node, long? targetRevision)
        {
            if (targetRevision.HasValue)
                return node.Revisions.Where(r => r.NodeRevisionId <= targetRevision).OrderBy(r => r.NodeRevisionId).LastOrDefault();
            return node.Revisions.LastOrDefault(r => r.IsCurrent == 1) ?? node.Revisions.LastOrDefault();
        }

        private mNodeExt NodeExt(NodeRecord node, mNodeRevisionExt revision)
        {
            mNodeExt item = Copy<mNodeExt>(node.Node);
            SubProjectRecord subProject = Data.SubProjects.FirstOrDefault(s => s.Info.SubProjectId == node.Node.SubProjectID);
            item.AppID = subProject?.Info.AppId;
            item.SubProjectName = subProject?.Info.SubProjectName;
            item.ProjectName = Data.Projects.FirstOrDefault(p => p.Info.ProjectID == node.Node.ProjectID)?.Info.ProjectName;
            mProjectFileExt file = revision?.ProjectFile;
            if (file == null) return item;
            item.FileID = file.FileID;
            item.FileName = file.FileName;
            item.FileTypeId = file.FileTypeId;
            item.FileBucket = file.FileBucket;
            item.FileKey = file.FileKey;
            item.FileSize = file.FileSize;
            item.FileMd5 = file.FileMd5;
            item.ZipFileMd5 = file.ZipFileMd5;
            item.IsZip = file.IsZip ?? 0;
            item.FilePath = file.FilePath;
            item.NodeRevisionId = revision.NodeRevisionId;
            item.IsDel = revision.IsDel;
            item.RevisionUser = revision.AddUser;
            item.RevisionTime = revision.AddTime;
            return item;
        }

        /// <summary>
        /// 节点查询：按项目、子项目、父节点、节点类型、节点Id、顶层路径、文件类型、应用、目标版本过滤
        /// </summary>
        private List<mNodeExt> QueryNodes(NameValueCollection query)
        {
            Guid? projectId = QueryGuid(query, "ProjectID"), subProjectId = QueryGuid(query, "SubProjectID"), parentId = QueryGuid(query, "ParentID"), nodeId = QueryGuid(query, "NodeID");
            long? nodeType = QueryLong(query, "NodeType"), fileTypeId = QueryLong(query, "FileTypeId"), target = QueryLong(query, "TargetRevisionID");
            List<string> nodeTypes = QueryList(query, "NodeTypes"), nodeIds = QueryList(query, "NodeIDs"), fileTypeIds = QueryList(query, "FileTypeIds"), appIds = QueryList(query, "AppIDs");
            string topPath = query["TopNodeIDPath"];
            if (fileTypeId.HasValue) fileTypeIds = new List<string> { fileTypeId.ToString() };
            List<mNodeExt> result = new List<mNodeExt>();
            foreach (NodeRecord node in Data.Nodes)
            {
                mNode n = node.Node;
                if (projectId.HasValue && n.ProjectID != projectId) continue;
                if (subProjectId.HasValue && n.SubProjectID != subProjectId) continue;
                if (FindSubProject(n.SubProjectID) == null && n.SubProjectID.HasValue) continue;
                if (parentId.HasValue && n.ParentID != parentId) continue;
                if (nodeId.HasValue && n.NodeID != nodeId) continue;
                if (nodeType.HasValue && n.NodeType != nodeType) continue;
                if (nodeTypes != null && !nodeTypes.Contains(n.NodeType.ToString())) continue;
                if (nodeIds != null && !nodeIds.Contains(n.NodeID.ToString())) continue;
                if (!string.IsNullOrEmpty(topPath) && !n.NodeIDPath.StartsWith(topPath)) continue;
                mNodeExt item;
                if (node.Revisions.Count == 0)
                {
                    if (fileTypeIds != null) continue;
                    item = NodeExt(node, null);
                }
                else
                {
                    mNodeRevisionExt revision = ChooseRevision(node, target);
                    if (revision == null) continue;
                    if (fileTypeIds != null && !fileTypeIds.Contains(revision.ProjectFile?.FileTypeId.ToString())) continue;
                    item = NodeExt(node, revision);
                }
                if (appIds != null && !appIds.Contains(item.AppID.ToString())) continue;
                result.Add(item);
            }
            long? pageSize = QueryLong(query, "PageSize"), curPage = QueryLong(query, "CurPage");
            if (pageSize > 0) result = result.Skip((int)(Math.Max(1, curPage ?? 1) - 1) * (int)pageSize.Value).Take((int)pageSize.Value).ToList();
            return result;
        }

        /// <summary>
        /// 新增节点，或给已有节点（NodeID）加一个版本；新版本为当前版
        /// </summary>
        private mResult<mNodeExt> SaveNode(mNodeExt body, SessionRecord session, bool revisionOnly)
        {
            NodeRecord node = Data.FindNode(body.NodeID);
            if (node == null)
            {
                if (revisionOnly) return Fail<mNodeExt>((eResultCode)OperateResult.NodeNotExsist, "节点不存在");
                NodeRecord parent = Data.FindNode(body.ParentID);
                if (parent == null) return Fail<mNodeExt>((eResultCode)OperateResult.NodeNotExsist, "父节点不存在");
                node = Data.NewNode(new mNode { NodeID = body.NodeID, NodeName = body.NodeName, NodeAlias = body.NodeAlias, NodeType = body.NodeType, ProjectID = body.ProjectID ?? parent.Node.ProjectID, SubProjectID = body.SubProjectID ?? parent.Node.SubProjectID, AddUser = session.User.TrueName }, parent);
            }
            if (body.NodeRevision != null)
            {
                mNodeRevisionExt revision = Copy<mNodeRevisionExt>(body.NodeRevision);
                revision.RevisionId = revision.RevisionId ?? Guid.NewGuid();
                revision.NodeId = node.Node.NodeID;
                revision.NodeName = revision.NodeName ?? node.Node.NodeName;
                revision.AddUser = session.User.TrueName;
                revision.AddTime = DateTime.Now;
                revision.IsCurrent = 1;
                if (revision.ProjectFile != null)
                {
                    revision.ProjectFile.FileID = revision.ProjectFile.FileID ?? Guid.NewGuid();
                    revision.ProjectFile.RevisionId = revision.RevisionId;
                    revision.ProjectFile.AddTime = DateTime.Now;
                    Data.AddLog(node.Node.ProjectID, session.User, eProjectLogType.ProjectDocument, eProjectLogSubType.UploadFile, "上传文件 " + node.Node.NodeName);
                }
                foreach (mNodeRevisionExt old in node.Revisions) old.IsCurrent = 0;
                node.Revisions.Add(revision);
                node.Node.UpdateTime = DateTime.Now;
                node.Node.UpdateUser = session.User.TrueName;
            }
            return Ok(NodeExt(node, ChooseRevision(node, null)));
        }
        #endregion

        private bool HandleApi(Request request)
        {
            SessionRecord session = ApiSession(request);
            if (session == null) return Json(request, Fail<string>(eResultCode.Unauthorized, "未授权"));
            UserRecord me = session.User;
            NameValueCollection q = request.Query;
            string[] v;

            // 用户与应用
            if (Route(request, "GET", "UserApp/{}/haspower", out v))
                return Json(request, me.SoftIds.Contains(int.Parse(v[0])) ? Ok<object>(true) : Fail<object>(eResultCode.Unauthorized, "没有该软件的使用权限"));
            if (Route(request, "GET", "App"))
                return Json(request, Ok<mApp>(null, Data.Apps.ToList()));
            if (Route(request, "GET", "user/{}", out v))
            {
                UserRecord user = Data.Users.FirstOrDefault(u => u.Id.ToString() == v[0] || u.Id.ToString("N") == v[0]);
                if (user == null) return Json(request, Fail<mCloudUserExt>((eResultCode)OperateResult.Failed, "用户不存在"));
                return Json(request, Ok(new mCloudUserExt { UserGuid = user.Id.ToString(), Account = user.Account, name = user.TrueName, UserTrueName = user.TrueName, CoId = user.CoId, status = UserStatus.Normal, UserCompanys = user.Companys }));
            }

            if (Route(request, "GET", "user"))
                return Json(request, Ok<mCloudUserExt>(null, Data.Users.Where(u => u.CoId == me.CoId).Select(u => new mCloudUserExt { UserGuid = u.Id.ToString(), Account = u.Account, name = u.TrueName, UserTrueName = u.TrueName, CoId = u.CoId, status = UserStatus.Normal }).ToList()));
            if (Route(request, "GET", "serverconfig"))
                return Json(request, Ok(new mServerConfig { EnablePolling = true, EnableHeartCheck = true, PollingIntervalSec = 10, RefreshIntervalSec = 5, HeartIntervalSec = 10 }));
            if (Route(request, "GET", "UserOperate/GetCompanyLists"))
                return Json(request, Ok<mUserCompany>(null, me.Companys.ToList()));
            if (Route(request, "GET", "UserOperate/GetStudyProjectAndOrderState"))
                return Json(request, Ok(new mStudyProjectAndOrderState { IsStudyProjectCreated = Data.Projects.Any(p => p.Info.ProjectType == (int)ProjectType.StudyProject && p.Info.UserProject.Any(u => u.UserID == me.Id)) }));
            if (Route(request, "GET", "UserOperate/GetUserPower"))
            {
                // 项目成员有文件、模型、图纸的各项操作权限；服务端不区分项目角色
                ProjectRecord project = Data.Projects.FirstOrDefault(p => p.Info.ProjectID == QueryGuid(q, "projectId"));
                bool member = project != null && project.Info.UserProject.Any(u => u.UserID == me.Id);
                mUserPower power = new mUserPower { UserId = me.Id, ProjectId = project?.Info.ProjectID ?? Guid.Empty, notProjectMember = !member };
                foreach (var field in typeof(mUserPower).GetFields().Where(f => f.Name.EndsWith("Power"))) field.SetValue(power, member);
                return Json(request, Ok(power));
            }

            // 项目
            if (Route(request, "GET", "project"))
            {
                Guid? id = QueryGuid(q, "id");
                List<string> ids = QueryList(q, "ProjectIDs");
                List<mClientProjectExt> projects = Data.Projects.Select(p => p.Info)
                    .Where(p => id.HasValue ? p.ProjectID == id : p.UserProject.Any(u => u.UserID == me.Id) && (ids == null || ids.Contains(p.ProjectID.ToString())))
                    .Select(p => Copy<mClientProjectExt>(p)).ToList();
                return Json(request, id.HasValue ? (projects.Count == 1 ? Ok(projects[0]) : Fail<mClientProjectExt>((eResultCode)OperateResult.ProjectNotExits, "项目不存在")) : Ok<mClientProjectExt>(null, projects));
            }
            if (Route(request, "POST", "project"))
            {
                mClientProjectExt body = request.BodyAs<mClientProjectExt>();
                ProjectRecord project = Data.Projects.First(p => p.Info.ProjectID == Data.AddProject(body.ProjectName, me.Id));
                project.Info.ProjectType = body.ProjectType;
                project.Info.BusinessType = body.BusinessType;
                Data.AddLog(project.Info.ProjectID, me, eProjectLogType.Project, eProjectLogSubType.CreateProject, "创建项目 " + project.Info.ProjectName);
                return Json(request, Ok(Copy<mClientProjectExt>(project.Info)));
            }
            // 项目的虚拟子项目（不属于任何软件），第一次请求时建立
            if (Route(request, "GET", "project/{}/getsubprojectrootnode", out v))
            {
                ProjectRecord project = Data.Projects.FirstOrDefault(p => p.Info.ProjectID.ToString() == v[0]);
                if (project == null) return Json(request, Fail<mNode>((eResultCode)OperateResult.ProjectNotExits, "项目不存在"));
                SubProjectRecord virtualSubProject = Data.SubProjects.FirstOrDefault(s => s.Info.ProjectId == project.Info.ProjectID && s.Info.AppId == null && !s.IsDeleted)
                    ?? Data.NewSubProject(project.Info.ProjectID.Value, "虚拟工程", null, me);
                return Json(request, Ok(Data.FindNode(virtualSubProject.NodeId).Node));
            }
            if (Route(request, "GET", "ProjectOperate/GetSpaceSize"))
            {
                ProjectRecord project = Data.Projects.FirstOrDefault(p => p.Info.ProjectID == QueryGuid(q, "projectId"));
                if (project == null) return Json(request, Fail<string>((eResultCode)OperateResult.ProjectNotExits, "项目不存在"));
                long used = Data.Nodes.Where(n => n.Node.ProjectID == project.Info.ProjectID).SelectMany(n => n.Revisions).Sum(r => r.ProjectFile?.FileSize ?? 0);
                return Json(request, Ok(used + "/" + project.Info.MaxSpaceSize));
            }

            // 子项目
            if (Route(request, "GET", "subproject"))
            {
                Guid? projectId = QueryGuid(q, "ProjectId");
                return Json(request, Ok<mClientSubProjectExt>(null, Data.SubProjects.Where(s => !s.IsDeleted && (!projectId.HasValue || s.Info.ProjectId == projectId))
                    .Select(s => Copy<mClientSubProjectExt>(SubProjectExt(s))).ToList()));
            }
            if (Route(request, "POST", "subproject"))
            {
                mSubProjectExt body = request.BodyAs<mSubProjectExt>();
                if (!Data.Projects.Any(p => p.Info.ProjectID == body.ProjectId)) return Json(request, Fail<mSubProjectExt>((eResultCode)OperateResult.ProjectNotExits, "项目不存在"));
                if (Data.SubProjects.Any(s => !s.IsDeleted && s.Info.ProjectId == body.ProjectId && s.Info.SubProjectName == body.SubProjectName))
                    return Json(request, Fail<mSubProjectExt>((eResultCode)OperateResult.SubProjectNameExsist, "名称已存在"));
                return Json(request, Ok(SubProjectExt(Data.NewSubProject(body.ProjectId.Value, body.SubProjectName, body.AppId, me))));
            }
            if (Route(request, "GET", "subproject/{}", out v) || Route(request, "DELETE", "subproject/{}", out v))
            {
                SubProjectRecord record = FindSubProject(Guid.Parse(v[0]));
                if (record == null) return Json(request, Fail<mSubProjectExt>(eResultCode.无此工程, "工程不存在"));
                if (request.Method == "GET") return Json(request, Ok(SubProjectExt(record)));
                if (IsLockedByOther(record, me)) return Json(request, Fail<string>(eResultCode.工程锁定, "工程已被" + record.Info.LockUserTrueName + "锁定"));
                record.IsDeleted = true;
                Recycle(new RecycleRecord { SubProject = record }, Data.FindNode(record.NodeId), Data.Nodes.Where(n => n.Node.SubProjectID == record.Info.SubProjectId), me);
                Data.AddLog(record.Info.ProjectId, me, eProjectLogType.SubProject, eProjectLogSubType.DeleteEnginerring, "删除工程 " + record.Info.SubProjectName);
                return Json(request, Ok(v[0]));
            }
            if (Route(request, "GET", "subproject/{}/{}", out v) || Route(request, "GET", "subproject/{}/{}/{}", out v))
                return HandleSubProjectAction(request, v, me);
            if (Route(request, "GET", "SubProjectRevision/{}/GetList", out v))
            {
                SubProjectRecord record = FindSubProject(Guid.Parse(v[0]));
                if (record == null) return Json(request, Fail<mClientSubProjectRevisionExt>(eResultCode.无此工程, "工程不存在"));
                // Items：各版；Item：最新版（取单个版本的调用读它）
                List<mClientSubProjectRevisionExt> revisions = record.Revisions.Select(r => Copy<mClientSubProjectRevisionExt>(r)).ToList();
                return Json(request, Ok(revisions.OrderBy(r => r.SubProjectRevisionId).Last(), revisions));
            }

            // 节点与文件
            if (Route(request, "GET", "Node"))
                return Json(request, Ok<mNodeExt>(null, QueryNodes(q)));
            if (Route(request, "POST", "Node"))
                return Json(request, SaveNode(request.BodyAs<mNodeExt>(), session, false));
            if (Route(request, "POST", "Node/DocRevision"))
                return Json(request, SaveNode(request.BodyAs<mNodeExt>(), session, true));
            if (Route(request, "GET", "Node/{}", out v))
            {
                NodeRecord node = Data.FindNode(Guid.Parse(v[0]));
                if (node == null) return Json(request, Fail<mNodeExt>((eResultCode)OperateResult.NodeNotExsist, "节点不存在"));
                return Json(request, Ok<mNodeExt>(null, node.Node.NodeIDPath.Split(',').Select(id => Data.FindNode(Guid.Parse(id))).Select(n => NodeExt(n, ChooseRevision(n, null))).ToList()));
            }
            if (Route(request, "DELETE", "Node/{}", out v))
            {
                NodeRecord node = Data.FindNode(Guid.Parse(v[0]));
                if (node == null) return Json(request, Fail<mNodeExt>((eResultCode)OperateResult.NodeNotExsist, "节点不存在"));
                // 节点连同其下各级节点进回收站
                List<NodeRecord> removed = Data.Nodes.Where(n => n.Node.NodeIDPath.StartsWith(node.Node.NodeIDPath)).ToList();
                Data.Nodes.RemoveAll(removed.Contains);
                Recycle(new RecycleRecord { Nodes = removed }, node, removed, me);
                Data.AddLog(node.Node.ProjectID, me, eProjectLogType.ProjectDocument, eProjectLogSubType.DeleteFile, "删除文件 " + node.Node.NodeName);
                return Json(request, Ok(NodeExt(node, null)));
            }
            if (Route(request, "PUT", "Node/{}/SetCurrentVersion/{}", out v))
            {
                NodeRecord node = Data.FindNode(Guid.Parse(v[0]));
                mNodeRevisionExt revision = node?.Revisions.FirstOrDefault(r => r.RevisionId.ToString() == v[1] || r.NodeRevisionId.ToString() == v[1]);
                if (revision == null) return Json(request, Fail<string>((eResultCode)OperateResult.SubProjectRevisionNotExsist, "版本不存在"));
                foreach (mNodeRevisionExt r in node.Revisions) r.IsCurrent = r == revision ? 1 : 0;
                return Json(request, Ok(v[1]));
            }
            if (Route(request, "GET", "projectfile/CheckFileIsExist"))
            {
                long? size = QueryLong(q, "filesize");
                mProjectFileExt file = Data.Nodes.SelectMany(n => n.Revisions).Select(r => r.ProjectFile)
                    .FirstOrDefault(f => f != null && string.Equals(f.FileMd5, q["filemd5"], StringComparison.OrdinalIgnoreCase) && f.FileSize == size && File.Exists(StoredFile(f.FileBucket, f.FileKey)));
                return Json(request, file == null ? Fail<mProjectFileExt>((eResultCode)OperateResult.FileNotExits, "文件不存在") : Ok(file));
            }
            if (Route(request, "POST", "tempfile") || Route(request, "PUT", "tempfile"))
            {
                mTempFileExt body = request.BodyAs<mTempFileExt>();
                Data.TempFiles[body.OperateID ?? Guid.Empty] = body;
                return Json(request, Ok(body));
            }
            if (Route(request, "DELETE", "tempfile/{}", out v))
            {
                Data.TempFiles.Remove(Guid.Parse(v[0]));
                return Json(request, Ok(v[0]));
            }

            return HandleModelApi(request, session);
        }

        private static bool IsLockedByOther(SubProjectRecord record, UserRecord me)
        {
            return record.Info.LockState.GetValueOrDefault() != (int)SubProjectLockState.UnLocked && record.Info.LockUser != me.Id;
        }

        /// <summary>
        /// 手动锁定/解锁、开始/结束同步、最新正常版本
        /// </summary>
        private bool HandleSubProjectAction(Request request, string[] v, UserRecord me)
        {
            SubProjectRecord record = FindSubProject(Guid.Parse(v[0]));
            if (record == null) return Json(request, Fail<mSubProjectExt>(eResultCode.无此工程, "工程不存在"));
            mSubProjectExt info = record.Info;
            string action = v[1].ToLowerInvariant();
            if (action == "getsubprojectmaxnormalrevision")
                return Json(request, Ok(record.Revisions.Where(r => r.Status == 0).Max(r => r.SubProjectRevisionId ?? 0)));
            if (action == "getlastupdatetime")
                return Json(request, Ok(info.UpdateTime?.ToString("yyyy-MM-dd HH:mm:ss")));
            if (action != "manuallock" && action != "manualunlock" && action != "startsyncwithremark" && action != "endsync")
                return Json(request, Fail<string>((eResultCode)OperateResult.InterfaceNotImplemented, "不支持的操作"));
            if (IsLockedByOther(record, me))
                return Json(request, new mResult<mSubProject> { Success = false, Code = eResultCode.工程锁定, Msg = "工程已被" + info.LockUserTrueName + "锁定", Item = Copy<mSubProject>(info) });
            int lockState = info.LockState.GetValueOrDefault();
            if (action == "manuallock") lockState |= (int)SubProjectLockState.ManualLocked;
            if (action == "manualunlock") lockState &= ~(int)SubProjectLockState.ManualLocked;
            if (action == "startsyncwithremark")
            {
                lockState |= (int)SubProjectLockState.AutoLocked;
                record.Revisions.Add(new mSubProjectRevisionExt { RevisionId = Guid.NewGuid(), SubProjectID = info.SubProjectId, SubProjectName = info.SubProjectName, SubProjectRevisionId = record.Revisions.Max(r => r.SubProjectRevisionId ?? 0) + 1, Status = 1, Remark = request.Query["Remark"], UpdateUser = me.TrueName, UpdateDate = DateTime.Now });
            }
            if (action == "endsync")
            {
                mSubProjectRevisionExt revision = record.Revisions.FirstOrDefault(r => r.SubProjectRevisionId.ToString() == v[2]);
                if ((lockState & (int)SubProjectLockState.AutoLocked) == 0 || revision == null)
                    return Json(request, new mResult<mSubProject> { Success = false, Code = eResultCode.同步失败, Msg = "没有进行中的同步", Item = Copy<mSubProject>(info) });
                revision.Status = 0;
                revision.UpdateDate = DateTime.Now;
                lockState &= ~(int)SubProjectLockState.AutoLocked;
                info.UpdateTime = DateTime.Now;
                info.UpdateUser = me.TrueName;
            }
            info.LockState = lockState;
            // 锁定、解锁与上传完成（结束同步）记入工程日志
            if (action != "startsyncwithremark")
            {
                bool locking = action == "manuallock", unlocking = action == "manualunlock";
                Data.AddLog(info.ProjectId, me, eProjectLogType.SubProject, locking ? eProjectLogSubType.LockEnginerring : unlocking ? eProjectLogSubType.UnlockEnginerring : eProjectLogSubType.UploadEnginerring,
                    (locking ? "锁定工程 " : unlocking ? "解锁工程 " : "上传工程 ") + info.SubProjectName);
            }
            info.LockUser = lockState == 0 ? (Guid?)null : me.Id;
            info.LockUserTrueName = lockState == 0 ? null : me.TrueName;
            return Json(request, action == "startsyncwithremark" ? (object)Ok(SubProjectExt(record)) : Ok(Copy<mSubProject>(info)));
        }
    }
}
