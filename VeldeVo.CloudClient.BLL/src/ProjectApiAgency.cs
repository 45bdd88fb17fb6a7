/*
 * Wraps the server's project endpoints as static calls that each build a relative path under
 * "project", pick an HTTP verb and hand both to the inherited GetRemoteSource helper, typed by the
 * expected result. Query strings come from the model's SerToUrlParam extension, while ids and
 * flags go into route segments or hand-built query parameters. Where a body is passed, the second
 * type argument is that body's type. The calls share no state and need no call order.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudClient.Model.ModelCCBIM;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;

namespace VeldeVo.CloudClient.BLL
{
    public class ProjectApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// Root path segment that most methods here prefix; GetProject and DeleteProject spell
        /// "project" out literally instead.
        /// </summary>
        private const string Api = "project";

        /// <summary>
        /// Serialises the search model's properties into the query string, so the request reads
        /// "project?" followed by those pairs.
        /// </summary>
        protected internal static mResult<mClientProjectExt> GetList(mClientProjectExt searchModel)
        {
            return GetRemoteSource<mResult<mClientProjectExt>, mClientProjectExt>(
                Api + "?" + searchModel.SerToUrlParam(),
                HttpMethod.Get);
        }

        /// <summary>
        /// Same URL as the non-generic overload, but the caller picks the item type T of the
        /// returned result.
        /// </summary>
        protected internal static mResult<T> GetList<T>(mClientProjectExt searchModel)
        {
            return GetRemoteSource<mResult<T>, mProjectExt>(
                Api + "?" + searchModel.SerToUrlParam(),
                HttpMethod.Get);
        }

        /// <summary>
        /// projectId is appended as it is, so the caller must pass a value that is already valid in
        /// a URL.
        /// </summary>
        protected internal static mResult<mClientProjectExt> GetProject(string projectId)
        {
            return GetRemoteSource<mResult<mClientProjectExt>, mClientProjectExt>(
                "project" + "?id=" + projectId,
                HttpMethod.Get);
        }

        protected internal static mResult<mClientProjectExt> SaveProject(mClientProjectExt entity)
        {
            return GetRemoteSource<mResult<mClientProjectExt>, mClientProjectExt>(
               Api,
                HttpMethod.Post, entity);
        }

        protected internal static mResult<mProjectExt> UpdateProject(mProjectExt entity)
        {
            return GetRemoteSource<mResult<mProjectExt>, mProjectExt>(
               Api,
                HttpMethod.Put, entity);
        }

        /// <summary>
        /// ProjectID.Value throws InvalidOperationException when ProjectID is null, so the id must
        /// be set before calling; a set id builds "project/{id}/projectdetail".
        /// </summary>
        protected internal static mResult<mProjectExt> UpdateProjectDetail(mProjectExt entity)
        {
            return GetRemoteSource<mResult<mProjectExt>, mProjectExt>(
                string.Format("{0}/{1}/projectdetail", Api, entity.ProjectID.Value.ToString()),
                HttpMethod.Put, entity);
        }

        /// <summary>
        /// Guid's default ToString gives the hyphenated 36-character form, so the path reads
        /// "project/" plus that text.
        /// </summary>
        protected internal static mResult<string> DeleteProject(Guid id)
        {
            return GetRemoteSource<mResult<string>, string>(
               "project/" + id,
                HttpMethod.Delete, "");
        }

        /// <summary>
        /// The name is URL-encoded because it is free text, so characters such as "&amp;" or spaces
        /// become escapes and don't split the query.
        /// </summary>
        protected internal static mResult<string> RenameEntity(string projectId, string projectName)
        {
            return GetRemoteSource<mResult<string>, string>(
                string.Format( Api + "/{0}/rename?projectName={1}", projectId, HttpUtility.UrlEncode(projectName)),
                HttpMethod.Put, "");
        }

        protected internal static mResult<mNode> GetVirtualSubProjectNode(Guid projectId)
        {
            return GetRemoteSource<mResult<mNode>, mProjectExt>(
                string.Format("{0}/{1}/getsubprojectrootnode", Api, projectId),
                HttpMethod.Get);
        }


        /// <summary>
        /// Only the entity's UserProject list is sent as the body, and ProjectID.Value must be set
        /// or the path cannot be built.
        /// </summary>
        internal static mResult<mProjectExt> UpdateProjectUserPower(mProjectExt entity)
        {
            return GetRemoteSource<mResult<mProjectExt>, List< mUserProjectExt>>(
                string.Format("{0}/{1}/projectusers", Api, entity.ProjectID.Value.ToString()),
                HttpMethod.Put, entity.UserProject);
        }


        internal static mResult<string> GetLastUpdateTime(string projectId)
        {
            return GetRemoteSource<mResult<string>, string>(
              string.Format(Api + "/{0}/GetLastUpdateTime", projectId),
              HttpMethod.Get, "");
        }

        /// <summary>
        /// Unlike the rest of the class, this goes through GetOperateRemoteSource and a
        /// "ProjectOperate" path rather than the "project" root.
        /// </summary>
        protected internal static mResult<string> GetSpaceSize(string projectId)
        {
            return GetOperateRemoteSource<mResult<string>, string>(
               "ProjectOperate/GetSpaceSize?projectId=" + projectId,
              HttpMethod.Get);
        }

        /// <summary>
        /// Targets "project/list.htm", with the query object's properties serialised into the query
        /// string.
        /// </summary>
        protected internal static mResult<Project_CCBIM> ProjectList_WEB(ProjectQuery query)
        {
            return GetRemoteSource<mResult<Project_CCBIM>, ProjectQuery>("project/list.htm?" + query.SerToUrlParam(), HttpMethod.Get);
        }

        /// <summary>
        /// IsTop is written as an integer, so passing 1 yields "project/{id}/top?isTop=1".
        /// </summary>
        protected internal static mResult<string> SetTop(string projectId, int IsTop)
        {
            return GetRemoteSource<mResult<string>, string>(
                string.Format(Api + "/{0}/top?isTop={1}", projectId, IsTop),
                HttpMethod.Put, "");
        }
    }
}
