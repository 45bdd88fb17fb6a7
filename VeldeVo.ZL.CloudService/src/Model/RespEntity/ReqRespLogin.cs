/*
 * Response model with five settable string properties: Mid, EncryptKey, Key, MName and AppKey.
 */
namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    /// <summary>
    /// 请求相应登录类
    /// </summary>
    public class ReqRespLogin
    {
        public string Mid { get; set; }
        public string EncryptKey { get; set; }
        public string Key { get; set; }
        public string MName { get; set; }
        public string AppKey { get; set; }
    }
}
