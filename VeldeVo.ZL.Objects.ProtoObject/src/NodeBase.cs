using Newtonsoft.Json;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 树形操作 N个节点到一个节点
    /// </summary>
    public class BatchWayBase
    {
        /// <summary>
        /// 包含自己
        /// </summary>
        public bool HaveSelf { set; get; }

        /// <summary>
        /// 当前节点
        /// </summary>
        public NodeRequest CurNode { set; get; } 
    }

    /// <summary>
    /// 树形操作 N个节点到N个节点
    /// </summary>
    public class BatchWayTwoBase
    {
        /// <summary>
        /// 包含自己
        /// </summary>
        public bool HaveSelf { set; get; }

        /// <summary>
        /// 当前节点
        /// </summary>
        public NodeIdRequest CurNodeId { set; get; }
    }

    /// <summary>
    /// 按节点类型替换节点
    /// </summary>
    public class ReplaceNodeType : BatchWayBase
    {
        /// <summary>
        /// Node type ID to be replaced; nodes under CurNode (and CurNode itself when HaveSelf is
        /// set) are matched against it.
        /// </summary>
        public int OldNodeTypeId { set; get; }

        /// <summary>
        /// Node type ID that replaces OldNodeTypeId on each matched node.
        /// </summary>
        public int NewNodeTypeId { set; get; }
    }
}
