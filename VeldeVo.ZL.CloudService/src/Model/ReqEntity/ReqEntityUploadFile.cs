using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 上传文件信息
    /// </summary>
    public class ReqEntityUploadFileInfo{
        /// <summary>
        /// 本地文件ID
        /// </summary>
        public string localFileId { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long fileSize { get; set; }
        /// <summary>
        /// 文件md5
        /// </summary>
        public string md5 { get; set; }
        /// <summary>
        /// 操作类型 1-insert 2-update 3-delete
        /// </summary>
        public int optType { get; set; }
        /// <summary>
        /// 文件类型 0-其他 1-图片类型
        /// </summary>
        public int fileType { get; set; }
    }

    /// <summary>
    /// 批量上传文件log，
    /// </summary>
    public class ReqEntityUploadFile: ReqEntityBase
    {
        /// <summary>
        /// 服务器工程ID
        /// </summary>
        public int pjId { get; set; }
        /// <summary>
        /// 工程版本
        /// </summary>
        public double version { get; set; }
        /// <summary>
        /// 文件信息
        /// </summary>
        public List<ReqEntityUploadFileInfo> dataList { get; set; }
    }
}
