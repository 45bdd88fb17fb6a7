/*
 * A bindable project choice pairing a display name with a string Id. Both setters raise
 * PropertyChanged on every assignment, even when the value is unchanged, and neither checks for
 * null or empty text.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Architecture.Model
{
    public class ProjectSelectDto : ObservableObject {
        private string _projectName;
        private string _id;
        public string ProjectName
        {
            get => _projectName;
            set
            {
                _projectName = value;
                RaisePropertyChanged(() => ProjectName);
            }
        }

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
