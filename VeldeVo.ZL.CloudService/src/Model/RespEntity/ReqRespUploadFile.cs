/*
 * Upload response holding access fields (accessId, assessKey, securityToken, expire), plus bucket,
 * endPoint, callBackUrl and a dataList of RespEntityFile entries.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    /// <summary>
    /// 请求相应上传文件类
    /// </summary>
    public class ReqRespUploadFile
    {
        public string accessId { get; set; }
        public string assessKey { get; set; }
        public string securityToken { get; set; }
        /// <summary>
        /// Held as a string, not a number.
        /// </summary>
        public string expire { get; set; }
        public string bucket { get; set; }
        public string endPoint { get; set; }
        public string callBackUrl { get; set; }
        public List<RespEntityFile> dataList { get; set; }
    }
}
