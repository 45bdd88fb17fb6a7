namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 请求参数实体类
    /// </summary>
    public class ReqEntityBase
    {
    }
}
