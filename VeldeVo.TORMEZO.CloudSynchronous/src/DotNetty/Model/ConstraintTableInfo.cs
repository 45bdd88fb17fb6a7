using System.Collections.Generic;

namespace VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model
{
    /// <summary>
    /// 参与同步的业务表：列、约束列（数据键）、是否有本地变更
    /// </summary>
    public class ConstraintTableInfo
    {
        public string tableName { get; set; }
        public List<string> columns { get; set; }
        public List<string> constraintFileds { get; set; }
        public bool isUpdate { get; set; }
    }

    /// <summary>
    /// 服务器要求上传的表及其字段
    /// </summary>
    public class ServerTableInfo
    {
        public string tableName { get; set; }
        public List<string> fields { get; set; }
    }
}
