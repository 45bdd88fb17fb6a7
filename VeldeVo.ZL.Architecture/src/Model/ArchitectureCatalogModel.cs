/*
 * Holds one catalog entry as a set of bindable properties. Each setter stores the value in its
 * private field and then raises PropertyChanged through MvvmLight's ObservableObject, so bound
 * views refresh. Six of the ids are Guid values, which read Guid.Empty until set. TypeId and
 * OrderId are numbers and NodeName is free text. No setter validates or compares its input.
 */
using System;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class ArchitectureCatalogModel : ObservableObject
    {
        private Guid _id;
        /// <summary>
        /// Stored as short, so a TypeId outside -32768 to 32767 cannot be held here, whereas
        /// CatalogTreeModel keeps the same name as an int.
        /// </summary>
        private short _typeId;
        private Guid _structId;
        private Guid _templateNodeId;
        private Guid _templatePackId;
        private Guid _nodeId;
        private Guid _parentId;
        private int _orderId;
        private string _nodeName;

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                // The notification goes out on every assignment, even when the new Guid equals the
                // old one; the lambda only names the property, so renaming Id keeps the event name
                // in step.
                RaisePropertyChanged(() => Id);
            }
        }
        public short TypeId
        {
            get { return _typeId; }
            set
            {
                _typeId = value;
                RaisePropertyChanged(() => TypeId);
            }
        }
        public Guid StructId
        {
            get { return _structId; }
            set
            {
                _structId = value;
                RaisePropertyChanged(() => StructId);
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
        public Guid TemplatePackId
        {
            get { return _templatePackId; }
            set
            {
                _templatePackId = value;
                RaisePropertyChanged(() => TemplatePackId);
            }
        }
        public Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                _nodeId = value;
                RaisePropertyChanged(() => NodeId);
            }
        }
        public Guid ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }
        public int OrderId
        {
            get { return _orderId; }
            set
            {
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
            }
        }
        public string NodeName
        {
            get { return _nodeName; }
            set
            {
                _nodeName = value;
                RaisePropertyChanged(() => NodeName);
            }
        }
    }
}
