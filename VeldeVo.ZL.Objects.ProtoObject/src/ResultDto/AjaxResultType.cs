namespace VeldeVo.ZL.Objects.ProtoObject.ResultDto
{
    /// <summary>
    /// Ajax结果类型
    /// </summary>
    public enum AjaxResultType
    {
        Info,
        Success,
        Error
    }
}
