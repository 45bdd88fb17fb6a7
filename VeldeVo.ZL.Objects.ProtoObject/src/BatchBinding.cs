using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 批量绑定数据
    /// </summary>
    public class BatchBinding
    {
        /// <summary>
        /// 节点ID(Guid)(不是npid挂接节点时为[-1])
        /// </summary>
        public List<Guid> Ids { set; get; }   

        /// <summary>
        /// 绑定节点(编码对应列表中顺序)
        /// </summary>
        public string BindingNode { set; get; }
    }

    /// <summary>
    /// 批量绑定请求
    /// </summary>
    public class ListBatchBinding
    {
        /// <summary>
        /// Each entry binds its Ids list, in order, to the codes in its BindingNode string.
        /// </summary>
        public List<BatchBinding> BatchBindings { set; get; }
    }
}
