/*
 * A bindable option for a node-type choice; each setter stores its value and raises
 * PropertyChanged through ObservableObject on every assignment. The ids here are ints, not Guid,
 * so NodeId, ParentId, TypeId and OrderId read 0 until set. TempId is text that stays null until
 * set.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class NodeTypeSelectDto : ObservableObject
    {
        private string _nodeName;
        private int _nodeId;
        /// <summary>
        /// An unset ParentId is 0, the same as one set to 0, so the two cannot be told apart.
        /// </summary>
        private int _parentId;
        private int _typeId;
        private string _tempId;
        private int _orderId;

        public string NodeName
        {
            get => _nodeName;
            set
            {
                _nodeName = value;
                RaisePropertyChanged(() => NodeName);
            }
        }

        public int NodeId
        {
            get => _nodeId;
            set
            {
                _nodeId = value;
                RaisePropertyChanged(() => NodeId);
            }
        }

        public int ParentId
        {
            get => _parentId;
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public int TypeId
        {
            get => _typeId;
            set
            {
                _typeId = value;
                RaisePropertyChanged(() => TypeId);
            }
        }

        /// <summary>
        /// TempId is a string, unlike the int ids beside it.
        /// </summary>
        public string TempId
        {
            get => _tempId;
            set
            {
                _tempId = value;
                RaisePropertyChanged(() => TempId);
            }
        }

        public int OrderId
        {
            get => _orderId;
            set
            {
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
            }
        }
    }
}
