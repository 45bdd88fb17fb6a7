/*
 * Wraps a node record as a tree item with a display label and a child list. The constructor copies
 * NodeName as the default label, which callers' object initializers then override.
 */
using VeldeVo.CloudCommon.Model;
using System.Collections.Generic;

namespace VeldeVo.CloudComponent.ViewModel
{
    public class foldTreeNode
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string nodeName { get; set; }

        /// <summary>
        /// 节点信息
        /// </summary>
        public mNodeExt Node { get; set; }

        /// <summary>
        /// 子节点信息
        /// </summary>
        public List<foldTreeNode> childrenNode { get; set; }

        public foldTreeNode(mNodeExt node)
        {
            this.Node = node;
            this.nodeName = node.NodeName;
            this.childrenNode = new List<foldTreeNode>();
        }
    }
}
