namespace VeldeVo.ZL.CloudService.Model
{
    /// <summary>
    /// 云服务应答外层：R为AES加密后的应答正文；为空时应答本身就是明文
    /// </summary>
    public class WebReqResp
    {
        public string R { get; set; }
    }
}
