/*
 * Wraps the sub-project endpoints under "subproject" as static calls that format a relative URL
 * and hand it with a verb to the inherited GetRemoteSource helper. Besides create, read, list and
 * delete, it exposes a sync pair: StartSync carries a free-text remark and EndSync a revision
 * number. There are also manual lock and unlock calls and a last-update-time query. Every id goes
 * into a route segment, and only the remark is URL-encoded.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;
using System;
using System.Net.Http;
using System.Web;

namespace VeldeVo.CloudClient.BLL
{
    public class SubProjectApiAgency : WebApiAgencyBase
    {
        private const string Api = "subproject";

        /// <summary>
        /// POSTs the whole model as the body to the root "subproject" path.
        /// </summary>
        public static mResult<mSubProjectExt> AddSubProject(mSubProjectExt model)
        {
            return GetRemoteSource<mResult<mSubProjectExt>, mSubProjectExt>(
               Api,
                HttpMethod.Post, model);

        }

        internal static mResult<mSubProjectExt> Get(Guid subProjectId)
        {
            // The literal "subproject" matches Api, so this builds the same root path followed by
            // the hyphenated Guid.
            string urlParam = string.Format("subproject/{0}", subProjectId);
            return GetRemoteSource<mResult<mSubProjectExt>, string>(
                urlParam,
                HttpMethod.Get);
        }

        internal static mResult<mClientSubProjectExt> GetList(mClientSubProjectExt model)
        {
            // Query pairs come from the model's own properties through the SerToUrlParam
            // extension.
            string urlParam = Api + "?" + model.SerToUrlParam();
            return GetRemoteSource<mResult<mClientSubProjectExt>, string>(
                urlParam,
                HttpMethod.Get);
        }

        /// <summary>
        /// Sends DELETE with no body argument, whereas the project delete passes an empty string.
        /// </summary>
        internal static mResult<string> DeleteSubProject(Guid subProjectId)
        {
            string urlParam = string.Format("subproject/{0}", subProjectId);
            return GetRemoteSource<mResult<string>, string>(
                urlParam,
                HttpMethod.Delete);
        }

        /// <summary>
        /// The remark is URL-encoded since it is free text, and it travels in the query string of a
        /// GET rather than in a body.
        /// </summary>
        protected internal static mResult<mSubProjectExt> StartSyncSubProject(Guid subProjectId, string revisionRemark)
        {
            return GetRemoteSource<mResult<mSubProjectExt>, string>(
               string.Format(Api + "/{0}/StartSyncWithRemark?Remark={1}", subProjectId,HttpUtility.UrlEncode( revisionRemark)),
                HttpMethod.Get);
        }

        /// <summary>
        /// The revision number sits in the path, so revision 3 produces
        /// "subproject/{id}/EndSync/3".
        /// </summary>
        protected internal static mResult<mSubProject> EndSyncSubProject(Guid subProjectId, int revision)
        {
            return GetRemoteSource<mResult<mSubProject>, string>(
               string.Format(Api + "/{0}/EndSync/{1}", subProjectId, revision),
                HttpMethod.Get);
        }



        /// <summary>
        /// Locking is requested with GET and no body, and it returns the sub-project.
        /// </summary>
        protected internal static mResult<mSubProject> ManualLockSubProject(Guid subProjectId)
        {
            return GetRemoteSource<mResult<mSubProject>, string>(
               string.Format(Api + "/{0}/manuallock", subProjectId),
                HttpMethod.Get);
        }

        /// <summary>
        /// Mirrors ManualLockSubProject, using the "manualunlock" route.
        /// </summary>
        protected internal static mResult<mSubProject> ManualUnlockSubProject(Guid subProjectId)
        {
            return GetRemoteSource<mResult<mSubProject>, string>(
               string.Format(Api + "/{0}/manualunlock", subProjectId),
                HttpMethod.Get);
        }        


        /// <summary>
        /// Same shape as the project-level GetLastUpdateTime, but under the "subproject" root.
        /// </summary>
        internal static mResult<string> GetLastUpdateTime(string subProjectId)
        {
            return GetRemoteSource<mResult<string>, string>(
              string.Format(Api + "/{0}/GetLastUpdateTime", subProjectId),
              HttpMethod.Get, "");
        }
    }
}
