/*
 * Carries a part's id and name alongside project, CldPro, section, subsection, subentry and
 * subentry part ids and names, plus capacity text, a search Guid and an index, all as bindable
 * properties. Every setter goes through MvvmLight's Set. Set compares the new value with the
 * stored one and only writes the field and raises PropertyChanged when they differ.
 */
using System;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class Part : ObservableObject
    {
        private string _projectId;
        private string _projectName;
        private string _cldProId;
        private string _cldProName;
        private string _sectionId;
        private string _subSectionId;
        private string _subentryId;
        private string _subentryPartId;
        private string _partId;
        private string _sectionName;
        private string _subSectionName;
        private string _subentryName;
        private string _subentryPartName;
        private string _partName;
        private string _capacity;
        private string _capacityJson;
        private Guid _searchId;
        private int _index;

        public string SectionId
        {
            get => _sectionId;
            // Set uses the default equality comparer, so strings compare by content: assigning "A"
            // when the field already holds "A" returns false and raises nothing, while going from
            // null to "A" raises one PropertyChanged for SectionId.
            set => Set(ref _sectionId, value);
        }

        public string SubSectionId
        {
            get => _subSectionId;
            set => Set(ref _subSectionId, value);
        }

        public string SubentryId
        {
            get => _subentryId;
            set => Set(ref _subentryId, value);
        }

        public string SubentryPartId
        {
            get => _subentryPartId;
            set => Set(ref _subentryPartId, value);
        }

        public string PartId
        {
            get => _partId;
            set => Set(ref _partId, value);
        }

        public string SectionName
        {
            get => _sectionName;
            set => Set(ref _sectionName, value);
        }

        public string SubSectionName
        {
            get => _subSectionName;
            set => Set(ref _subSectionName, value);
        }

        public string SubentryName
        {
            get => _subentryName;
            set => Set(ref _subentryName, value);
        }

        public string SubentryPartName
        {
            get => _subentryPartName;
            set => Set(ref _subentryPartName, value);
        }

        public string PartName
        {
            get => _partName;
            set => Set(ref _partName, value);
        }

        public string Capacity
        {
            get => _capacity;
            set => Set(ref _capacity, value);
        }

        public string CapacityJson
        {
            get => _capacityJson;
            // CapacityJson is kept as raw text beside Capacity; this class neither parses it nor
            // checks that it is JSON.
            set => Set(ref _capacityJson, value);
        }

        public string ProjectId
        {
            get => _projectId;
            set => Set(ref _projectId, value);
        }

        public string CldProId
        {
            get => _cldProId;
            set => Set(ref _cldProId, value);
        }

        public string ProjectName
        {
            get => _projectName;
            set => Set(ref _projectName, value);
        }

        public string CldProName
        {
            get => _cldProName;
            set => Set(ref _cldProName, value);
        }

        public Guid SearchId
        {
            get => _searchId;
            // Guid is a value type, so SearchId is Guid.Empty until set and compares by value;
            // assigning Guid.Empty first raises no event.
            set => Set(ref _searchId, value);
        }

        public int Index
        {
            get => _index;
            // Index is an int starting at 0, so setting 0 on a new Part raises no PropertyChanged.
            set => Set(ref _index, value);
        }
    }
}
