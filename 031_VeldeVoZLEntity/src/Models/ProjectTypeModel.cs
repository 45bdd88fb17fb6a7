using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// Selectable project type entry; every property notifies on change.
    /// </summary>
    public class ProjectTypeModel : ObservableObject
    {

        private int _id;

        public int Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }

        private int _typeId;
        /// <summary>
        /// Required is a validation attribute only; an unset TypeId is still 0.
        /// </summary>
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

    }
}
