/*
 * Observable model of one info-store node, with an id, a name, a level, a parent and a project
 * link, an order, content and a grid style. It inherits EditMode from ModifiableModelBase. Each
 * stored property goes through Set, which raises PropertyChanged only when the value actually
 * changes. The alias properties in the edit-screen region only forward to other properties, so a
 * notification is raised under the backing property's name (for example "NodeName") and never
 * under the alias name ("Name"). A binding on an alias is therefore not refreshed when the value
 * changes. FatherId, NodeGuid and ProjectTreeId all read and write the single ProjectId, so
 * setting any one of them overwrites the others.
 */
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Entity.Models
{
    public class InfoStoreModel : ModifiableModelBase
    {
        #region PrivateProperties

        private string _id;
        private string _nodeName;
        private InfoStoreLevel _nLevel;
        private short _nType;
        private string _nodeId;
        private string _parentId;
        private string _projectId;
        private int _orderId;
        /// <summary>
        /// Holds either text or another object; the Value alias exposes it only when it is a
        /// string.
        /// </summary>
        private object _content;
        private GridStyle _gridStyle;
        private string _ItemName;
        #endregion

        #region PublicProperties

        public string Id
        {
            get { return _id; }
            set { Set(ref _id, value, "Id"); }
        }
        public string NodeName
        {
            get { return _nodeName; }
            set { Set(ref _nodeName, value, "NodeName"); }
        }
        public InfoStoreLevel NLevel
        {
            get { return _nLevel; }
            set { Set(ref _nLevel, value, "NLevel"); }
        }
        public short NType
        {
            get { return _nType; }
            set { Set(ref _nType, value, "NType"); }
        }
        public string NodeId
        {
            get { return _nodeId; }
            set { Set(ref _nodeId, value, "NodeId"); }
        }
        public string ParentId
        {
            get { return _parentId; }
            set { Set(ref _parentId, value, "ParentId"); }
        }
        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value, "OrderId"); }
        }
        public object Content
        {
            get { return _content; }
            set { Set(ref _content, value, "Content"); }
        }

        public GridStyle GridStyle
        {
            get => _gridStyle;
            set { Set(ref _gridStyle, value, "GridStyle"); }
        }

        public string ProjectId
        {
            get { return _projectId; }
            set { Set(ref _projectId, value, "ProjectId"); }
        }

        public string ItemName
        {
            get { return _ItemName; }
            set { Set(ref _ItemName, value, "ItemName"); }
        }
        #endregion

        #region 工程概况编辑界面用到的属性

        private bool _isBuildIn;
        private string _referenceId;
        private string _referenceLevel;
        private int _modelTypeId;

        /// <summary>父节点（即 ParentId）</summary>
        public string PId
        {
            // Reads and writes ParentId, and raises "ParentId" rather than "PId".
            get { return ParentId; }
            set { ParentId = value; }
        }

        /// <summary>所属工程（即 ProjectId）</summary>
        public string FatherId
        {
            // FatherId, NodeGuid and ProjectTreeId share this one value; writing any of them
            // replaces all three.
            get { return ProjectId; }
            set { ProjectId = value; }
        }

        /// <summary>所属工程（即 ProjectId）</summary>
        public string NodeGuid
        {
            get { return ProjectId; }
            set { ProjectId = value; }
        }

        /// <summary>所属工程树节点（即 ProjectId）</summary>
        public string ProjectTreeId
        {
            get { return ProjectId; }
            set { ProjectId = value; }
        }

        /// <summary>节点名称（即 NodeName）</summary>
        public string Name
        {
            // Forwards to NodeName, so the change notification is raised as "NodeName".
            get { return NodeName; }
            set { NodeName = value; }
        }

        /// <summary>文本内容（Content 为字符串时）</summary>
        public string Value
        {
            // Returns null when Content holds something other than a string, even if Content
            // itself is not null.
            get { return Content as string; }
            // Assigning here replaces whatever object Content held with the string, and raises
            // "Content".
            set { Content = value; }
        }

        /// <summary>是否为系统内置的信息项（否则为随工程动态生成的）</summary>
        public bool IsBuildIn
        {
            get { return _isBuildIn; }
            set { Set(ref _isBuildIn, value, "IsBuildIn"); }
        }

        /// <summary>引用的工程节点</summary>
        public string ReferenceId
        {
            get { return _referenceId; }
            set { Set(ref _referenceId, value, "ReferenceId"); }
        }

        /// <summary>引用层级</summary>
        public string ReferenceLevel
        {
            get { return _referenceLevel; }
            set { Set(ref _referenceLevel, value, "ReferenceLevel"); }
        }

        /// <summary>信息项的表格类型（InfoStoreModelType）</summary>
        public int ModelTypeId
        {
            // Plain int; the meaning of each number is not enforced here.
            get { return _modelTypeId; }
            set { Set(ref _modelTypeId, value, "ModelTypeId"); }
        }

        #endregion

        private string _nodeName0;

        /// <summary>显示在节点名称前的标记，如扩展部分的“(扩)”</summary>
        public string NodeName0
        {
            get { return _nodeName0; }
            set { Set(ref _nodeName0, value, "NodeName0"); }
        }

        private string _infoStoreId;

        /// <summary>信息项的正式编号（导入时清空，由保存时重新编号）</summary>
        public string InfoStoreId
        {
            get { return _infoStoreId; }
            set { Set(ref _infoStoreId, value, "InfoStoreId"); }
        }
    }
}
