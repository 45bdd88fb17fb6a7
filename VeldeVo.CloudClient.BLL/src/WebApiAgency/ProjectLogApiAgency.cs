/*
 * Wraps the "projectlog" web API route in static calls through WebApiAgencyBase.GetRemoteSource:
 * one fetches a filtered log list, the other sends a delete.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.Common.Extension;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;
using System.Net.Http.Headers;

namespace VeldeVo.CloudClient.BLL.WebApiAgency
{
    /// <summary>
    /// 项目日志仓储
    /// </summary>
    public class ProjectLogApiAgency : WebApiAgencyBase
    {
        private const string Api = "projectlog";

        public static mResult<ProjectLog> GetList(ProjectLogSearchModel searchModel)
        {
            // The search model is serialized into URL parameters after "?", so the request is a
            // GET to "projectlog?<params>".
            return WebApiAgencyBase.GetRemoteSource<mResult<ProjectLog>, ProjectLogSearchModel>(Api + "?" + searchModel.SerToUrlParam(), method: HttpMethod.Get);
        }

        public static void ClearLog(int coid)
        {
            // Sends DELETE to the bare route and discards the returned result.
            WebApiAgencyBase.GetRemoteSource<mResult<ProjectLog>, ProjectLogSearchModel>(Api, method: HttpMethod.Delete);
        }
    }
}
