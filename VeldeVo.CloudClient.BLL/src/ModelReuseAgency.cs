/*
 * Sends a whole batch of mModelReuseExt entities in one POST to the ModelReuse route through
 * GetRemoteSource and returns the server's mResult<bool>.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;
using System.Collections.Generic;

namespace VeldeVo.CloudClient.BLL
{
    public class ModelReuseAgency : WebApiAgencyBase
    {
        private const string Api = "ModelReuse";


        public static mResult<bool> Add(IEnumerable<mModelReuseExt> entity)
        {
            return GetRemoteSource<mResult<bool>, IEnumerable<mModelReuseExt>>(Api, HttpMethod.Post, entity);
        }
    }
}
