/*
 * Plain model that records, for one tree node id, whether that node is expanded; it has no
 * persistence or serialization attributes.
 */
namespace VeldeVo.ZL.Entity.Models.UserConfig
{
    public class NodeStateInfo
    {
        private string m_NodeId;
        /// <summary>
        /// 节点Id
        /// </summary>
        public string NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        /// <summary>
        /// Defaults to false, so a new instance means the node is collapsed.
        /// </summary>
        private bool m_IsExpand;
        /// <summary>
        /// 节点是否展开
        /// </summary>
        public bool IsExpand
        {
            get { return m_IsExpand; }
            set { m_IsExpand = value; }
        }
    }
}
