// Stand-in for the cloud platform server: the project list and team list of the web pages, file version history and problem reports the client view models call.
using System;
using System.Collections.Generic;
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
            return false;
        }
    }
}
