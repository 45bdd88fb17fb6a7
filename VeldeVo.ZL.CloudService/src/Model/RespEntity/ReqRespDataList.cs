using System.Collections.Generic;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Library;

namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    /// <summary>
    /// 请求相应列表类
    /// </summary>
    public class ReqRespDataList<T>
    {
        /// <summary>
        /// 记录数
        /// </summary>
        public int Total { get; set; }
        /// <summary>
        /// 页数
        /// </summary>
        public int Pages { get; set; }
        /// <summary>
        /// 数据列表
        /// </summary>
        public List<T> DataList { get; set; }
    }
}
