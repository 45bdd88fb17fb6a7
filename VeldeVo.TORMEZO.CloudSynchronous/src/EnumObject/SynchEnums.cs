namespace VeldeVo.TORMEZO.CloudSynchronous.EnumObject
{
    /// <summary>
    /// 同步结果
    /// </summary>
    public enum SynchResult
    {
        Failed,
        Nothing,
        OnlyLocal,
        OnlyDown,
        OnlyUp,
        UpAndDown
    }

    /// <summary>
    /// 同步进度类型
    /// </summary>
    public enum SynchProgressType
    {
        FileUpload,
        ServerDBImport,
        DataTransfer
    }

    /// <summary>
    /// 同步服务（Socket）处理结果
    /// </summary>
    public enum OperResult
    {
        SUCCESS,
        FAILED
    }
}
