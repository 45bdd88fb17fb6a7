using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 上传表数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ReqEntityUploadTableData<T>: ReqEntityBase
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
        /// 更新到的表Id
        /// </summary>
        public int tableId { get; set; }

        /// <summary>
        ///需要插入或者更新的数据集
        /// </summary>
        public System.Collections.Generic.List<ReqEntityUploadTableDataInfo<T>> dataList { get; set; }
    }
}
