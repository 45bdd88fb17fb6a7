// Stand-in for the cloud platform server: the project list and team list of the web pages, file version history, problem reports, project logs and the recycle bin the client view models call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using VeldeVo.CloudClient.Model.ModelCCBIM;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudStandInServer
{
    public partial class CloudServer
    {
        private bool HandleClientApi(Request request, SessionRecord session)
        {
            UserRecord me = session.User;
            // 我参与的项目，按团队、类型、名称过滤，按currentPage/pageSize分页；TotalCount为过滤后的总数
            if (Route(request, "GET", "project/list.htm"))
            {
                int? coId = (int?)QueryLong(request.Query, "coId"), projectType = (int?)QueryLong(request.Query, "projectType");
                string searchName = request.Query["searchName"];
                List<Project_CCBIM> projects = Data.Projects.Select(p => p.Info)
                    .Where(p => p.UserProject.Any(u => u.UserID == me.Id) && (!coId.HasValue || p.CoID == coId) && (!projectType.HasValue || p.ProjectType == projectType)
                        && (string.IsNullOrEmpty(searchName) || p.ProjectName.Contains(searchName)))
                    .Select(p => new Project_CCBIM
                    {
                        pjId = p.ProjectID.ToString(), pjName = p.ProjectName, pjType = p.ProjectType, coId = p.CoID,
                        usedSpace = Data.Nodes.Where(n => n.Node.ProjectID == p.ProjectID).SelectMany(n => n.Revisions).Sum(r => r.ProjectFile?.FileSize ?? 0),
                        allSpace = p.MaxSpaceSize / (1024 * 1024)
                    }).ToList();
                int pageSize = (int)(QueryLong(request.Query, "pageSize") ?? projects.Count), currentPage = (int)Math.Max(1, QueryLong(request.Query, "currentPage") ?? 1);
                mResult<Project_CCBIM> page = Ok<Project_CCBIM>(null, projects.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList());
                page.TotalCount = projects.Count;
                return Json(request, page);
            }
            if (Route(request, "GET", "company/visibleList.htm"))
                return Json(request, Ok<Company_CCBIM>(null, me.Companys.Select(c => new Company_CCBIM { coId = int.Parse(c.coid), coName = c.coname }).ToList()));

            // 节点的各版本文件，新版在前
            if (Route(request, "GET", "ProjectFile"))
            {
                NodeRecord node = Data.FindNode(QueryGuid(request.Query, "NodeID"));
                if (node == null) return Json(request, Fail<mProjectFileExt>((eResultCode)OperateResult.NodeNotExsist, "节点不存在"));
                List<mProjectFileExt> files = node.Revisions.Where(r => r.ProjectFile != null).Reverse().Select(r =>
                {
                    mProjectFileExt file = Copy<mProjectFileExt>(r.ProjectFile);
                    file.NodeID = node.Node.NodeID;
                    file.NodeName = node.Node.NodeName;
                    file.ProjectID = node.Node.ProjectID;
                    file.SubProjectID = node.Node.SubProjectID;
                    file.NodeRevisionId = r.NodeRevisionId;
                    file.IsCurrent = r.IsCurrent ?? 0;
                    return file;
                }).Take((int)(QueryLong(request.Query, "PageSize") ?? int.MaxValue)).ToList();
                return Json(request, Ok<mProjectFileExt>(null, files));
            }

            // 问题反馈：POST提交，GET按提交的先后列出
            if (Route(request, "POST", "problem"))
            {
                mProblem problem = request.BodyAs<mProblem>();
                Data.Problems.Add(problem);
                return Json(request, Ok(problem, new List<mProblem> { problem }));
            }
            if (Route(request, "GET", "problem"))
                return Json(request, Ok<mProblem>(null, Data.Problems.ToList()));

            // 项目日志：我参与的项目的日志，按项目、企业、类型、内容、时间过滤，新的在前
            if (Route(request, "GET", "projectlog"))
            {
                NameValueCollection q = request.Query;
                Guid? projectId = QueryGuid(q, "ProjectId");
                long? coId = QueryLong(q, "CoId"), logType = QueryLong(q, "LogType");
                DateTime begin, end;
                bool hasBegin = DateTime.TryParse(q["BeginDate"], out begin), hasEnd = DateTime.TryParse(q["EndDate"], out end);
                return Json(request, Page(Data.ProjectLogs.Where(l => IsMember(me, l.ProjectID) && (!projectId.HasValue || l.ProjectID == projectId) && (!coId.HasValue || l.CoId == coId)
                    && (!logType.HasValue || l.LogType == logType) && (string.IsNullOrEmpty(q["LogContent"]) || l.LogContent.Contains(q["LogContent"]))
                    && (!hasBegin || l.LogTime >= begin) && (!hasEnd || l.LogTime <= end)).Reverse().ToList(), q));
            }
            // 清空本企业的日志：企业的管理者或职员（客户端同样据此判定管理员）
            if (Route(request, "DELETE", "projectlog"))
            {
                if (!me.Companys.Any(c => c.coid == me.CoId.ToString() && (c.roleid == UserCompanyPosition.Manager || c.roleid == UserCompanyPosition.Staff)))
                    return Json(request, Fail<mProjectLogExt>(eResultCode.Unauthorized, "不是企业管理员"));
                Data.ProjectLogs.RemoveAll(l => l.CoId == me.CoId);
                return Json(request, Ok<mProjectLogExt>(null, new List<mProjectLogExt>()));
            }

            // 回收站：我参与的项目里删除的节点与子项目，按名称过滤，新删的在前
            if (Route(request, "GET", "RecycleBin"))
            {
                string name = request.Query["BusinessName"];
                return Json(request, Page(Data.RecycleBin.Select(r => r.Item).Where(i => IsMember(me, i.FK_ProjectId) && (string.IsNullOrEmpty(name) || i.BusinessName.Contains(name))).Reverse().ToList(), request.Query));
            }
            // 还原（节点放回原处，子项目恢复）或彻底删除
            if (Route(request, "PUT", "RecycleBin") || Route(request, "DELETE", "RecycleBin"))
            {
                List<string> ids = request.Method == "PUT" ? request.BodyAs<Guid?[]>().Select(id => id.ToString()).ToList() : QueryList(request.Query, "ids") ?? new List<string>();
                List<RecycleRecord> records = Data.RecycleBin.Where(r => ids.Contains(r.Item.ID.ToString()) && IsMember(me, r.Item.FK_ProjectId)).ToList();
                if (request.Method == "PUT")
                    foreach (RecycleRecord r in records)
                    {
                        Data.Nodes.AddRange(r.Nodes);
                        if (r.SubProject != null) r.SubProject.IsDeleted = false;
                    }
                Data.RecycleBin.RemoveAll(records.Contains);
                return Json(request, Ok<mRecyclebinExt>(null, records.Select(r => r.Item).ToList()));
            }
            return false;
        }

        private bool IsMember(UserRecord me, Guid? projectId)
        {
            return Data.Projects.Any(p => p.Info.ProjectID == projectId && p.Info.UserProject.Any(u => u.UserID == me.Id));
        }

        /// <summary>
        /// 按CurPage/PageSize取一页；TotalCount为全部条数
        /// </summary>
        private static mResult<T> Page<T>(List<T> all, NameValueCollection query) where T : class
        {
            int pageSize = (int)(QueryLong(query, "PageSize") ?? all.Count), curPage = (int)Math.Max(1, QueryLong(query, "CurPage") ?? 1);
            mResult<T> page = Ok<T>(null, all.Skip((curPage - 1) * pageSize).Take(pageSize).ToList());
            page.TotalCount = all.Count;
            return page;
        }

        /// <summary>
        /// 删除的节点或子项目进回收站：名称、类型、所属项目与子项目，文件大小为其下各文件当前版之和
        /// </summary>
        private void Recycle(RecycleRecord record, NodeRecord node, IEnumerable<NodeRecord> content, UserRecord me)
        {
            mNode n = node.Node;
            record.Item = new mRecyclebinExt
            {
                ID = Guid.NewGuid(), RecycleTime = DateTime.Now, RecycleUserName = me.TrueName, RecycleUserID = me.Id, BusinessName = n.NodeName, NodeType = n.NodeType,
                FileExtension = Path.GetExtension(n.NodeName), FK_ProjectId = n.ProjectID, FK_SubprojectId = n.SubProjectID, FK_NodeId = n.NodeID,
                FK_FileId = ChooseRevision(node, null)?.ProjectFile?.FileID, FileSize = content.Sum(c => ChooseRevision(c, null)?.ProjectFile?.FileSize ?? 0),
                ProjectName = Data.Projects.FirstOrDefault(p => p.Info.ProjectID == n.ProjectID)?.Info.ProjectName
            };
            Data.RecycleBin.Add(record);
        }
    }
}
