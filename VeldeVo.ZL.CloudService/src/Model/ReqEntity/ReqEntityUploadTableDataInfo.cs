namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 上传表数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ReqEntityUploadTableDataInfo<T>
    {
        /// <summary>
        /// 操作类型 1-insert 2-update 3-delete
        /// </summary>
        public int optType { get; set; }
        /// <summary>
        /// 引用ID
        /// </summary>
        public string syschroId { get; set; }
        /// <summary>
        /// 数据集
        /// </summary>
        public T data { get; set; }
    }
}
