/*
 * Sends a batch of component model reuse relations to ModelReuseAgency through a shared instance.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class ModelReuseBLL
    {
        private ModelReuseBLL()
        {

        }

        /// <summary>
        /// This field is not readonly, so other code can replace the instance.
        /// </summary>
        public static ModelReuseBLL Instance = new ModelReuseBLL();

        /// <summary>
        /// 添加多个构件模型复用关系对象
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public mResult<bool> Add(IEnumerable<mModelReuseExt> entity)
        {
            try
            {
                return ModelReuseAgency.Add(entity);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelReuseBLL), exception);
                // An exception is logged and turned into a result that carries only the message.
                return new mResult<bool> { Msg = exception.Message };
            }
        }
    }
}
