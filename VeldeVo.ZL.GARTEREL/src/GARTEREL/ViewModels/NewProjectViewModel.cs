/*
 * Backs a dialog for creating new projects and choosing which existing project, if any, supplies
 * their data. Assigning AllProjects fills Projects with the items whose TypeId is 2 and picks a
 * default source. If there are any, the source becomes Project and the first of them is selected.
 * If there are none, the source becomes LastMainProject and the first item whose TypeId is 1 is
 * selected. The confirm command sets DialogResultValue to true only after CheckParams passes,
 * while cancel always sets it to false.
 */
using DevExpress.Xpf.CodeView;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class NewProjectViewModel : ViewModelBase
    {
        private List<ProjectTreeModel> _allProjects;
        private ObservableCollection<ProjectTreeModel> _projects;
        private ProjectTreeModel _selectedProjectTreeModel;
        private DataSourceType _dataSourceType;
        private ObservableCollection<string> _newProjects;
        private bool? _dialogResult;
        private ICommand _dialogResultTrueCommand;
        private ICommand _dialogResultFalseCommand;
        private string _hintCopyFromMainProject;
        private string _hintCopyFromProject;

        /// <summary>
        /// Passes only when at least one new project name exists, and a source project is selected
        /// unless DataSourceType is None. A LastMainProject source with no TypeId 1 item leaves the
        /// selection null, so the check fails.
        /// </summary>
        private bool CheckParams()
        {
            if (_newProjects == null || _newProjects.Count == 0)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, ComResources.NotInputNewProject);
                return false;
            }
            if (_selectedProjectTreeModel == null && _dataSourceType != DataSourceType.None)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, ComResources.NotSelectProject);
                return false;
            }
            return true;
        }

        private void DialogResultTrueClick()
        {
            // On a failed check, DialogResultValue keeps its previous value.
            if (CheckParams())
                DialogResultValue = true;
        }

        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        private void CreateCommands()
        {
            _dialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            _dialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        /// <summary>
        /// XAML creates the view model through this constructor, with the default hint texts.
        /// </summary>
        public NewProjectViewModel() : this("复制项目信息及表格") { }

        public NewProjectViewModel(string hintCopyFromMainProject = "复制项目信息及表格", string hintCopyFromProject = "单位信息及表格")
        {
            HintCopyFromMainProject = hintCopyFromMainProject;
            HintCopyFromProject = hintCopyFromProject;
            // Created here because the AllProjects setter clears and refills this same collection
            // instead of replacing it.
            _projects = new ObservableCollection<ProjectTreeModel>();
            // Starting at None means CheckParams asks for no source selection until AllProjects is
            // assigned.
            _dataSourceType = DataSourceType.None;
            CreateCommands();
        }
        public ObservableCollection<ProjectTreeModel> Projects
        {
            get { return _projects; }
            set { Set(() => Projects, ref _projects, value); }
        }

        public DataSourceType DataSourceType
        {
            get { return _dataSourceType; }
            set
            {
                Set(() => DataSourceType, ref _dataSourceType, value);
                // Runs after the new value is stored, so the main project is chosen only when the
                // new type is LastMainProject. Other types keep the current selection.
                SetMainProjectOption();
            }
        }

        public ProjectTreeModel SelectedProjectTreeModel
        {
            get { return _selectedProjectTreeModel; }
            set { Set(() => SelectedProjectTreeModel, ref _selectedProjectTreeModel, value); }
        }

        public List<ProjectTreeModel> AllProjects
        {
            get
            {
                return _allProjects;
            }
            set
            {
                // The value must not be null, because the Where call below reads it directly.
                _allProjects = value;
                _projects.Clear();
                // For example, items with TypeId values 1, 2 and 2 leave two entries in Projects,
                // so the Project branch runs next.
                _projects.AddRange(_allProjects.Where(m => m.TypeId == 2).ToArray());
                SetProjectSelectOption();
            }
        }

        private void SetProjectSelectOption()
        {
            if (_projects.Count > 0)
            {
                DataSourceType = DataSourceType.Project;
                SetProjectOption();
            }
            else
            {
                DataSourceType = DataSourceType.LastMainProject;
                SetMainProjectOption();
            }
        }

        private void SetProjectOption()
        {
            if (DataSourceType == DataSourceType.Project && _projects != null)
            {
                SelectedProjectTreeModel = _projects.FirstOrDefault();
            }
        }

        private void SetMainProjectOption()
        {
            if (DataSourceType == DataSourceType.LastMainProject && _allProjects != null)
            {
                // The selection becomes null when no item has TypeId 1.
                SelectedProjectTreeModel = _allProjects.FirstOrDefault(m => m.TypeId == 1);
            }
        }

        public ObservableCollection<string> NewProjects
        {
            get { return _newProjects; }
            set { Set(() => NewProjects, ref _newProjects, value); }
        }

        /// <summary>
        /// This property and HintCopyFromProject raise no change notification, unlike the other
        /// bound properties.
        /// </summary>
        public string HintCopyFromMainProject
        {
            get { return _hintCopyFromMainProject; }
            set { _hintCopyFromMainProject = value; }
        }

        public string HintCopyFromProject
        {
            get { return _hintCopyFromProject; }
            set { _hintCopyFromProject = value; }
        }

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(() => DialogResultValue, ref _dialogResult, value); }
        }

        public ICommand DialogResultTrueCommand
        {
            get
            {
                return _dialogResultTrueCommand;
            }
        }

        public ICommand DialogResultFalseCommand
        {
            get
            {
                return _dialogResultFalseCommand;
            }
        }
    }
}
