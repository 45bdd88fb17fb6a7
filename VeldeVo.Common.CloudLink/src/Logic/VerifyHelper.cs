using System;
using Newtonsoft.Json;
using VeldeVo.CloudAccess;
using VeldeVo.CloudClient.BLL;
using VeldeVo.Common.Helper;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 插件与CloudAccess之间的往来：参数按CloudApi的规则签名后用认证公钥加密，结果用认证私钥解密。
    /// 密钥和签名令牌取自CloudAccess.InitData读入的配置（[Authorize]）
    /// </summary>
    public class VerifyHelper : CloudApi
    {
        /// <summary>
        /// 填写用户、软件、模块、地区，并加时间戳、随机串和签名。CloudModelBase没有专业版本字段，versionId不随参数发送
        /// </summary>
        public void FillOperateModel(CloudModelBase model, string userName, string userId, int softId, int moduleId, int areaId, int versionId)
        {
            FillOperateModel(model, userName, userId, softId);
            model.ModuleId = moduleId;
            model.AreaId = areaId;
        }

        public string MakeEncryptOperateModel(CloudModelBase model)
        {
            return Encrypt(JsonConvert.SerializeObject(model));
        }

        /// <summary>
        /// 解密失败时原样返回
        /// </summary>
        public string MakeDecryptOperateModel(string result)
        {
            return Decrypt(result);
        }

        /// <summary>
        /// 解密并反序列化；失败时返回false，此时model为新建的空结果（OperateResult为0）
        /// </summary>
        public bool ParseOperateResult<T>(string result, out T model) where T : CloudModelBase, new()
        {
            model = new T();
            try
            {
                string json = MakeDecryptOperateModel(result);
                if (string.IsNullOrEmpty(json) || json == result)
                    return false;
                model = JsonConvert.DeserializeObject<T>(json) ?? model;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 本地保存的文本（如记住的密码）用认证公钥加密
        /// </summary>
        public string Encrypt(string text)
        {
            return RSAHelper.EncryptString(text, GlobalClientObject.CloudClientConfig.AuthorizePublicKey1);
        }

        /// <summary>
        /// 解密失败（如不是密文）时原样返回
        /// </summary>
        public string Decrypt(string text)
        {
            return RSAHelper.DecryptString(text, GlobalClientObject.CloudClientConfig.AuthorizePrivateKey2);
        }
    }
}
