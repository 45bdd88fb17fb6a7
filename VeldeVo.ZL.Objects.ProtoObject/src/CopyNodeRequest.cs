using VeldeVo.ZL.Objects.Enu;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 复制节点请求
    /// </summary>
    public sealed class CopyNodeRequest
    {
        /// <summary>
        /// 源节点ID列表
        /// </summary>
        public List<System.Guid> SrcNodeIds { get; set; }
        /// <summary>
        /// 目标节点ID
        /// </summary>
        public System.Guid DestNodeId { get; set; }
        /// <summary>
        /// 复制类型
        /// </summary>
        public MoveType Type { get; set; }
    }
}
