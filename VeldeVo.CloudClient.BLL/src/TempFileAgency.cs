/*
 * Adds, updates and deletes temp file records on the tempfile route through GetRemoteSource, where
 * POST adds and PUT updates with the model as the body.
 */
using VeldeVo.CloudCommon.Model;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class TempFileAgency : WebApiAgencyBase
    {
        private const string Api = "tempfile";

        protected internal static mResult<mTempFileExt> AddTempFile(mTempFileExt model)
        {
            return GetRemoteSource<mResult<mTempFileExt>, mTempFileExt>(Api, HttpMethod.Post, model);
        }

        protected internal static mResult<string> DeleteTempFile(string id)
        {
            // Deletion puts the id in the path as tempfile/{id} and passes an empty string as the
            // body.
            return GetRemoteSource<mResult<string>, string>("tempfile/" + id, HttpMethod.Delete, "");
        }

        protected internal static mResult<mTempFileExt> UpdateTempFile(mTempFileExt model)
        {
            return GetRemoteSource<mResult<mTempFileExt>, mTempFileExt>(Api, HttpMethod.Put, model);
        }

    }
}
