/*
 * Posts an mModelQRCode entity to the modelqrcode route through the base class's GetRemoteSource
 * and returns the server's mResult<string>.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class ModelQRCodeAgency:WebApiAgencyBase
    {
        private const string Api = "modelqrcode";

        public static mResult<string> Add(mModelQRCode entity)
        {
            return GetRemoteSource<mResult<string>, mModelQRCode>(Api, HttpMethod.Post, entity);
        }

    }
}
