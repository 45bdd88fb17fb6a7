/*
 * Base observable node for the tree lists, holding string node and parent ids, an order number,
 * display name, cell path, a Guid identity and data id, and several numeric and string values. Two
 * notification styles are mixed. The setters from NodeId to DataType always raise PropertyChanged,
 * while TemplateId, PackGuid and TraitId use Set and raise it only on a real change. HasChildren
 * and Tag are plain stored values with no notification. TemplateTreeNode hides NodeId and ParentId
 * with int versions.
 */
using System;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Service.TreeListOper
{
    public class TreeNode : ObservableObject
    {
        private Guid _id;

        private string _nodeId;

        private string _parentId;

        private int _orderId;

        private string _nodeName;

        private string _cellPath;

        private int _typeId;

        private Guid _dataId;

        private int _dataType;

        private string _templateId;

        private string packGuid;

        private int _traitId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNode()
        {
            // new Guid() equals Guid.Empty, not a generated value, so every node starts with the
            // same empty Id until one is assigned.
            _id = new Guid();
            _nodeId = string.Empty;
            _cellPath = string.Empty;
            _parentId = string.Empty;
            // OrderId and TypeId start at -1, while DataType and TraitId start at 0 and DataId at
            // Guid.Empty; TemplateId and PackGuid stay null, unlike the four strings set empty
            // here.
            _orderId = -1;
            _nodeName = string.Empty;
            _typeId = -1;
        }

        public string NodeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nodeId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged, so
                // bound views refresh each time the property is written.
                _nodeId = value;
                RaisePropertyChanged(nameof(NodeId));
            }
        }

        public string ParentId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parentId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _parentId = value;
                RaisePropertyChanged(nameof(ParentId));
            }
        }

        public int OrderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _orderId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _orderId = value;
                RaisePropertyChanged(nameof(OrderId));
            }
        }

        public string NodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nodeName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _nodeName = value;
                RaisePropertyChanged(nameof(NodeName));
            }
        }

        public string CellPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _cellPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _cellPath = value;
                RaisePropertyChanged(nameof(CellPath));
            }
        }

        public Guid Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _id; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        public int TypeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _typeId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _typeId = value;
                RaisePropertyChanged(nameof(TypeId));
            }
        }

        public Guid DataId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _dataId = value;
                RaisePropertyChanged(nameof(DataId));
            }
        }

        public int DataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _dataType = value;
                RaisePropertyChanged(nameof(DataType));
            }
        }

        public string TemplateId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _templateId; }
            // Set compares the old and new values and raises PropertyChanged only when they
            // differ.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _templateId, value); }
        }

        public string PackGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return packGuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref packGuid, value); }
        }

        public int TraitId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _traitId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _traitId, value); }
        }

        private bool _hasChildren;
        /// <summary>
        /// A stored flag, not derived from any list of children; it raises no PropertyChanged when
        /// it changes.
        /// </summary>
        public bool HasChildren
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hasChildren; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _hasChildren = value; }
        }

        /// <summary>
        /// Tag stores any caller-chosen object in this field with no change notice; the node itself
        /// neither reads nor releases it.
        /// </summary>
        private object nodeOwner;
        public object Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return nodeOwner; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nodeOwner = value; }
        }
    }
}
