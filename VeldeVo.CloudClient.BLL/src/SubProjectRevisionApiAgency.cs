/*
 * Wraps the "SubProjectRevision" endpoints to add, list and delete revisions of a sub-project.
 * Each call formats a relative URL and hands it with a verb to the inherited GetRemoteSource
 * helper. The class cannot be instantiated, and the two Add overloads converge on a single POST.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using System;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class SubProjectRevisionApiAgency : WebApiAgencyBase
    {
        private const string Api = "SubProjectRevision";

        /// <summary>
        /// A private constructor leaves only the static members usable.
        /// </summary>
        private SubProjectRevisionApiAgency()
        {

        }

        protected internal static mResult<mSubProjectRevisionExt> Add(mSubProjectRevisionExt model)
        {
            return GetRemoteSource<mResult<mSubProjectRevisionExt>, mSubProjectRevisionExt>(
               Api,
                HttpMethod.Post, model);
        }

        /// <summary>
        /// Fills in only SubProjectID and SubProjectName, leaving every other property at its
        /// default, then delegates to the model overload.
        /// </summary>
        protected internal static mResult<mSubProjectRevisionExt> Add(Guid? subProjectId, string subProjectName)
        {
            mSubProjectRevisionExt model = new mSubProjectRevisionExt();
            model.SubProjectID = subProjectId;
            model.SubProjectName = subProjectName;
            return Add(model);
        }


        /// <summary>
        /// The sub-project id goes into the path, as in "SubProjectRevision/{id}/GetList".
        /// </summary>
        protected internal static mResult<mClientSubProjectRevisionExt> GetList(Guid subProjectId)
        {
            return GetRemoteSource<mResult<mClientSubProjectRevisionExt>, string>(
               string.Format(Api + "/{0}/GetList", subProjectId),
                HttpMethod.Get);
        }

        /// <summary>
        /// Takes a revision id, not a sub-project id, and issues DELETE with no body.
        /// </summary>
        internal static mResult<mClientSubProjectRevisionExt> Delete(Guid revisionId)
        {
            return GetRemoteSource<mResult<mClientSubProjectRevisionExt>, string>(
               string.Format(Api + "/{0}", revisionId),
                HttpMethod.Delete);
        }
    }
}
