using System.ComponentModel;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 操作结果类型
    /// </summary>
    public enum OperationResultType
    {
        [Description("无")]
        None,
        [Description("操作成功")]
        Success,
        [Description("操作成功")]
        Successed,
        [Description("操作没有引发任何变化")]
        NoChanged,
        [Description("需要询问")]
        Query,
        [Description("查询结果为空")]
        QueryNull,
        [Description("参数错误")]
        ParameterError,
        [Description("警告")]
        Warning,
        [Description("重复")]
        Repeat,
        [Description("取消")]
        Cancel,
        [Description("操作失败")]
        Fail,
        [Description("操作错误")]
        Error
    }
}
