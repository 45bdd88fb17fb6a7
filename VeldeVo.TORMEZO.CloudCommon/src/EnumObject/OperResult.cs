namespace VeldeVo.TORMEZO.CloudCommon.EnumObject
{
    /// <summary>
    /// 同步服务请求的处理结果
    /// </summary>
    public enum OperResult
    {
        Success,
        Failed,
        DbException,
        IGException,
        TimeoutException,
        TokenException
    }

    /// <summary>
    /// 工程导入任务的执行状态
    /// </summary>
    public enum ExecStatus
    {
        Running,
        Sucessful,
        Failed
    }

    /// <summary>
    /// 工程Seq类型：0 - DOM文档顺序号，1 - 项目顺序号，2 - 图纸顺序号
    /// </summary>
    public enum SeqType
    {
        Dom = 0,
        Project = 1,
        Drawing = 2
    }
}
