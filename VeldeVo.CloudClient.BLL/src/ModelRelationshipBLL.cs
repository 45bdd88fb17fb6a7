/*
 * Sends a batch of model relationship mappings to ModelrelationshipAgency through one shared
 * instance with a private constructor.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class ModelRelationshipBLL
    {
        private ModelRelationshipBLL()
        {
        }

        public static readonly ModelRelationshipBLL Instance = new ModelRelationshipBLL();

        /// <summary>
        /// 添加多个映射对
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public mResult<bool> Add(IEnumerable<mModelrelationshipExt> entity)
        {
            try
            {
                // The whole sequence is handed over in one call, and the agency's result is
                // returned as is.
                return ModelrelationshipAgency.Add(entity);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelRelationshipBLL), exception);
                // An exception becomes a result with only Msg set, so the caller sees the failure
                // through the returned object.
                return new mResult<bool> { Msg = exception.Message };
            }
        }
    }
}
