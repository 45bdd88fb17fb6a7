/*
 * Models one editable node of the project tree shown in the UI, with identity and ordering fields,
 * expand and check state, an attached InfoStoreModel and a free Value string. Every setter goes
 * through the base class's Set. The [Required] attributes mark the fields a DataAnnotations
 * validator checks. IsRoot is read-only and derived from ParentId.
 */
using System.ComponentModel.DataAnnotations;
using VeldeVo.ZL.Entity;

namespace VeldeVo.ZL.Entity.Models
{
    public class ProjectTreeModel : ModifiableModelBase
    {

        private bool _selected;

        public bool Selected
        {
            get { return _selected; }
            set { Set(ref _selected, value); }
        }

        private string _id;

        public string Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }

        private string _nodeId;
        [Required]
        public string NodeId
        {
            get { return _nodeId; }
            set { Set(ref _nodeId, value); }
        }

        private string _parentId;
        [Required]
        public string ParentId
        {
            get { return _parentId; }
            set { Set(ref _parentId, value); }
        }

        /// <summary>
        /// [Required] on a value type such as int or short never fails, since the value cannot be
        /// null, so an OrderId of 0 passes validation.
        /// </summary>
        private int _orderId;
        [Required]
        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        private short _typeId;
        [Required]
        public short TypeId
        {
            get { return _typeId; }
            set { Set(ref _typeId, value); }
        }

        private int _projectType;
        [Required]
        public int ProjectType
        {
            get { return _projectType; }
            set { Set(ref _projectType, value); }
        }

        private int _structType;
        [Required]
        public int StructType
        {
            get { return _structType; }
            set { Set(ref _structType, value); }
        }

        private string _projectName;
        [Required]
        public string ProjectName
        {
            get { return _projectName; }
            set { Set(ref _projectName, value); }
        }

        private bool _expanded;
        private bool _singleChecked;
        private InfoStoreModel _infoStoreModel;
        private string _value;

        /// <summary>根节点：没有上级</summary>
        public bool IsRoot
        {
            // Computed on every read: a null or empty ParentId makes the node a root, while any
            // other string, even one holding only a space, does not.
            get { return string.IsNullOrEmpty(ParentId); }
        }

        public bool Expanded
        {
            get { return _expanded; }
            // The property name is passed as a literal string here and in the three setters below,
            // so renaming Expanded, SingleChecked, InfoStoreModel or Value also requires changing
            // the matching string.
            set { Set(ref _expanded, value, "Expanded"); }
        }

        public bool SingleChecked
        {
            get { return _singleChecked; }
            set { Set(ref _singleChecked, value, "SingleChecked"); }
        }

        /// <summary>工程对应的信息项</summary>
        public InfoStoreModel InfoStoreModel
        {
            get { return _infoStoreModel; }
            set { Set(ref _infoStoreModel, value, "InfoStoreModel"); }
        }

        public string Value
        {
            get { return _value; }
            set { Set(ref _value, value, "Value"); }
        }
    }
}
