using VeldeVo.ZL.Objects.Enu;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 移动节点请求对象
    /// </summary>
    public sealed class MoveNodeRequest
    {
        /// <summary>
        ///  被移动的节点集合
        /// </summary>
        public List<NodeRequest> SrcNodes { set; get; }

        /// <summary>
        /// 目标节点
        /// </summary>
        public NodeRequest DestNode { set; get; }

        /// <summary>
        /// 移动的类型
        /// </summary>
        public MoveType Type { set; get; }
    }
}
