/*
 * Bindable data for one part row, built on MvvmLight's ObservableObject. Each setter first stores
 * the value in its backing field and then raises PropertyChanged, so bound views read the new
 * value. The event fires even when the assigned value equals the current one.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class PartViewDto : ObservableObject
    {
        private string _id;
        private bool _isSelected;
        private string _architectureId;
        private string _partName;
        private int _orderId;
        private string _capacity;
        private string _capacityNote;
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                // The lambda lets MvvmLight take the property name from the expression, so
                // renaming the property keeps the notification name in step.
                RaisePropertyChanged(() => Id);
            }
        }
        public string ArchitectureId
        {
            get { return _architectureId; }
            set
            {
                _architectureId = value;
                RaisePropertyChanged(() => ArchitectureId);
            }
        }
        public string PartName
        {
            get { return _partName; }
            set
            {
                _partName = value;
                RaisePropertyChanged(() => PartName);
            }
        }
        /// <summary>
        /// A new instance starts at the int default of 0 until a value is set.
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set
            {
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
            }
        }
        /// <summary>
        /// The value is kept as text, so no parsing or range check happens here.
        /// </summary>
        public string Capacity
        {
            get { return _capacity; }
            set
            {
                _capacity = value;
                RaisePropertyChanged(() => Capacity);
            }
        }
        public string CapacityNote
        {
            get { return _capacityNote; }
            set
            {
                _capacityNote = value;
                RaisePropertyChanged(() => CapacityNote);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
