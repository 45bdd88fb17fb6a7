/*
 * Represents a selectable project type with an id, a type id and a name. Several alias properties
 * read and write the same fields, so different bindings can use different names. Id, TypeId,
 * TypeName, Selected and IsEnabled raise PropertyChanged through ObservableObject's Set.
 */
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    public class ProjectTypeModel : ObservableObject
    {

        private int _id;

        public int Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }

        private int _typeId;
        [Required]
        public int TypeId
        {
            get { return _typeId; }
            set { Set(ref _typeId, value); }
        }

        private string _typeName;
        [Required]
        public string TypeName
        {
            get { return _typeName; }
            set { Set(ref _typeName, value); }
        }

        private bool _selected;

        public bool Selected
        {
            get { return _selected; }
            set { Set(ref _selected, value); }
        }


        private bool _isEnabled;

        /// <summary>即 Selected</summary>
        public bool IsSelected
        {
            // Writes pass through Selected's setter, so notification is raised from there, and no
            // separate event is raised for this alias.
            get { return Selected; }
            set { Selected = value; }
        }

        /// <summary>即 Selected</summary>
        public bool IsSeleted
        {
            // A second alias of Selected with the same behaviour as IsSelected.
            get { return Selected; }
            set { Selected = value; }
        }

        /// <summary>即 TypeName</summary>
        public string Name
        {
            get { return TypeName; }
            set { TypeName = value; }
        }

        /// <summary>结构类型按此值归属工程类型（即 TypeId，对应 StructTypeModel.ProjectType）</summary>
        public int StructType
        {
            // Read-only mirror of TypeId: a type with TypeId 3 reports StructType 3.
            get { return TypeId; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value); }
        }
    }
}
