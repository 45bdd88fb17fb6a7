/*
 * Fetches the server configuration with a single GET to "serverconfig", sending no body.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class ServerConfigApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// A private constructor blocks instances, so the static GetServerConfig is the only way to
        /// use the class.
        /// </summary>
        private ServerConfigApiAgency()
        {

        }
        public static mResult<mServerConfig> GetServerConfig()
        {
            return GetRemoteSource<mResult<mServerConfig>, object>(
               "serverconfig",
                HttpMethod.Get);

        }
    }
}
