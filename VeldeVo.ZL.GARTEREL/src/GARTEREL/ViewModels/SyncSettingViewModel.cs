/*
 * Backs a settings dialog that decides which project tree records are marked for sync. LoadData
 * stores the given node and operation object, then fills SelectTreeNodes with every project tree
 * record and turns the master IsSync flag on if any record already has IsSync set. SaveSetting
 * writes each record's sync flag back through ProjectMge and then sets DialogResultValue to true,
 * while Cancel sets it to false without writing anything. LoadData has to run before SaveSetting,
 * because it supplies _projectOperation and the collection that SaveSetting iterates.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class SyncSettingViewModel : ViewModelBase
    {
        #region 属性
        /// <summary>
        /// Stays null until Cancel or SaveSetting assigns false or true.
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// Master switch: when it is off, SaveSetting ignores the per-record flags.
        /// </summary>
        private bool isSync;

        public ProjectTreeNode _currentNode;

        public ProjectOperation _projectOperation;

        private ObservableCollection<DbProjectProjectTree> selectTreeNodes;

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }
        public bool IsSync
        {
            get { return isSync; }
            set { Set(ref isSync, value); }
        }

        public ObservableCollection<DbProjectProjectTree> SelectTreeNodes
        {
            get { return selectTreeNodes; }
            set { Set(ref selectTreeNodes, value); }
        }

        readonly ICommand _cancelCommand;

        readonly ICommand _saveSettingCommand;

        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
        }

        public ICommand SaveSettingCommand
        {
            get { return _saveSettingCommand; }
        }

        #endregion

        public SyncSettingViewModel()
        {
            _saveSettingCommand = new RelayCommand(SaveSetting);
            _cancelCommand = new RelayCommand(Cancel);
        }

        public void LoadData(ProjectTreeNode currentNode, ProjectOperation projectOperation)
        {
            _currentNode = currentNode;
            _projectOperation = projectOperation;
            InitProjectTree();
        }

        /// <summary>
        /// 生成树
        /// </summary>
        private void InitProjectTree()
        {
            // Reset before scanning, so a reload where no record is synced leaves the master flag
            // off.
            IsSync = false;
            // A fresh collection replaces the one from any earlier load, so reloading does not
            // duplicate entries.
            SelectTreeNodes=new ObservableCollection<DbProjectProjectTree>();
            _projectOperation.ProjectMge.ProjectTreeMge.GetAll().ForEach(item =>
            {
                SelectTreeNodes.Add(item);
                if (item.IsSync)
                {
                    IsSync = true;
                }
            });
        }

        #region 

        /// <summary>
        /// 取消
        /// </summary>
        public void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// 存储
        /// </summary>
        public void SaveSetting()
        {
            // With the master flag off, every record is stored as not synced, whatever its own
            // flag says; the in-memory items keep their values. For example, records flagged true,
            // false, true with IsSync off produce three updates, all false.
            if (IsSync)
            {
                for (int i = 0; i < SelectTreeNodes.Count; i++)
                {
                    _projectOperation.ProjectMge.UpdateProjectTreeIsSync(SelectTreeNodes[i].Id, SelectTreeNodes[i].IsSync);
                }
            }
            else
            {
                for (int i = 0; i < SelectTreeNodes.Count; i++)
                {
                    _projectOperation.ProjectMge.UpdateProjectTreeIsSync(SelectTreeNodes[i].Id, false);
                }
            }
            // Assigned only after every update call has returned, so an exception part way through
            // leaves the result unchanged.
            DialogResultValue = true;
        }
        #endregion
    }
}
