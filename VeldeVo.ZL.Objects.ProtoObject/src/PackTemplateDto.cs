namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 获取整体模板
    /// </summary>
    public class PackTemplateDto
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 包id
        /// </summary>
        public int PackId { get; set; }

        /// <summary>
        /// zip 路径
        /// </summary>
        public string ZipPath { get; set; }
    }
}
