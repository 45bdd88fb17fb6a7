/*
 * Two option types extend NodeTypeSelectDto in a chain. SubSectionClassifySelectDto adds a group
 * number and name, and SubentryCollectSelectDto adds a second number and name on top, so it
 * carries all three levels of fields. Their setters raise PropertyChanged through the inherited
 * ObservableObject on every assignment.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class SubSectionClassifySelectDto : NodeTypeSelectDto
    {
        private int _groupSectionClassify;
        private string _groupName;
        public int GroupSectionClassify
        {
            get => _groupSectionClassify;
            set
            {
                _groupSectionClassify = value;
                RaisePropertyChanged(() => GroupSectionClassify);
            }
        }

        public string GroupName
        {
            get => _groupName;
            set
            {
                _groupName = value;
                RaisePropertyChanged(() => GroupName);
            }
        }
    }

    /// <summary>
    /// Inherits both the node fields and the section group fields, so one object raises changes for
    /// any of them on the same PropertyChanged event.
    /// </summary>
    public class SubentryCollectSelectDto : SubSectionClassifySelectDto
    {
        private int _groupSubSectionClassify;
        private string _subSectiongroupName;

        public int GroupSubSectionClassify
        {
            get => _groupSubSectionClassify;
            set
            {
                _groupSubSectionClassify = value;
                RaisePropertyChanged(() => GroupSubSectionClassify);
            }
        }

        public string SubSectiongroupName
        {
            get => _subSectiongroupName;
            set
            {
                _subSectiongroupName = value;
                RaisePropertyChanged(() => SubSectiongroupName);
            }
        }
    }
}
