/*
 * Describes one node of a project tree: its own id, its parent's id, the stored node data and its
 * child nodes, so a hierarchy is built by nesting ProTree instances.
 */
using VeldeVo.ZL.Entity.Entities.Project;
using System.Collections.Generic;

namespace VeldeVo.ZL.Entity.Models
{
    public class ProTree
    {
        private string nodeId;

        public string NodeId
        {
            get { return nodeId; }
            set { nodeId = value; }
        }
        private string parentId;

        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        private DbProjectTreeNodeInfor nodeData;

        public DbProjectTreeNodeInfor NodeData
        {
            get { return nodeData; }
            set { nodeData = value; }
        }

        /// <summary>
        /// Stored separately and not computed from Childrens, so whoever fills the tree must keep
        /// the two consistent.
        /// </summary>
        private bool hasChildren;

        public bool HasChildren
        {
            get { return hasChildren; }
            set { hasChildren = value; }
        }
        private List<ProTree> childrens;

        public List<ProTree> Childrens
        {
            get { return childrens; }
            set { childrens = value; }
        }
    }
}
