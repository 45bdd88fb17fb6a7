using Newtonsoft.Json;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 树形操作 N个节点到N个节点
    /// </summary>
    public class NodeTypeIdRequest : BatchWayTwoBase
    {
        /// <summary>
        /// 节点类型ID集合
        /// </summary>
        public List<int> TypeIds { set; get; }
    }
}
