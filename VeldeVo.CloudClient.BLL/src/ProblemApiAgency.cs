using VeldeVo.CloudCommon.Model;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class ProblemApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// Posts the problem report to the "problem" route.
        /// </summary>
        internal static mResult<mProblem> submitProblem(mProblem model)
        {
            return GetRemoteSource<mResult<mProblem>, mProblem>("problem", HttpMethod.Post, model);
        }

        internal static mResult<mProblem> GetProblem(mProblem model)
        {
            // The same model is sent with a Get request.
            return GetRemoteSource<mResult<mProblem>, mProblem>("problem", HttpMethod.Get, model);
        }
    }
}
