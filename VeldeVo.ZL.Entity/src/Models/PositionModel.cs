/*
 * Observable node model for position control. Each node carries NodeId, ParentId and OrderId for
 * placing it in a hierarchy, plus a name and a type. PositionModelExt adds a nullable check flag
 * for selection.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 位置控制类
    /// </summary>
    public class PositionModel : ObservableObject
    {
        private int _id;
        private int _nodeId;
        private int _parentId;
        private int _orderId;
        private string _nodeName;
        private int _typeId;

        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return _id; }
            // Id and TypeId assign their fields directly without raising PropertyChanged, so a
            // binding shows the value it read first and does not update when these are changed
            // later.
            set { _id = value; }
        }

        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId
        {
            get { return _nodeId; }
            set { Set(ref _nodeId, value); }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public int ParentId
        {
            get { return _parentId; }
            set { Set(ref _parentId, value); }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { Set(ref _nodeName, value); }
        }

        /// <summary>
        /// 类型Id
        /// </summary>
        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }
    }

    /// <summary>
    /// 位置控制类扩展
    /// </summary>
    public class PositionModelExt : PositionModel
    {
        /// <summary>
        /// Nullable, so null gives a third value besides true and false, as a three-state check box
        /// uses.
        /// </summary>
        private bool? _isCheck;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool? IsCheck
        {
            get { return _isCheck; }
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged,
                // unlike the Set-based properties in the base class.
                _isCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }
    }
}
