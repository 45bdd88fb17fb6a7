namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    /// <summary>
    /// 应答的ret取值
    /// </summary>
    public enum ReqResultState
    {
        Success = 1
    }
}
