using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// Share options sent for a file or folder. Both expireDate (days) and expire (a date) exist,
    /// and nothing here keeps them in step. The int flags isEnable and isEnableDownloadFile use 0
    /// for yes and 1 for no, the reverse of the usual boolean mapping, so a default of 0 reads as
    /// enabled.
    /// </summary>
    public class FileShareQuery : queryBase
    {
        /// <summary>
        /// 项目Id
        /// </summary>
        public string projectId { get; set; }
        /// <summary>
        /// 子项目Id
        /// </summary>
        public string subProjectId { get; set; }
        /// <summary>
        /// 分享密码
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// 过期时间(天)
        /// </summary>
        public int expireDate { get; set; }
        /// <summary>
        /// 分享文件/目录Id
        /// </summary>
        public string nodeId { get; set; }
        /// <summary>
        /// 服务器端 文件ID
        /// </summary>
        public string fileId { get; set; }
        /// <summary>
        /// 文件版本ID
        /// </summary>
        public string versionId { get; set; }
        /// <summary>
        /// 共享类型(项目共享，自建共享) 0 自建共享，1 项目共享
        /// </summary>
        public byte type { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime expire { get; set; }
        /// <summary>
        /// 批量共享
        /// </summary>
        public bool isBatch { get; set; }
        /// <summary>
        /// 是否可用  0:是 1:否
        /// </summary>
        public int isEnable { get; set; }

        /// <summary>
        /// 是否允许下载文件 是 0，否 1
        /// </summary>
        public int isEnableDownloadFile { get; set; }
    }
}
