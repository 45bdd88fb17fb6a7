/*
 * Sends activation, deactivation and operation-log requests as GETs through GetRemoteSource,
 * which, unlike the conversion calls, takes no serverAddress.
 */
using VeldeVo.CloudCommon.Model;
using System.Collections.Generic;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class DataAnalysisApiAgency : JavaApiAgencyBase
    {
        #region -- 激活操作 --
        /// <summary>
        /// 激活请求
        /// </summary>
        /// <returns></returns>
        protected internal static mResult<string> Activate()
        {
            // Activate and Deactivate send no query or body; only the endpoint path differs
            // between them.
            return GetRemoteSource<mResult<string>, StringContent>(@"dataAnalysis/activate.htm", HttpMethod.Get);
        } 
        #endregion

        #region -- 失活操作 --
        /// <summary>
        /// 后台操作失活调用
        /// </summary>
        /// <returns></returns>
        protected internal static mResult<string> Deactivate()
        {
            return GetRemoteSource<mResult<string>, StringContent>(@"dataAnalysis/deactivated.htm", HttpMethod.Get);
        }
        #endregion

        #region 记录操作日志
        /// <summary>
        /// 添加操作日志
        /// </summary>
        protected internal static mResult<string> addFileOperateLog(string Query)
        {
            var parameterItems = new List<KeyValuePair<string, string>>();
            parameterItems.Add(new KeyValuePair<string, string>("s", Query));
            // The caller's string travels as the single query parameter s. BuildParam turns the
            // pair list into query text, with null as its second argument, and the result is
            // appended after the ? in the path.
            var param = BuildParam(parameterItems, null);
            return GetRemoteSource<mResult<string>, StringContent>(@"document/addFileOperateLog.htm?" + param, HttpMethod.Get);
        }
        #endregion


    }


    
}
