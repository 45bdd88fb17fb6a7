/*
 * Holds one node of a catalog tree for binding; nearly every setter stores its value and raises
 * PropertyChanged through ObservableObject. Unlike ArchitectureCatalogModel, Id is a string,
 * TypeId is an int, and a single PackId appears. It also adds a nullable IsSelected and a
 * BindingNode text. IsSelected is the one property whose setter raises nothing.
 */
using System;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class CatalogTreeModel : ObservableObject
    {
        private string _id;
        private int _typeId;
        private Guid _structId;
        private Guid _PackId;
        private Guid _nodeId;
        private Guid _parentId;
        private int _orderId;
        private string _nodeName;
        private Guid _templateNodeId;
        /// <summary>
        /// Nullable, so the selection holds three states: true, false, or null, which is the
        /// default.
        /// </summary>
        private bool? _isSelected;
        private string _bindingNode;

        /// <summary>
        /// TypeId is an int here, so it can hold values that ArchitectureCatalogModel's short
        /// TypeId cannot.
        /// </summary>
        public int TypeId
        {
            get => _typeId;
            set
            {
                _typeId = value;
                RaisePropertyChanged(() => TypeId);
            }
        }

        public Guid StructId
        {
            get => _structId;
            set
            {
                _structId = value;
                RaisePropertyChanged(() => StructId);
            }
        }

        public Guid PackId
        {
            get => _PackId;
            set
            {
                _PackId = value;
                RaisePropertyChanged(() => PackId);
            }
        }

        public Guid NodeId
        {
            get => _nodeId;
            set
            {
                _nodeId = value;
                RaisePropertyChanged(() => NodeId);
            }
        }

        public Guid ParentId
        {
            get => _parentId;
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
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

        public string NodeName
        {
            get => _nodeName;
            set
            {
                _nodeName = value;
                RaisePropertyChanged(() => NodeName);
            }
        }

        public Guid TemplateNodeId
        {
            get { return _templateNodeId; }
            set
            {
                _templateNodeId = value;
                RaisePropertyChanged(() => TemplateNodeId);
            }
        }

        public bool? IsSelected
        {
            get => _isSelected;
            // Only the field is written here; unlike the other setters, no PropertyChanged event
            // is raised.
            set => _isSelected = value;
        }

        public string BindingNode
        {
            get => _bindingNode;
            set
            {
                _bindingNode = value;
                RaisePropertyChanged(() => BindingNode);
            }
        }
        /// <summary>
        /// Id is a string here, so it carries whatever text it is given; it is null until set and
        /// is not checked against Guid format.
        /// </summary>
        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }
    }
}
