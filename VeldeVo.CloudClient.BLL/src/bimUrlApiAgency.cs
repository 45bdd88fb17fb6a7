/*
 * Fetches the BimUrl endpoint through WebApiAgencyBase, not JavaApiAgencyBase, and deserializes it
 * into mResult<mBimUrl>.
 */
using VeldeVo.CloudCommon.Model;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// BimUrl代理
    /// </summary>
   public  class bimUrlApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// 获取bimUrl地址
        /// </summary>
        /// <returns></returns>
        internal static mResult<mBimUrl> GetBimUrl()
        {
            // No request body is passed, so mBimUrl only fills the content type parameter.
            return GetRemoteSource<mResult<mBimUrl>, mBimUrl>("BimUrl", HttpMethod.Get);
        }
    }
}
