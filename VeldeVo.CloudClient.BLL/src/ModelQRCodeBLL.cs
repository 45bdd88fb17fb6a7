/*
 * Forwards new model QR code objects to ModelQRCodeAgency through a single shared instance.
 */
using System;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class ModelQRCodeBLL
    {

        private ModelQRCodeBLL()
        {

        }

        /// <summary>
        /// This field is not readonly, so other code can replace the instance.
        /// </summary>
        public static ModelQRCodeBLL Instance = new ModelQRCodeBLL();

        /// <summary>
        /// 添加模型二维码对象
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public mResult<string> Add(mModelQRCode entity)
        {
            try
            {
                return ModelQRCodeAgency.Add(entity);
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(typeof(ModelQRCodeBLL), e);
                // Besides the message, a caught exception here also sets Code to ServerError.
                return new mResult<string>() { Code = eResultCode.ServerError, Msg = e.Message };
            }
        }
    }
}
