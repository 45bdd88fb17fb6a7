/*
 * Exposes one shared instance whose methods forward calls to ModelPinAgency. These cover create,
 * read, update and delete for pins and pin info, plus adding and deleting pin-info photos. The
 * agency's result is returned unchanged whether or not it reports success. Only a thrown exception
 * is handled: it is logged, and a new mResult is returned whose Msg holds the exception message
 * and whose other members keep their defaults. Callers must therefore inspect the result, because
 * exceptions from the agency are caught here.
 */
using System;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class ModelPinBLL
    {
        private ModelPinBLL()
        {

        }

        /// <summary>
        /// The constructor is private, so this field is the only instance.
        /// </summary>
        public static readonly ModelPinBLL Instance = new ModelPinBLL();

        /// <summary>
        /// 编辑模型标注对象
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPin> UpdateEntity(mClientModelPin entity)
        {
            try
            {
                // The entity is passed on as given; nothing is checked here.
                return ModelPinAgency.UpdateEntity(entity);
            }
            catch (Exception exception)
            {
                // Errors from this method are logged under the mClientModelPin type, while every
                // other method in this class logs under ModelPinBLL.
                PmLog.Instance.Error(typeof(mClientModelPin), exception);
                return new CloudCommon.Model.mResult<mClientModelPin>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 增加模型标注对象
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPin> AddEntity(mClientModelPin entity)
        {
            try
            {
                // Adds a pin. Whatever the agency returns, including a failed result, goes
                // straight back to the caller.
                return ModelPinAgency.AddEntity(entity);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPin>() { Msg = exception.Message };
            }
        }

        /// <summary>
        ///  删除模型标注对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPin> DeleteEntity(string id)
        {
            try
            {
                // Deletion is by id string, and the result is still typed as a pin.
                return ModelPinAgency.DeleteEntity(id);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPin>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 获取模型标注对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPin> Get(string id)
        {
            try
            {
                // Reads one pin by id.
                return ModelPinAgency.Get(id);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPin>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 获取模型标注对象列表
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPin> GetList(string nodeId)
        {
            try
            {
                // Lists pins for a node id. The result type is the same mResult<mClientModelPin>
                // as for a single pin.
                return ModelPinAgency.GetList(nodeId);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPin>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 编辑模型标注对象的描述信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPinInfo> UpdateModelPinInfoEntity(mClientModelPinInfo entity)
        {
            try
            {
                // The pin-info methods from here on follow the same forward-and-catch rule but
                // carry mClientModelPinInfo in their results.
                return ModelPinAgency.UpdateModelPinInfoEntity(entity);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPinInfo>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 增加模型标注对象的描述信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPinInfo> AddModelPinInfoEntity(mClientModelPinInfo entity)
        {
            try
            {
                // Adds pin info; a failed agency result is returned unchanged.
                return ModelPinAgency.AddModelPinInfoEntity(entity);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPinInfo>() { Msg = exception.Message };
            }
        }

        /// <summary>
        ///  删除模型标注对象的描述信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPinInfo> DeleteModelPinInfoEntity(string id)
        {
            try
            {
                // Deletes pin info by id.
                return ModelPinAgency.DeleteModelPinInfoEntity(id);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPinInfo>() { Msg = exception.Message };
            }
        }

        /// <summary>
        ///  获取模型标注对象的描述信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPinInfo> GetModelPinInfo(string id)
        {
            try
            {
                // Reads pin info by id.
                return ModelPinAgency.GetModelPinInfo(id);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPinInfo>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 增加模型标注对象的描述信息的照片
        /// </summary>
        /// <param name="id"></param>
        /// <param name="photoContent"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPinInfo> AddModelPinInfoPhotoEntity(string id, string photoContent)
        {
            try
            {
                // The photo content string and the info id are passed through unchanged, leaving
                // their format to the agency.
                return ModelPinAgency.AddModelPinInfoPhotoEntity(id, photoContent);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPinInfo>() { Msg = exception.Message };
            }
        }

        /// <summary>
        /// 删除模型标注对象的描述信息的照片
        /// </summary>
        /// <param name="id"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public CloudCommon.Model.mResult<mClientModelPinInfo> DeleteModelPinInfoPhotoEntity(string id,string fieldName)
        {
            try
            {
                // Removes the photo named by fieldName from the pin info with the given id.
                return ModelPinAgency.DeleteModelPinInfoPhotoEntity(id, fieldName);
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(ModelPinBLL), exception);
                return new CloudCommon.Model.mResult<mClientModelPinInfo>() { Msg = exception.Message };
            }
        }
    }
}
