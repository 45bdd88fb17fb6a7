/*
 * Request body carrying an encryptKey, plus fields inherited from ReqEntityBase.
 */
namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 请求心跳类
    /// </summary>
    public class ReqEntityCheckLogin : ReqEntityBase
    {
        public string encryptKey { get; set; }
    }
}
