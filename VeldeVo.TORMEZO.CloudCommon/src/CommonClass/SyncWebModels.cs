using VeldeVo.TORMEZO.CloudCommon.EnumObject;

namespace VeldeVo.TORMEZO.CloudCommon.CommonClass
{
    /// <summary>
    /// 同步服务请求公共字段
    /// </summary>
    public class RequestBase
    {
        public string UserID { get; set; }
        public string Token { get; set; }
        public string ProGuid { get; set; }
        public string TimeStamp { get; set; }
    }

    /// <summary>
    /// 同步服务返回公共字段；TimeStamp 回传请求的时间戳
    /// </summary>
    public class ResponseBase
    {
        public OperResult OperResult { get; set; }
        public string TimeStamp { get; set; }
    }

    /// <summary>
    /// 工程信息查询（也用于工程导入）
    /// </summary>
    public class QueryRequest : RequestBase
    {
        public string AppVer { get; set; }
    }

    public class QueryResponse : ResponseBase
    {
        public int proVer { get; set; }
        public string serverIp { get; set; }
        public int port { get; set; }
    }

    public class ImportResponse : ResponseBase
    {
        public int taskId { get; set; }
    }

    public class ImportCheckRequest : RequestBase
    {
        public int TaskId { get; set; }
    }

    public class ImportCheckResponse : ResponseBase
    {
        public ExecStatus execStatus { get; set; }
        public int percent { get; set; }
    }

    public class SequenceRequest : RequestBase
    {
        public SeqType SeqType { get; set; }
    }

    public class SequenceResponse : ResponseBase
    {
        public int Data { get; set; }
    }
}
