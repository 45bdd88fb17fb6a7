using System.Collections.Generic;
using VeldeVo.TORMEZO.CloudSynchronous.EnumObject;

namespace VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model
{
    public class StartAsyncRequest
    {
        public string userId { get; set; }
        public string proGuid { get; set; }
        public int localVer { get; set; }
        public List<ConstraintTableInfo> constraintTableInfo { get; set; }
    }

    /// <summary>
    /// tableNameList: 服务器有变更、需下载的表；data: 需上传的本地表
    /// </summary>
    public class StartAsyncResponse
    {
        public OperResult operResult { get; set; }
        public string syncId { get; set; }
        public List<string> tableNameList { get; set; }
        public List<ServerTableInfo> data { get; set; }
    }

    public class DownDataRequest
    {
        public string tableName { get; set; }
        public int localVer { get; set; }
    }

    public class DownDataResponse<T>
    {
        public OperResult operResult { get; set; }
        public string tableName { get; set; }
        public T data { get; set; }
    }

    public class DataResolveRequest<T>
    {
        public string tableName { get; set; }
        public T data { get; set; }
    }

    public class CompleteAsyncRequest
    {
        public string syncId { get; set; }
        public double clientPackageVer { get; set; }
    }

    public class CompleteAsyncResponse
    {
        public OperResult operResult { get; set; }
        public int proVer { get; set; }
    }
}
