using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// Tree node of the information store; it inherits EditMode, which starts as EmNone.
    /// </summary>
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
        /// Untyped content, so readers must cast it to whatever type the node holds.
        /// </summary>
        private object _content;
        private GridStyle _gridStyle;
        private string _ItemName;
        #endregion

        #region PublicProperties

        /// <summary>
        /// Each setter raises PropertyChanged only when the new value differs from the old one.
        /// </summary>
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
        /// <summary>
        /// Links the node to its parent node through this identifier.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set { Set(ref _parentId, value, "ParentId"); }
        }
        /// <summary>
        /// Sort position among nodes.
        /// </summary>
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
    }
}
