using VeldeVo.ZL.CloudService.Model.RespEntity;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 根据localFileId获取文件下载地址
    /// </summary>
    public class ReqEntityGetFileUrl: ReqEntityBase
    {
        /// <summary>
        /// 本地文件ID
        /// </summary>
        public List<string> dataList { get; set; }
    }
}
