/*
 * Result model pairing an integer ret code with a msg string.
 */
namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    /// <summary>
    /// 返回相应请求类
    /// </summary>
    public class ReqRespRet
    {
        public int ret { get; set; }
        public string msg { get; set; }
    }
}
