using VeldeVo.ZL.Objects.Enu;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 移动交换节点请求对象
    /// </summary>
    public sealed class MoveInfoRequest
    {
        /// <summary>
        /// 源节点ID列表
        /// </summary>
        public List<System.Guid> SrcNodes { get; set; }
        /// <summary>
        /// 目的节点ID
        /// </summary>
        public System.Guid DestNode { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public MoveType Type { get; set; }
    }
}
