/*
 * Drives the project file page. It holds the folder being shown, a browser-style back and forward
 * history, and the enabled state of the toolbar buttons. LoadData builds a root OrdinaryDictionary
 * for ProjectId, and OpenDic moves into a folder and loads it. BackDid and AheadDic swap folders
 * between the two history stacks without reloading them. Assigning CurrentDictionary or
 * SelectedFile recomputes the button flags from the node type, the search flag and the current
 * user's power. TotalCount relays the folder's child count, and the display mode is kept in the
 * global client config.
 */
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VeldeVo.CloudClient.ViewModel
{
    public class PEngManagementViewModel : DependencyObject, INotifyPropertyChanged
    {
        public delegate void ItemSourceChangeHandle();
        /// <summary>
        /// Raised on every TotalCount assignment, whether or not the count changed.
        /// </summary>
        public event ItemSourceChangeHandle ItemSourceChangeEvent;

        public Guid ProjectId { get; set; }

        private string _ProjectName;

        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; OnPropertyChanged(nameof(ProjectName)); }
        }
        private OrdinaryDictionary _currentDictionary;
        public OrdinaryDictionary CurrentDictionary
        {
            get { return _currentDictionary; }
            // The value must not be null, because the setter subscribes to it and reads its node
            // type. The history flags and the CurrentDictionary notification go out first. A
            // handler then resets TotalCount to the folder's child count on any of its property
            // changes.
            set
            {

                _currentDictionary = value;
                refreshNavigateFoldEnable();
                OnPropertyChanged(nameof(CurrentDictionary));

                _currentDictionary.PropertyChanged += (o, e) =>
                {
                    TotalCount = _currentDictionary.Children.Count();
                };
                TotalCount = _currentDictionary.ChildrenCount;
                // Upload and refresh start enabled; sub project folders then disable upload, and
                // search result folders disable both.
                UpLoadEnable = true;
                Refreshenable = true;
                if (CurrentDictionary.NodeType == (int)BaseModel.NodeType.EngDictionary)
                {
                    UpLoadEnable = false;

                }

                if (CurrentDictionary.IsSearchResultDic)
                {
                    UpLoadEnable = false;
                    Refreshenable = false;
                }
            }
        }
        /// <summary>
        /// Back history: the folders left behind, with the most recent on top.
        /// </summary>
        public Stack<OrdinaryDictionary> LeftDicStack = new Stack<OrdinaryDictionary>();
        /// <summary>
        /// Forward history, filled by BackDid and emptied whenever a folder is opened.
        /// </summary>
        public Stack<OrdinaryDictionary> RightDicStack = new Stack<OrdinaryDictionary>();

        public void OpenDic(OrdinaryDictionary dic)
        {
            // Opening the folder already shown adds no history entry and does not reload it.
            if (CurrentDictionary != dic)
            {
                LeftDicStack.Push(CurrentDictionary);
                CurrentDictionary = dic;
                // Search result folders keep the children Search put into them instead of loading
                // from the server.
                if (!dic.IsSearchResultDic)
                    dic.LoadData();
            }
            // Forward history is dropped on every open, as in a browser. The flags are refreshed
            // again because the setter refreshed them before this clear.
            RightDicStack.Clear();
            refreshNavigateFoldEnable();
        }
        public void AheadDic()
        {

            if (RightDicStack.Any())
            {
                // Skips the push when the current folder already sits on top of the back stack, so
                // it is not listed twice. Example: back [A], current B, forward [C] becomes back
                // [A, B], current C, forward empty.
                if (LeftDicStack.Any() && LeftDicStack.Peek() == CurrentDictionary)
                {

                }
                else
                {
                    LeftDicStack.Push(CurrentDictionary);
                }

                CurrentDictionary = RightDicStack.Pop();
                refreshNavigateFoldEnable();
            }
            // The search text is cleared even when there was nothing to go forward to.
            SearchValue = "";
        }
        public void BackDid()
        {
            // Mirror of AheadDic: the current folder moves to the forward stack, and the folder
            // returned to shows the children it already had, because LoadData is not called.
            if (LeftDicStack.Any())
            {
                RightDicStack.Push(CurrentDictionary);
                CurrentDictionary = LeftDicStack.Pop();
                refreshNavigateFoldEnable();
            }
            SearchValue = "";
        }

        private OrdinaryDictionary _rootDictionary;

        public OrdinaryDictionary RootDictionary
        {
            get { return _rootDictionary; }
            set { _rootDictionary = value; }
        }

        private string _searchValue;

        public string SearchValue
        {
            get { return _searchValue; }
            set
            {
                _searchValue = value;
                OnPropertyChanged(nameof(SearchValue));
            }
        }
        readonly DelegateCommand fetchMoreDataCommand;


        public PEngManagementViewModel()
        {

            // AppID 0 is the value OrdinaryDictionary.LoadData treats as the list of discipline
            // folders.
            RootDictionary = new OrdinaryDictionary()
            {
                AppID = 0,
                NodeName = "根目录"
            };
            // Runs before any ProjectId can be assigned, so Guid.Empty is stored here; LoadData
            // creates the folder actually shown once ProjectId is set.
            RootDictionary.ProjectID = ProjectId;

            //请求树界面级联
            GlobalClientObject.CloudClientConfig.fileViewModelChangeEvent += new ClientConfigHelper.fileViewModelHandler(NotifyUpdateFileViewModel);
        }

        #region 操作按钮
        /// <summary>
        /// 上传
        /// </summary>
        private bool _uploadenalble = true;
        public bool UpLoadEnable
        {
            get { return _uploadenalble; }
            set { _uploadenalble = value; OnPropertyChanged(nameof(UpLoadEnable)); }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private bool _Refreshenable = true;
        public bool Refreshenable
        {
            get { return _Refreshenable; }
            set { _Refreshenable = value; OnPropertyChanged(nameof(Refreshenable)); }
        }

        /// <summary>
        /// 下载
        /// </summary>
        private bool _downloadenalble = false;
        public bool DownLoadEnable
        {
            get { return _downloadenalble; }
            set { _downloadenalble = value; OnPropertyChanged(nameof(DownLoadEnable)); }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private bool _deleteenalble = false;
        public bool DeleteEnable
        {
            get { return _deleteenalble; }
            set { _deleteenalble = value; OnPropertyChanged(nameof(DeleteEnable)); }
        }

        /// <summary>
        /// 历史管理
        /// </summary>
        private bool _historyenable = false;
        public bool HistoryEnable
        {
            get { return _historyenable; }
            set { _historyenable = value; OnPropertyChanged(nameof(HistoryEnable)); }
        }

        /// <summary>
        /// 锁定
        /// </summary>
        private bool _lockenable = false;
        public bool LockEnable
        {
            get { return _lockenable; }
            set { _lockenable = value; OnPropertyChanged(nameof(LockEnable)); }
        }

        /// <summary>
        /// 锁定
        /// </summary>
        private string _locktext = "锁定";
        public string LockText
        {
            get { return _locktext; }
            set { _locktext = value; OnPropertyChanged(nameof(LockText)); }
        }

        #endregion

        #region 是否显示专业目录

        /// <summary>
        /// Returns false for a null power. Project managers and super admins see every discipline,
        /// while each other manager flag grants exactly one application id. For example,
        /// isCadTjslManager alone gives true for appid 3 but false for appid 115.
        /// </summary>
        public static bool HasProfessional_initialization(mUserPower Power, int? appid)
        {
            if (Power == null)
                return false;

            var types = GlobalClientObject.SubProjectConfig.AllowUploadSubProjectType.Split('|');
            // The checks use neither i nor code, so the first pass decides the result. They are
            // reached only when the config splits into more than two entries; otherwise the method
            // returns false for every user.
            for (int i = 2; i < types.Length; i += 2)
            {
                var code = types[i + 1].Trim().ToLower();
                if (Power.isProjectManager || Power.isProjectSuperAdmin)
                    return true;
                else if (Power.isBimSgChManager && appid == 299)
                    return true;
                else if (Power.isCadTjslManager && appid == 3)
                    return true;
                else if (Power.isCadAzslManager && appid == 115)
                    return true;
                else if (Power.isBim5DSgManager && appid == 123)
                    return true;
                else if (Power.isBim5DZxManager && appid == 128)
                    return true;
                else if (Power.isBimJsjManager && appid == 295)
                    return true;
                else if (Power.isBimMbManager && appid == 294)
                    return true;
                else if (Power.isRevitAzslManager && appid == 122)
                    return true;
                else if (Power.isBimPmcManager && appid == 349)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The current user's power, read from the global session on each access.
        /// </summary>
        public mUserPower Power
        {
            get { return GlobalClientObject.Session.CurrentLoginUser.UserPower; }
        }
        #endregion

        private SubProjectViewModel _selectedFile;

        public SubProjectViewModel SelectedFile
        {
            get { return _selectedFile; }
            set
            {
                _selectedFile = value;
                // With nothing selected, every item action is disabled.
                if (SelectedFile == null)
                {
                    DownLoadEnable = false;
                    HistoryEnable = false;
                    LockEnable = false;
                    DeleteEnable = false;
                }
                else if (SelectedFile.NodeType == (int)BaseModel.NodeType.SubProject || SelectedFile.NodeType == (int)BaseModel.NodeType.EngDictionary)
                {
                    // Download and history are allowed for any sub project or sub project folder.
                    // Lock and delete are allowed only for a project manager, a super admin or the
                    // user who added the sub project.
                    DownLoadEnable = true;
                    HistoryEnable = true;
                    LockEnable = false;
                    DeleteEnable = false;
                    if (Power.isProjectManager || Power.isProjectSuperAdmin)
                    {
                        LockEnable = true;
                        DeleteEnable = true;
                    }
                    if (SelectedFile.RealSubProjectViewModel.AddUserID == Power.UserId)
                    {
                        LockEnable = true;
                        DeleteEnable = true;
                    }
                    // The button offers unlocking for any lock state other than 0, including null.
                    if (SelectedFile.RealSubProjectViewModel?.LockState == 0)
                        LockText = "锁定";
                    else
                        LockText = "解锁";
                }
                // Other node types, such as plain folders, leave the item flags as they were.
                // Upload is recomputed for every selection and is off inside a search result.
                UpLoadEnable = true;
                if (CurrentDictionary.IsSearchResultDic)
                    UpLoadEnable = false;
            }
        }

        private int? _totalCount;

        public int? TotalCount
        {
            get { return _totalCount; }
            set
            {
                _totalCount = value;
                OnPropertyChanged(nameof(TotalCount));
                ItemSourceChangeEvent?.Invoke();
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            // Reloads the shown folder; inside an EngDictionary this does nothing, because its
            // LoadData is empty.
            if (CurrentDictionary != null)
                CurrentDictionary.LoadData();
        }

        /// <summary>
        /// 载入一级目录
        /// </summary>
        public void LoadData()
        {
            // With a project, a fresh root with ProjectID set becomes the current folder, its
            // discipline list is loaded and both histories are dropped. RootDictionary itself is
            // not replaced in this branch.
            if (ProjectId != Guid.Empty)
            {

                CurrentDictionary = new OrdinaryDictionary()
                {
                    AppID = 0,
                    NodeName = "根目录",
                    ProjectID = ProjectId,
                };
                CurrentDictionary.LoadData();
                LeftDicStack.Clear();
                RightDicStack.Clear();
                refreshNavigateFoldEnable();
            }
            else
            {
                // Without a project, an empty folder with no AppID becomes both root and current,
                // and its children are not loaded.
                RootDictionary = new OrdinaryDictionary();
                CurrentDictionary = RootDictionary;
                LeftDicStack.Clear();
                RightDicStack.Clear();
                refreshNavigateFoldEnable();
            }


        }
        public bool leftfoldEnable { get; set; }
        public bool rightfoldEnable { get; set; }
        /// <summary>
        /// Both flags are plain auto properties, so their change notifications are raised here
        /// after they are recomputed from the stack counts.
        /// </summary>
        public void refreshNavigateFoldEnable()
        {
            if (LeftDicStack.Count > 0)
            {
                leftfoldEnable = true;
            }
            else
            {
                leftfoldEnable = false;
            }
            if (RightDicStack.Count > 0)
            {
                rightfoldEnable = true;
            }
            else
            {
                rightfoldEnable = false;
            }
            OnPropertyChanged(nameof(leftfoldEnable));
            OnPropertyChanged(nameof(rightfoldEnable));
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this,
                new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region 请求树界面级联
        //请求树界面级联
        public System.Windows.Input.ICommand FetchMoreDataCommand
        {
            get { return fetchMoreDataCommand; }
        }
        #endregion

        #region 文件管理显示方式

        /// <summary>
        /// 文件管理显示方式
        /// </summary>
        public string fileViewModel
        {
            get { return GlobalClientObject.CloudClientConfig.FileViewModel; }
            // Null assignments are ignored; any other value is stored in the global client config
            // before the change is raised.
            set
            {
                if (value == null)
                    return;
                GlobalClientObject.CloudClientConfig.FileViewModel = value;
                OnPropertyChanged(nameof(fileViewModel));
            }
        }
        /// <summary>
        /// Handler for the config change event subscribed in the constructor. It ignores its
        /// argument, and the binding re-reads the config value.
        /// </summary>
        private void NotifyUpdateFileViewModel(string Model)
        {
            OnPropertyChanged(nameof(fileViewModel));
        }

        #endregion
    }
}
