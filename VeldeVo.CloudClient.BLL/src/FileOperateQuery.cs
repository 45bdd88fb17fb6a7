using VeldeVo.CloudClient.Model;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// Request for one file operation. operationType is 1 to cancel a lock or 2 to delete a given
    /// version; other values have no meaning here.
    /// </summary>
    public class FileOperateQuery : queryBase
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public string fileId { get; set; }

        /// <summary>
        /// 操作类型    1：取消锁定   2: 删除指定版本
        /// </summary>
        public byte operationType { get; set; }
    }
}
