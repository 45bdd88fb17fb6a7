/*
 * Sends a whole batch of mModelrelationshipExt entities in one POST to the ModelRelationship route
 * through GetRemoteSource; the single-placeholder string.Format leaves the route unchanged.
 */
using System.Collections.Generic;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;


namespace VeldeVo.CloudClient.BLL
{
    public class ModelrelationshipAgency:WebApiAgencyBase
    {
        #region 配置
        private const string Api = "ModelRelationship";

        #endregion

        public static mResult<bool> Add(IEnumerable<mModelrelationshipExt> entity)
        {
            return GetRemoteSource<mResult<bool>, IEnumerable<mModelrelationshipExt>>(string.Format("{0}", Api), HttpMethod.Post, entity);
        }
    }
}
