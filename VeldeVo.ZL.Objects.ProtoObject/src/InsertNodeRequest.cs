namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 插入节点请求
    /// </summary>
    public sealed class InsertNodeRequest
    {
        /// <summary>
        /// 源节点
        /// </summary>
        public BuildingStructDto SrcNode { get; set; }
        /// <summary>
        /// 目标节点ID
        /// </summary>
        public System.Guid DestNodeId { get; set; }
    }
}
