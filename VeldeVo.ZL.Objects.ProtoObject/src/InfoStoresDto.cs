using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 节点传输对象
    /// </summary>
    public class InfoStoresDto
    {
        /// <summary>
        /// ID
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 组名
        /// </summary>
        public string NodeName { get; set; }
        /// <summary>
        /// 组级别
        /// </summary>
        public int NLevel { get; set; }
        /// <summary>
        /// 组类型
        /// </summary>
        public int NType { get; set; }
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId { get; set; }
        /// <summary>
        /// 父类ID
        /// </summary>
        public int ParentId { get; set; }
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 是否系统节点
        /// </summary>
        public bool IsSystem { get; set; }
    }
    /// <summary>
    /// 批量节点传输对象
    /// </summary>
    public class BatchInfoStoresDto
    {
        /// <summary>
        /// 节点信息传输对象
        /// </summary>
        public List<InfoStoresDto> InfoStoresDtos { get; set; }
    }
}
