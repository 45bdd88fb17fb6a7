/*
 * Submits and reads problem feedback records through ProblemApiAgency. Each call returns the
 * agency's result as is, and an exception becomes a result holding only its message.
 */
using System;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using System.Net.Http;
using VeldeVo.Common.Extension;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class ProblemBLL
    {
        /// <summary>
        /// No constructor is declared, so the class also has a public default one and more
        /// instances can be created.
        /// </summary>
        public static readonly ProblemBLL Instance = new ProblemBLL();


        #region 问题反馈
        public mResult<mProblem> submitProblem(mProblem mproblem)
        {
            try
            {
                return ProblemApiAgency.submitProblem(mproblem);
            }
            catch (Exception exception)
            {
                // Errors from both methods are logged under FileApiAgency's type with the same
                // message text, which matters when searching logs.
                PmLog.Instance.Error(typeof(FileApiAgency), "Exception in GetTargetVersionFiles with error info: {0}", exception);
                return new mResult<mProblem>() { Msg = exception.Message };
            }
        }

        public mResult<mProblem> GetProblem(mProblem mproblem)
        {
            try
            {
                return ProblemApiAgency.GetProblem(mproblem);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(FileApiAgency), "Exception in GetTargetVersionFiles with error info: {0}", exception);
                return new mResult<mProblem>() { Msg = exception.Message };
            }
        }
        #endregion
    }
}
