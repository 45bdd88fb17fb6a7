/*
 * XML-serializable record of one node in an information store tree, written by XmlSerializer as
 * one element per settable property with the same name. It holds the tree position (Id, ParentId,
 * NLevel, OrderId), node kind and display settings (NType, GridStyle, EditMode), the owning
 * project and item name, and content fields (IsContent, ContentLevel, ContentInfo,
 * ContentParentId, ContentDataType, ContentDataJson). The two get-only properties at the end,
 * NodeParentId and NodeSort, are derived from ContentParentId and OrderId; since they have no
 * setter, XmlSerializer skips them and they never appear in the XML. InfoStoreModelList gathers
 * these records under one root.
 */
using System;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    [Serializable]
    public class InfoStoreModelInfo: BaseSerializableInfo
    {
        /// <summary>
        /// Id and NodeId are independent values; no code here keeps them in step with each other.
        /// </summary>
        private string m_Id;
        /// <summary>
        /// 节点Id
        /// </summary>
        [XmlElement("Id")]
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_NodeName;
        /// <summary>
        /// 节点名称
        /// </summary>
        [XmlElement("NodeName")]
        public string NodeName
        {
            get { return m_NodeName; }
            set { m_NodeName = value; }
        }

        private int m_NLevel;
        /// <summary>
        /// 节点级数
        /// </summary>
        [XmlElement("NLevel")]
        public int NLevel
        {
            get { return m_NLevel; }
            set { m_NLevel = value; }
        }

        /// <summary>
        /// Stored as a short, so a node type must fit in -32768 to 32767.
        /// </summary>
        private short m_NType;
        /// <summary>
        /// 节点类型
        /// </summary>
        [XmlElement("NType")]
        public short NType
        {
            get { return m_NType; }
            set { m_NType = value; }
        }

        private string m_NodeId;
        /// <summary>
        /// 节点地址Id
        /// </summary>
        [XmlElement("NodeId")]
        public string NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        /// <summary>
        /// ParentId links to the parent tree node, while ContentParentId below is a separate parent
        /// link for content; NodeParentId reads only ContentParentId, never this one.
        /// </summary>
        private string m_ParentId;
        /// <summary>
        /// 上级节点ID
        /// </summary>
        [XmlElement("ParentId")]
        public string ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 节点排序码
        /// </summary>
        [XmlElement("OrderId")]
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private int m_GridStyle;
        /// <summary>
        /// 表格样式配置
        /// </summary>
        [XmlElement("GridStyle")]
        public int GridStyle
        {
            get { return m_GridStyle; }
            set { m_GridStyle = value; }
        }

        private string m_ProjectId;
        /// <summary>
        /// 项目ID
        /// </summary>
        [XmlElement("ProjectId")]
        public string ProjectId
        {
            get { return m_ProjectId; }
            set { m_ProjectId = value; }
        }

        private string m_ItemName;
        /// <summary>
        /// 信息项名称
        /// </summary>
        [XmlElement("ItemName")]
        public string ItemName
        {
            get { return m_ItemName; }
            set { m_ItemName = value; }
        }

        private int m_EditMode;
        /// <summary>
        /// 单元格类型
        /// </summary>
        [XmlElement("EditMode")]
        public int EditMode
        {
            get { return m_EditMode; }
            set { m_EditMode = value; }
        }

        private bool m_IsContent;
        /// <summary>
        /// 是否内容(或为信息项）
        /// </summary>
        [XmlElement("IsContent")]
        public bool IsContent
        {
            get { return m_IsContent; }
            set { m_IsContent = value; }
        }

        private int m_ContentLevel;
        /// <summary>
        /// 节点内容层级
        /// </summary>
        [XmlElement("ContentLevel")]
        public int ContentLevel
        {
            get { return m_ContentLevel; }
            set { m_ContentLevel = value; }
        }

        private string m_ContentInfo;
        /// <summary>
        /// 文本信息
        /// </summary>
        [XmlElement("ContentInfo")]
        public string ContentInfo
        {
            get { return m_ContentInfo; }
            set { m_ContentInfo = value; }
        }

        private string m_ContentParentId;
        /// <summary>
        /// 节点内容父节点
        /// </summary>
        [XmlElement("ContentParentId")]
        public string ContentParentId
        {
            get { return m_ContentParentId; }
            set { m_ContentParentId = value; }
        }

        private int m_ContentDataType;
        /// <summary>
        /// 节点内容数据类型
        /// </summary>
        [XmlElement("ContentDataType")]
        public int ContentDataType
        {
            get { return m_ContentDataType; }
            set { m_ContentDataType = value; }
        }

        /// <summary>
        /// Holds the JSON as a plain string that is written as element text; it is not parsed or
        /// checked here.
        /// </summary>
        private string m_ContentDataJson;
        /// <summary>
        /// 数据Json字符串
        /// </summary>
        [XmlElement("ContentDataJson")]
        public string ContentDataJson
        {
            get { return m_ContentDataJson; }
            set { m_ContentDataJson = value; }
        }

        /// <summary>
        /// 上级节点：-1 表示顶层（不属于其他节点的内容）
        /// </summary>
        public int NodeParentId
        {
            // Returns only -1 or 0: a null or empty ContentParentId gives -1 (top level), and any
            // other value, e.g. "A1", gives 0, so callers can tell top level from nested but
            // cannot read the parent id from it.
            get { return string.IsNullOrEmpty(ContentParentId) ? -1 : 0; }
        }

        /// <summary>
        /// 排序号（即 OrderId）
        /// </summary>
        public int NodeSort
        {
            // Reads OrderId each time with no field of its own, so setting OrderId to 5 makes
            // NodeSort 5 at once; being get-only, it is not written to XML.
            get { return OrderId; }
        }
    }
}
