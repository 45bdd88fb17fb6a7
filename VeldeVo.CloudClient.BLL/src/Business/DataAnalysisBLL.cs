/*
 * Exposes activation, deactivation and file-operation logging through one shared instance that
 * forwards each call to DataAnalysisApiAgency. Each method catches any exception, logs it through
 * PmLog and returns a new mResult<string> whose Msg holds the exception message, so callers get a
 * result object rather than an exception.
 */
using Newtonsoft.Json;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;
using System;

namespace VeldeVo.CloudClient.BLL.Business {

    /// <summary>
    /// 数据统计业务逻辑处理类
    /// </summary>
    public sealed class DataAnalysisBLL {
        /// <summary>
        /// 获取数据统计单例引用
        /// </summary>
        public static readonly DataAnalysisBLL Instance = new DataAnalysisBLL();
        /// <summary>
        /// The private constructor leaves Instance as the only object of this class.
        /// </summary>
        private DataAnalysisBLL() {
          
        }

        /// <summary>
        /// 数据统计时候，激活本机uid
        /// </summary>
        /// <returns>激活获取到的uid也会同步到本地</returns>
        public mResult<string> Activate() {
            try {
                return DataAnalysisApiAgency.Activate();
            } catch (Exception ex) {
                PmLog.Instance.Error(typeof(DataAnalysisBLL), "Exception in Activate with error info: {0}" , ex);
                // Only Msg is set and the other mResult fields keep their defaults, so callers
                // must inspect the result to notice the failure.
                return new mResult<string>() { Msg = ex.Message };

            }
        }

        public mResult<string> Deactivate()
        {
            try
            {
                return DataAnalysisApiAgency.Deactivate();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(DataAnalysisBLL), "Exception in Deactivate with error info: {0}", ex);
                return new mResult<string>() { Msg = ex.Message };

            }
        }


       public  mResult<string> addFileOperateLog(FileOperateQuery Query) {
            try {
                // Serializing inside the try means a JSON serialization error is also logged and
                // returned as a failed result.
                string queryJson= JsonConvert.SerializeObject(Query);
                return DataAnalysisApiAgency.addFileOperateLog(queryJson);
            } catch (Exception ex) {
                PmLog.Instance.Error(typeof(DataAnalysisBLL), "Exception in addFileOperateLog with error info: {0}", ex);
                return new mResult<string>() { Msg = ex.Message };

            }
        }

    }
}
