namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Task outcomes 1 to 5. OK and Success alias TerSuccess, Error and Fail alias TerFail, and 0
    /// names no member.
    /// </summary>
    public enum TaskExecuteResult
    {
        TerCancel = 3,
        TerFail = 2,
        TerSuccess = 1,
        OK = TerSuccess,
        Error = TerFail,
        Success = TerSuccess,
        Fail = TerFail,
        Timeout = 4,
        Exception = 5,
    }
}
