/*
 * Client-side business logic for projects: one shared ProjectBll object forwards each request to
 * ProjectApiAgency, NodeApiAgency or SubProjectBll. Every method catches exceptions, logs them
 * through PmLog and returns a fallback, so callers never see a thrown error. List queries build a
 * filter with a large page size and return Items only when the call reports Success, otherwise an
 * empty list. Save, update, delete and lookup calls pass the agency's mResult through unchanged. A
 * few methods turn string payloads into a DateTime, a Guid or megabyte-scaled sizes, using
 * sentinel values such as DateTime.MinValue and Guid.Empty for failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudClient.Model.ModelCCBIM;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Log;
using System.Threading.Tasks;

namespace VeldeVo.CloudClient.BLL
{
    public class ProjectBll
    {
        /// <summary>
        /// The constructor is private, so code outside the class reaches this object only through
        /// Instance.
        /// </summary>
        private ProjectBll()
        {
        }

        public static readonly ProjectBll Instance = new ProjectBll();

        #region Project
        /// <summary>
        /// 获取工程列表
        /// </summary>
        /// <returns></returns>
        public List<mClientProjectExt> GetProjectList(int majorSoftId)
        {
            try
            {
                // Only a single request with PageSize 10000 is made; no further pages are asked
                // for.
                var model = new mClientProjectExt {AppID = majorSoftId,PageSize = 10000};
                var result = ProjectApiAgency.GetList(model);
                // When Success is false, control falls through to the empty list, so callers see
                // the same result for a failed call as for no projects.
                if (result.Success)
                {
                    // If Items is null, ToList throws ArgumentNullException, which the catch logs
                    // before the empty list is returned.
                    return result.Items.ToList();
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectList,majorSoftId:{0},Message:{1}", majorSoftId, ex);
            }
            return new List<mClientProjectExt>();
        }

        public List<mClientProjectExt> GetProjectListWithDate(int majorSoftId)
        {
            try
            {
                // The filter covers the last two months up to now, both read from the local clock;
                // AddMonths clamps the day when the earlier month is shorter.
                var model = new mClientProjectExt {AppID = majorSoftId, PageSize = 10000,
                    UpdateBeginDate = DateTime.Now.AddMonths(-2), UpdateEndDate = DateTime.Now};
                var result = ProjectApiAgency.GetList(model);
                if (result.Success)
                {
                    return result.Items.ToList();
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectListWithDate,majorSoftId:{0},Message:{1}", majorSoftId, ex);
            }
            return new List<mClientProjectExt>();
        }

        /// <summary>
        /// 根据Model信息查询工程列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public List<mClientProjectExt> GetProjectList(mClientProjectExt model)
        {
            try
            {
                // The caller's model is sent as given, so its own paging and filter fields decide
                // what comes back.
                var result = ProjectApiAgency.GetList(model);
                if (result.Success)
                {
                    // Unlike the other overloads, a successful result with null Items returns null
                    // here rather than an empty list, so callers must check for null.
                    return result.Items?.ToList();
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), ex);
            }
            return new List<mClientProjectExt>();
        }

        /// <summary>
        /// 根据工程guid列表集合查询工程列表
        /// </summary>
        /// <param name="projectIds"></param>
        /// <returns></returns>
        public List<mClientProjectExt> GetProjectList(string projectIds)
        {
            try
            {
                // The id string is forwarded unchanged; its format is not checked here.
                var model = new mClientProjectExt
                {
                    ProjectIDs = projectIds,
                    PageSize = 10000
                };
                var result = ProjectApiAgency.GetList(model);
                if (result.Success)
                {
                    return result.Items.ToList();
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectList,projectIds:{0},Message:{1}", projectIds, ex);
            }
            return new List<mClientProjectExt>();
        }
        /// <summary>
        /// 保存工程
        /// </summary> 
        /// <param name="obj">工程对象</param>
        /// <returns></returns>
        public mResult<mClientProjectExt> SaveProject(mClientProjectExt obj)
        {
            try
            {
                // Only exceptions are converted; a result with Success false is returned to the
                // caller as it came.
                return ProjectApiAgency.SaveProject(obj);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in SaveProject,Message:{0}", ex);
                // Only Msg is set on this fallback, while UpdateProject below sets Success = false
                // explicitly.
                return new mResult<mClientProjectExt> { Msg = ex.Message };
            }
        }
        /// <summary>
        /// 更新工程信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public mResult<mProjectExt> UpdateProject(mProjectExt obj)
        {
            try
            {
                return ProjectApiAgency.UpdateProject(obj);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in UpdateProject,Message:{0}", ex);
                return new mResult<mProjectExt> { Success = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 更新工程的详细信息（使用EDMX修改，防止修改后，数据被覆盖上去）
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public mResult<mProjectExt> UpdateProjectDetail(mProjectExt obj)
        {
            try
            {
                // The log text in the catch below uses the UpdateProject wording, so log searches
                // for that name also find failures from this method.
                return ProjectApiAgency.UpdateProjectDetail(obj);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in UpdateProject,Message:{0}", ex);
                return new mResult<mProjectExt> { Success = false, Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取工程信息
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public mResult<mClientProjectExt> GetEntity(string projectId)
        {
            try
            {
                // The id string is passed through without parsing, unlike GetProjectNodeId, which
                // requires a valid GUID.
                return ProjectApiAgency.GetProject(projectId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetEntity,projectId:{0},Message:{1}", projectId, ex);
                return new mResult<mClientProjectExt> { Msg = ex.Message };
            }
        }

        /// <summary>
        /// 删除工程
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public mResult<string> DeleteProject(Guid projectId)
        {
            try
            {
                return ProjectApiAgency.DeleteProject(projectId);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in DeleteProject,projectId:{0},Message:{1}", projectId, ex);
                return new mResult<string> { Msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取工程文件
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="softId"></param>
        /// <returns></returns>
        public mResult<mClientSubProjectExt> GetProjectFile(Guid projectId, int softId)
        {
            try
            {
                // Sub-projects are listed through SubProjectBll with a single page of up to 5000
                // items; softId only appears in the log message.
                var model = new mClientSubProjectExt { ProjectId = projectId, PageSize = 5000 };
                return SubProjectBll.Instance.GetList(model);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectFile,projectId:{0},softId:{1},Message:{2}", projectId, softId, ex);
                // The fallback carries an empty Items list so callers can enumerate the result
                // without a null check.
                return new mResult<mClientSubProjectExt> { Msg = ex.Message, Items = new List<mClientSubProjectExt>() };
            }
        }

        /// <summary>
        /// 获取NodeId
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public Guid GetProjectNodeId(string projectId)
        {
            try
            {
                // Guid.Parse throws FormatException for a string that is not a GUID; that case is
                // caught and yields Guid.Empty.
                mResult<mNodeExt> result = NodeApiAgency.GetList(new mNodeExt { ProjectID = Guid.Parse(projectId), NodeType = 1 });
                // With no matching node, a blank mNodeExt is used, and its null NodeID maps to
                // Guid.Empty, which callers should treat as "not found".
                var node = result.Items.FirstOrDefault() ?? new mNodeExt();
                return node.NodeID != null ? node.NodeID.Value : Guid.Empty;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectNodeId,projectId:{0},message:{1}", projectId, ex);
                return Guid.Empty;
            }
        }
        #endregion

        /// <summary>
        /// 保存工程权限
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public mResult<mProjectExt> SaveProjectUserPower(mProjectExt entity)
        {
            try
            {
                // Despite the method name, this sends the entity to UpdateProjectUserPower and
                // returns that result as is.
                return ProjectApiAgency.UpdateProjectUserPower(entity);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectNodeId,message:{0}", ex);
                return new mResult<mProjectExt> { Msg = ex.Message };
            }
        }


        /// <summary>
        /// 重命名工程的名称
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="projectName"></param>
        /// <returns></returns>
        public mResult<string> RenameProject(Guid? projectId, string projectName)
        {
            // The call runs on a thread-pool task, but Wait below blocks the caller until it
            // finishes, so the method is still synchronous.
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    // The name is URL-encoded before sending, so "Tower A" goes out as "Tower+A";
                    // a null projectId is forwarded as a null id.
                    return ProjectApiAgency.RenameEntity(projectId?.ToString(), System.Web.HttpUtility.UrlEncode(projectName));
                }
                catch (Exception ex)
                {
                    // Exceptions are handled inside the task, so Wait does not throw an
                    // AggregateException for them and Result always holds an mResult.
                    PmLog.Instance.Error(typeof(ProjectBll), ex);
                    PmLog.Instance.Error(typeof(ProjectBll), new Exception("重命名项目失败！！"));
                    return new mResult<string> { Msg = "重命名失败" };
                }
            });
            task.Wait();
            return task.Result;
        }

        /// <summary>
        /// 获取项目的最后编辑时间
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public DateTime GetLastUpdateTime(Guid projectId)
        {
            try
            {
                // The server returns the time as a string, which is parsed below.
                var result = ProjectApiAgency.GetLastUpdateTime(projectId.ToString());
                if (result.Success)
                {
                    var dateStr = result.Item;
                    DateTime date;
                    // TryParse uses the current culture, so a string the local format does not
                    // accept falls through to the sentinel.
                    if (DateTime.TryParse(dateStr, out date)) return date;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetLastUpdateTime,ProjectId:{0},message:{1}", projectId, ex);
            }
            // DateTime.MinValue signals both a failed call and an unparseable time.
            return DateTime.MinValue;
        }

        /// <summary>
        /// 查询项目的存储空间
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public bool Spacesize(string projectId, ref float usedSize, ref float allSize)
        {
            try
            {
                // A null or empty id returns false without a server call and leaves usedSize and
                // allSize unchanged.
                if (string.IsNullOrEmpty(projectId)) return false;
                var result = ProjectApiAgency.GetSpaceSize(projectId);
                if (!result.Success) return false;
                var size = result.Item;
                if (size.IndexOf('/') == -1 && size.IndexOf('/') != size.LastIndexOf('/') || string.IsNullOrWhiteSpace(size)) return false;
                // The payload is read as "used/total"; for "5242880/104857600", sizeArr holds
                // those two numbers.
                var sizeArr = size.Split('/');
                // float.Parse uses the current culture and throws on bad text; if only the second
                // part fails, usedSize keeps the raw unscaled value when false is returned.
                usedSize = float.Parse(sizeArr[0]);
                allSize = float.Parse(sizeArr[1]);
                // Each value is divided by 1024 twice, so the example above gives usedSize 5 and
                // allSize 100.
                usedSize = usedSize / 1024 / 1024;
                allSize = allSize / 1024 / 1024;
                return true;
            }
            catch (Exception ex)
            {
                // GetType() is used here, while the other methods log with typeof(ProjectBll);
                // both name the same class.
                PmLog.Instance.Error(GetType(), "Exception in Spacesize with error info:{0}", ex);
                return false;
            }
        }

        /// <summary>
        /// 设置项目置顶
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="isTop"></param>
        public mResult<string> SetTop(Guid? projectId, int isTop)
        {
            try
            {
                // isTop is forwarded unchecked; its meaning is decided by the server.
                return ProjectApiAgency.SetTop(projectId?.ToString(), isTop);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), ex);
                return new mResult<string> { Msg = "项目置顶失败", Success = false};
            }
        }

        /// <summary>
        /// 分页获取项目列表（网页端项目接口）
        /// </summary>
        public mResult<Project_CCBIM> ProjectList_WEB(ProjectQuery query)
        {
            try
            {
                // The query object, including its paging, is passed through unchanged to the
                // web-style project list call.
                return ProjectApiAgency.ProjectList_WEB(query);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), ex);
                // On an exception the fallback sets Success = false and carries the exception
                // message, but no Items.
                return new mResult<Project_CCBIM> { Msg = ex.Message, Success = false };
            }
        }

    }
}
