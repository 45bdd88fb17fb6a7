/*
 * Backs a dialog for adding new sub-projects under a chosen parent project. Assigning AllProjects
 * splits the incoming list by type into the Projects and SubProjects collections, restores which
 * parent is preselected, and then picks a data source type and a source item to copy from. The
 * view's commands are routed through this class: the select-parent command keeps a single parent
 * marked, and the confirm command runs validation before it sets DialogResultValue to true. A data
 * template selector in the same file picks one of two templates depending on whether a sub-project
 * collection has items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.CodeView;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class NewSubProjectViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Holds the full flat list from the last AllProjects assignment. Projects and SubProjects
        /// are filtered copies rebuilt from it, and SetParentProject and SetMainProjectOption
        /// search it directly.
        /// </summary>
        private List<ProjectTreeModel> _allProjects;
        private ObservableCollection<ProjectTreeModel> _projects;
        private ObservableCollection<ProjectTreeModel> _subProjects;
        private ProjectTreeModel _parentProject;
        /// <summary>
        /// Stays null until NewSubProjects is assigned, because the constructor does not create it.
        /// CheckParams treats null the same as an empty list.
        /// </summary>
        private ObservableCollection<string> _newSubProjects;
        private ProjectTreeModel _selectedProjectModel;
        private ProjectTreeModel _selectedSubProjectModel;
        private DataSourceType _dataSourceType;

        private bool? _dialogResult;

        //对话框窗口的返回值

        private ICommand _dialogResultTrueCommand;

        private ICommand _dialogResultFalseCommand;
        private ICommand _selectParentProjectCommand;
        private string _hintCopyFromMainProject;
        private string _hintCopyFromProject;
        private string _hintCopyFromCldProject;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Runs three checks in order and stops at the first failure, showing one warning box and
        /// returning false. It returns true only when new names exist, a source item that matches
        /// the data source type is chosen, and a parent is set.
        /// </summary>
        private bool CheckParams()
        {
            if (_newSubProjects == null || _newSubProjects.Count == 0)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请添加项目后再点<添加>按钮确定!");
                return false;
            }
            // The source that is required depends on the data source type: Project and MainProject
            // need SelectedProjectModel, and SubProject needs SelectedSubProjectModel. For
            // example, with SubProject chosen and only SelectedProjectModel set, this check fails.
            if ((SelectedProjectModel == null && (_dataSourceType == DataSourceType.Project || _dataSourceType == DataSourceType.MainProject))
                || (SelectedSubProjectModel == null && _dataSourceType == DataSourceType.SubProject))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择一个单位后再点<添加>按钮确定!");
                return false;
            }
            if (_parentProject == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择项目后再点<添加>按钮确定!");
                return false;
            }
            return true;
        }

        private void DialogResultTrueClick()
        {
            // When validation fails, DialogResultValue is left as it was, so a failed confirm
            // never reports true.
            if (CheckParams())
            {
                DialogResultValue = true;
            }
        }

        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        private void ParentProjectSelected(ProjectTreeModel project)
        {
            ParentProject = project;

            // Clears Selected on every other entry in Projects so that only the chosen parent
            // stays marked. Entries are matched by Id, not by reference.
            _projects.Where(m => m.Id != project.Id).ForEach(x => x.Selected = false);
        }

        private void CreateCommands()
        {
            // The commands are built once here and exposed through getter-only properties, so
            // bindings always see the same instances.
            _dialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            _dialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
             _selectParentProjectCommand = new RelayCommand<ProjectTreeModel>(ParentProjectSelected);
        }
        #endregion Methods

        /// <summary>
        /// XAML creates the view model through this constructor, with the default hint texts.
        /// </summary>
        public NewSubProjectViewModel() : this("复制项目信息及表格") { }

        public NewSubProjectViewModel(string hintCopyFromMainProject = "复制项目信息及表格",string hintCopyFromProject="单位信息及表格", string hintCopyFromCldProject = "子单位信息及表格")
        {
            HintCopyFromMainProject = hintCopyFromMainProject;
            HintCopyFromProject = hintCopyFromProject;
            HintCopyFromCldProject = hintCopyFromCldProject;

            // Starts at the enum's default value. SetProjectSelectOption replaces it once
            // AllProjects is assigned.
            _dataSourceType = default(DataSourceType);
            _projects = new ObservableCollection<ProjectTreeModel>();
            _subProjects = new ObservableCollection<ProjectTreeModel>();

            CreateCommands();
        }

        #region Properties

        public ObservableCollection<ProjectTreeModel> Projects
        {
            get { return _projects; }
            set { Set(ref _projects, value); }
        }

        public ProjectTreeModel ParentProject
        {
            get { return _parentProject; }
            set { Set(ref _parentProject, value); }
        }

        //待添加项目列表
        public ObservableCollection<string> NewSubProjects
        {
            get { return _newSubProjects; }
            set { Set(ref _newSubProjects, value); }
        }

        public ProjectTreeModel SelectedProjectModel
        {
            get { return _selectedProjectModel; }
            set { Set(ref _selectedProjectModel, value); }
        }

        public ProjectTreeModel SelectedSubProjectModel
        {
            get { return _selectedSubProjectModel; }
            set { Set(ref _selectedSubProjectModel, value); }
        }

        public ObservableCollection<ProjectTreeModel> SubProjects
        {
            get { return _subProjects; }
            set { Set(ref _subProjects, value); }
        }

        /// <summary>
        /// 对话框界面的返回值
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        public ICommand DialogResultTrueCommand
        {
            get { return _dialogResultTrueCommand; }
        }

        public ICommand DialogResultFalseCommand
        {
            get { return _dialogResultFalseCommand; }
        }

        public DataSourceType DataSourceType
        {
            get { return _dataSourceType; }
            set
            {
                // SetMainProjectOption runs on every assignment, even when Set reports no change.
                // Choosing MainProject therefore always resets SelectedProjectModel to the first
                // Desktop-type entry, or to null if there is none.
                Set(ref _dataSourceType, value);
                SetMainProjectOption();
            }
        }

        public ICommand SelectParentProjectCommand
        {
            get { return _selectParentProjectCommand; }
        }

        public List<ProjectTreeModel> AllProjects
        {
            get { return _allProjects; }
            set
            {
                _allProjects = value;
                // The existing collections are cleared and refilled in place rather than replaced,
                // so views already bound to them keep the same instance. Projects takes the
                // ProjectBook-type entries and SubProjects takes the Project-type entries, each
                // ordered by OrderId.
                _projects.Clear();
                _projects.AddRange(_allProjects.Where(m => m.TypeId == (int)ProjectType.ProjectBook).OrderBy(m => m.OrderId)
                    .ToArray());
                _subProjects.Clear();
                _subProjects.AddRange(_allProjects.Where(m => m.TypeId == (int)ProjectType.Project).OrderBy(m => m.OrderId)
                    .ToArray());
                // The parent selection is restored first, and only then are the data source type
                // and source item given their defaults.
                SetParentProject();
                SetProjectSelectOption();
            }
        }

        /// <summary>
        /// Prefers an entry in Projects that is already marked Selected. Failing that, it takes the
        /// first selected entry anywhere in the full list and uses the entry whose NodeId equals
        /// that entry's ParentId. If a parent is found, it is marked Selected and passed to
        /// ParentProjectSelected, which sets ParentProject and clears the other marks.
        /// </summary>
        private void SetParentProject()
        {
            var selectDesk = _projects.FirstOrDefault(x => x.Selected);
            if (selectDesk == null)
            {
                var child = _allProjects.FirstOrDefault(x => x.Selected);
                if (child != null)
                {
                    selectDesk = _allProjects.FirstOrDefault(x => x.NodeId == child.ParentId);
                }
            }
            if (selectDesk != null)
            {
                selectDesk.Selected = true;
                ParentProjectSelected(selectDesk);
            }
        }

        /// <summary>
        /// Picks defaults in priority order. With, say, two Project-type entries, the type becomes
        /// SubProject, the first of them is selected, and the method returns early. With none of
        /// those, three ProjectBook entries and no current SelectedProjectModel, the type becomes
        /// Project and the first ProjectBook is selected. If SelectedProjectModel is still null
        /// after that, the type falls back to MainProject.
        /// </summary>
        private void SetProjectSelectOption()
        {
            if (_allProjects != null)
            {
                if (_subProjects != null && _subProjects.Count > 0)
                {
                    DataSourceType = DataSourceType.SubProject;
                    SelectedSubProjectModel = _subProjects.FirstOrDefault();
                    return;
                }
                else if (SelectedProjectModel == null)
                {
                    if (_projects != null && _projects.Count > 0)
                    {
                        DataSourceType = DataSourceType.Project;
                        SelectedProjectModel = _projects.FirstOrDefault();
                    }
                }

                if (SelectedProjectModel == null)
                {
                    DataSourceType = DataSourceType.MainProject;
                    SetMainProjectOption();
                }


            }
        }

        private void SetMainProjectOption()
        {
           
            if (DataSourceType == DataSourceType.MainProject && _allProjects != null)
            {
                // Acts only in MainProject mode. FirstOrDefault yields null when the list has no
                // Desktop-type entry, and CheckParams later rejects that.
                SelectedProjectModel = _allProjects.FirstOrDefault(m=>m.TypeId==(int)ProjectType.Desktop);
            }
        }

        /// <summary>
        /// The three hint properties assign their fields directly instead of calling Set, so later
        /// changes raise no property-changed notification.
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

        public string HintCopyFromCldProject
        {
            get { return _hintCopyFromCldProject; }
            set { _hintCopyFromCldProject = value; }
        }

        #endregion Properties
    }

    public class SubProjectSourceDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NoneSubProjectTemplate { get; set; }

        public DataTemplate HaveSubProjectTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The as-cast yields null for a null item or any other type, and that case falls
            // through to NoneSubProjectTemplate. Only a non-empty ProjectTreeModel collection gets
            // HaveSubProjectTemplate.
            ObservableCollection<ProjectTreeModel> subProjects = item as ObservableCollection<ProjectTreeModel>;

            if (subProjects != null)
            {
                if (subProjects.Count > 0)
                {
                    return HaveSubProjectTemplate;
                }

                return NoneSubProjectTemplate;
            }

            return NoneSubProjectTemplate;
        }
    }
}
