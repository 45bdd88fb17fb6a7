/*
 * Backs the first step of creating a project. It loads area and speciality lists from the cloud
 * template service. Whenever both an area and a speciality are selected, it rebuilds the template
 * pack list from cloud entries merged with local template database files, or from local files
 * alone when the cloud gives nothing and there is no network. Each pack row carries its download
 * state, local file path and authorization, and the user can preview, view history or queue a
 * download. Next opens a reused project editor window with the selected packs. After Register,
 * download messages update a row once its file has been copied into place.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.Objects;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.Entity.Entities;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;
using Guid = System.Guid;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Implements IMessageRegistor so download progress messages reach RefreshCloudTemplateList
    /// only between Register and Unregister.
    /// </summary>
    public class NewProjectStepOneViewModel : PMBaseViewModel, IMessageRegistor
    {
        private ObservableCollection<AuthoritativePackModel> _currentPacks;

        private ObservableCollection<AreaModel> _areas;
        private ObservableCollection<SpecModel> _specs;
        private AreaModel _selectedArea;
        private SpecModel _selectedSpec;
        private PackFileModel _selectedPack;
        private ObservableCollection<AuthoritativePackModel> _authoritativePackModels;
        private ProjectGeneralEditorView _nextView;
        /// <summary>
        /// Bound to the area popup; a double click on an area closes it by setting this false.
        /// </summary>
        private bool _areaPopup;
        private bool? _dialogResult;
        private Visibility _visibility;
        private ICommand _previewPackCommand;
        private ICommand _nextCommand;
        private ICommand _dialogResultFalseCommand;
        private ICommand _getPackHistoryViewCommand;
        private ICommand _downLoadFunctionCommand;
        /// <summary>
        /// Anchor window for placing the preview and history windows beside it; when null,
        /// WindowsLoadManager.CurrentWindow is passed as owner and no repositioning happens.
        /// </summary>
        public Window View;
        /// <summary>
        /// Packs whose PackGuid appears here are removed from AuthoritativePackModels by
        /// RemoveRelativeTempaltes, both on Init and after every rebind.
        /// </summary>
        public List<DbProjectTemplatePacks> relativeTempaltes = null;

        private TemplateSelectMode _templateSelectMode = TemplateSelectMode.TsmSingle;

        /// <summary>
        /// 获取选择的模板文件列表
        /// </summary>
        /// <returns></returns>
        public List<AuthoritativePackModel> GetSelectPacks()
        {
            // Assumes AuthoritativePackModels is not null; CheckParams checks that before its own
            // call, but NextClick calls this again after CheckParams has passed.
            return AuthoritativePackModels.Where(m => m.Selected).ToList();
        }

        public NewProjectStepOneViewModel()
        {
            // Commands are created first so the view's bindings exist even if loading the lists
            // below throws.
            CreateCommand();
            // The wait indicator stays on until the Loaded command or Init turns it off.
            WaitFormVisibility = true;

            try
            {
                // Specs is filled before Areas is selected. Assigning SelectedArea while
                // SelectedSpec is still null makes BindPackModels do nothing, so the pack list is
                // loaded once, when SelectedSpec is assigned.
                Specs = GetSpecFoldersByRoot();
                Areas = GetAreaFoldersByRoot();

                SelectedArea = Areas?.FirstOrDefault();
                SelectedSpec = Specs?.FirstOrDefault();

                IsLoadCloudTemplateByCache = true;

            }
            catch (ModuleException exp)
            {
                // The other-user-login case is recognised only by the exception message equalling
                // the error code's string form. Any other ModuleException message is shown as is.
                if (exp.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, "相同用户不能在其他地方登录");
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, exp.Message);
                }
            }

        }

        private void CreateCommand()
        {
            MouseDoubleClick = new RelayCommand<AreaModel>(OnMouseDoubleClick);
            _nextCommand = new RelayCommand(NextClick);
            _dialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
            _previewPackCommand = new RelayCommand<AuthoritativePackModel>(PreViewPack);
            _loadedCommand = new RelayCommand(Loaded);
            _getPackHistoryViewCommand = new RelayCommand<AuthoritativePackModel>(DoGetPackHistoryViewCommand);
            _downLoadFunctionCommand = new RelayCommand<AuthoritativePackModel>(DoDownLoadFunctionCommand);
        }


        private ObservableCollection<SpecModel> GetSpecFoldersByRoot()
        {
            var ret = new ObservableCollection<SpecModel>();
            // Ids arrive as strings and go through Convert.ToInt32; a null id becomes 0, and a
            // non-numeric one throws FormatException, which the constructor's ModuleException
            // handler does not catch.
            var specs = CloudTemplateFunction.Current.GetSpecialityList(true);
            foreach (var item in specs)
            {
                ret.Add(new SpecModel()
                {
                    SpecName = item.specName,
                    Id = Convert.ToInt32(item.spceId),
                    SpecCode = item.spceCode,

                });
            }
            return ret;
        }

        private ObservableCollection<AreaModel> GetAreaFoldersByRoot()
        {
            var ret = new ObservableCollection<AreaModel>();
            var areas = CloudTemplateFunction.Current.GetAreaList(true);
            foreach (var item in areas)
            {
                ret.Add(new AreaModel()
                {
                    AreaName = item.areaName,
                    AreaCode = item.areaCode,
                    Id = Convert.ToInt32(item.areaId),
                });
            }

            return ret;
        }

        /// <summary>
        /// Returns an empty collection when the area code is empty or nothing is selected as area;
        /// otherwise GetTemplateData fills it.
        /// </summary>
        private ObservableCollection<AuthoritativePackModel>
            GetTemplateAuthoritativePackModels(string area, string spec)
        {
            var ret = new ObservableCollection<AuthoritativePackModel>();

            if (string.IsNullOrEmpty(area) || SelectedArea == null)
            {
                return ret;
            }
            GetTemplateData(ret, area, spec);


            return ret;
        }




        private void GetTemplateData(ObservableCollection<AuthoritativePackModel> ret, string areaCode, string specCode)
        {

            // SelectedArea's id wins, so the lookup by area code runs only when no area is
            // selected. An id that is missing (treated as 0) or below 1 leaves the list empty.
            int? areaId = SelectedArea?.Id ?? Areas?.FirstOrDefault(i => i.AreaCode == areaCode)?.Id;
            if (areaId.GetValueOrDefault() < 1) return;

            // Same rule for the speciality: a missing or non-positive id stops before any cloud
            // call.
            int? specId = SelectedSpec?.Id ?? Specs?.FirstOrDefault(i => i.SpecCode == specCode)?.Id;
            if (specId.GetValueOrDefault() < 1) return;


            var templateInfos = CloudTemplateFunction.Current.GetTemplateList(areaCode, specCode, false);

            // The local directory is used alone only when the cloud list is empty and there is no
            // network. GetTemplateInfosByLocalDir returns every local file without filtering by
            // area or speciality.
            if ((templateInfos == null || templateInfos.Count == 0) && !ModuleService.Current.CloudService.HasNet)
            {
                templateInfos = GetTemplateInfosByLocalDir();
            }
            else
            {
                //合并本地文件，拿到最近使用的
                templateInfos = templateInfos ?? new List<TemplateInfo>();
                // With a network, or with a non-empty cloud result, local files matching this area
                // and speciality are appended unless their PackGuid is already listed.
                MergeLocalTemplate(templateInfos, areaCode, specCode);
            }

            foreach (var info in templateInfos)
            {
                var authoritativePackModel = new AuthoritativePackModel() { Selected = false };
                // A null packVersion converts to 0.
                var packVersion = Convert.ToInt32(info.packVersion);
                int localVersion = 0;

                var isMatch = false;
                var localPackFile = string.Empty;
                // Fills localPackFile and isMatch through ref. The returned helper is read only
                // when a local file matched.
                var fileHelper = IsMatchLocalFile(info, ref localPackFile, ref isMatch);
                if (isMatch)
                {
                    localVersion = fileHelper.GetPackVersion();
                    authoritativePackModel.SoftId = fileHelper.GetSoftId();
                    // Authorization is computed from the local file's soft, speciality and area
                    // ids, so rows without a local file keep the default value.
                    authoritativePackModel.Authorized = LockManager.Instance.HasModulePrivilege(authoritativePackModel.SoftId, fileHelper.GetSpecId(),
                        fileHelper.GetAreaId());
                }
                // Download state compares the local and cloud versions; rows with no local file
                // compare against version 0.
                authoritativePackModel.Downloaded = (int)GetCloudTempDownloadState(localVersion, packVersion);
                authoritativePackModel.File = localPackFile;
                authoritativePackModel.AreaCode = areaCode;
                // Area and speciality ids come from the current selection, not from info.areaId or
                // info.specId.
                authoritativePackModel.AreaId = areaId.GetValueOrDefault();
                authoritativePackModel.AreaName = info.areaName;
                authoritativePackModel.SpecCode = specCode;
                authoritativePackModel.SpecId = specId.GetValueOrDefault();
                authoritativePackModel.SpecName = info.specName;
                authoritativePackModel.PackId = info.packId;
                authoritativePackModel.PackName = info.packName;
                authoritativePackModel.PackGuid = info.packGuid;
                authoritativePackModel.NumberCount = info.numberCount;
                // Version holds the formatted version; DoDownLoadFunctionCommand parses it back to
                // a number when queuing a download.
                authoritativePackModel.Version = CommonHelper.ParsePackVersion(packVersion);

                ret.Add(authoritativePackModel);
            }
        }

        public void MergeLocalTemplate(List<TemplateInfo> templateInfos, string areaCode, string specCode)
        {
            // ProjectDBFileInfos is the base class's local template file list;
            // RefreshCloudTemplateList clears it so a newly copied file is found.
            var fileInfos = this.ProjectDBFileInfos;
            foreach (var fileInfo in fileInfos)
            {
                var tempDbHelper = new TemplateDbHelper(fileInfo.FullName);
                if (tempDbHelper != null)
                {
                    

                     var packGuid = tempDbHelper.GetPackGuid();
                    // Skips local files whose PackGuid is already listed. Since added entries go
                    // into the same list, a second local file with the same guid is also skipped.
                    if (templateInfos.FirstOrDefault(i => i.packGuid == packGuid) != null)
                    {
                        continue;
                    }

                    int areaId = tempDbHelper.GetAreaId();
                    int specId = tempDbHelper.GetSpecId();
                    // && binds tighter than ||, so this reads (not all-country and code matches
                    // file area) or all-country. For code "12" only files with area id 12 pass;
                    // for the all-country code every area passes and Convert.ToInt32(areaCode) is
                    // never evaluated.
                    if (AllCountryAreaCode != areaCode && Convert.ToInt32(areaCode) == areaId || AllCountryAreaCode == areaCode)
                    {
                        // The speciality must match exactly, even under the all-country code.
                        if (Convert.ToInt32(specCode) == specId)
                        {
                            // Names and ids are looked up in the loaded lists. If a file's area or
                            // speciality is not in them, the entry gets null names and ids.
                            var area = this.Areas?.FirstOrDefault(i => Convert.ToInt32(i.AreaCode) == areaId);
                            var spec = this.Specs?.FirstOrDefault(i => Convert.ToInt32(i.SpecCode) == specId);
                            var areaName = area?.AreaName;
                            var specName = spec?.SpecName;
                            templateInfos.Add(new TemplateInfo()
                            {
                                packVersion = tempDbHelper.GetPackVersion().ToString(),
                                packGuid = packGuid,
                                packName = tempDbHelper.GetPackName(),
                                areaId = area?.Id.ToString(),
                                areaName = areaName,
                                specId = spec?.Id.ToString(),
                                specName = specName
                            });

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 本地模板列表
        /// </summary>
        /// <returns></returns>
        public List<TemplateInfo> GetTemplateInfosByLocalDir()
        {
            // Local-only entries carry ids but no area or speciality names, and no packId.
            var ret = new List<TemplateInfo>();
            var fileInfos = this.ProjectDBFileInfos;
            foreach (var i in fileInfos)
            {
                var tempDbHelper = new TemplateDbHelper(i.FullName);
                if (tempDbHelper != null)
                {
                    ret.Add(new TemplateInfo()
                    {
                        packVersion = tempDbHelper.GetPackVersion().ToString(),
                        packGuid = tempDbHelper.GetPackGuid(),
                        packName = tempDbHelper.GetPackName(),
                        areaId = tempDbHelper.GetAreaId().ToString(),
                        specId = tempDbHelper.GetSpecId().ToString(),
                    });
                }
            }

            return ret;
        }

        private string AllCountryAreaCode => Variable.AllCountryAreaCode;



        /// <summary>
        /// Bound to the view's Loaded event; hides the wait indicator.
        /// </summary>
        private void Loaded()
        {
            WaitFormVisibility = false;
        }


        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public void Init()
        {
            // relativeTempaltes must be set before this call to filter the list already loaded by
            // the constructor.
            Loaded();
            RemoveRelativeTempaltes();
        }

        public void RemoveRelativeTempaltes()
        {
            if (relativeTempaltes != null)
            {
                foreach (var item in relativeTempaltes)
                {
                    // Matching is by PackGuid, and only the first row with that guid is removed
                    // for each item.
                    var packGuid = AuthoritativePackModels?.FirstOrDefault(t => t.PackGuid == item.PackGuid);
                    if (packGuid != null)
                        AuthoritativePackModels.Remove(packGuid);
                }
            }
        }


        /// <summary>
        /// MouseDoubleClick
        /// </summary>
        public ICommand MouseDoubleClick { get; private set; }
        /// <summary>
        /// Shows the same warning whether the list is empty or nothing in it is selected; returns
        /// true only when at least one pack is selected.
        /// </summary>
        public bool CheckParams()
        {
            var msg = "请选择至少一个模板文件";
            if (AuthoritativePackModels == null || AuthoritativePackModels.Count == 0)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, msg);
                return false;
            }
            var selects = GetSelectPacks();
            if (selects == null || selects.Count == 0)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, msg);
                return false;
            }

            return true;
        }
        private void NextClick()
        {
            if (!CheckParams()) return;
            // Hides this step before the editor window is opened.
            Visibility = Visibility.Collapsed;

            // The editor window is created and initialised once, on the first Next. Later calls
            // only pass the current selection and show it again. ShowDialog blocks until that
            // window closes.
            if (_nextView == null)
            {
                _nextView = WindowsLoadManager.CreateWindow<ProjectGeneralEditorView>();
                // The editor's view model works on the tree list control owned by its own view, so
                // it is wired here before Init.
                _nextView.ViewModel.TreeListControl = _nextView.TlcGeneral;
                _nextView.ViewModel.CurEditMode = GeneralEditMode.OpenLocalTemplate;
                _nextView.ViewModel.SelectedTemplate = GetSelectPacks();

                _nextView.ViewModel.Init();
                _nextView.ShowDialog();
            }
            else
            {
                _nextView.ViewModel.SelectedTemplate = GetSelectPacks();
                _nextView.ShowDialog();
            }
        }

        public ObservableCollection<AuthoritativePackModel> CurrentPacks
        {
            get { return _currentPacks; }
            set { Set(ref _currentPacks, value); }
        }

        public ObservableCollection<AreaModel> Areas
        {
            get { return _areas; }
            set { Set(ref _areas, value); }
        }

        public ObservableCollection<SpecModel> Specs
        {
            get { return _specs; }
            set { Set(ref _specs, value); }
        }

        /// <summary>
        /// 绑定模板数据列表时，控制不能被选中。在初始化加载和切换时会重新绑定数据，会引起bug
        /// </summary>
        private bool _canSelected;

        /// <summary>
        /// False while BindPackModels replaces the list, so the view can block selection during the
        /// rebind. The finally block restores it even when loading throws.
        /// </summary>
        public bool CanSelected
        {
            get { return _canSelected; }
            set { Set(ref _canSelected, value); }

        }


        public AreaModel SelectedArea
        {
            get { return _selectedArea; }
            // Rebinds only for a non-null area. BindPackModels itself also requires a speciality.
            set
            {
                Set(ref _selectedArea, value);
                if (_selectedArea != null)
                    BindPackModels();
            }
        }

        public SpecModel SelectedSpec
        {
            get { return _selectedSpec; }
            set
            {
                // Always calls BindPackModels, which does nothing unless an area is also selected.
                Set(ref _selectedSpec, value);
                BindPackModels();
            }
        }

        private void BindPackModels()
        {
            CanSelected = false;
            try
            {
                if (_selectedArea != null && _selectedSpec != null)
                {
                    // Replaces the whole collection, so selections made in the previous list are
                    // dropped.
                    AuthoritativePackModels = GetTemplateAuthoritativePackModels(_selectedArea?.AreaCode, _selectedSpec?.SpecCode);
                    RemoveRelativeTempaltes();
                    // After related templates are removed, the first remaining pack is selected by
                    // default.
                    if (AuthoritativePackModels?.Count > 0)
                        AuthoritativePackModels.FirstOrDefault().Selected = true;
                }
            }
            catch (ModuleException exp)
            {
                // Same handling as in the constructor: a login conflict gets its own message,
                // other module errors show their text.
                if (exp.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, "相同用户不能在其他地方登录");
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, exp.Message);
                }
            }
            finally
            {
                CanSelected = true;
            }

        }

        public PackFileModel SelectedPack
        {
            get { return _selectedPack; }
            set { Set(ref _selectedPack, value); }
        }

        public bool AreaPopup
        {
            get { return _areaPopup; }
            set { Set(ref _areaPopup, value); }
        }

        public ObservableCollection<AuthoritativePackModel> AuthoritativePackModels
        {
            get { return _authoritativePackModels; }
            set { Set(ref _authoritativePackModels, value); }
        }

        public ICommand PreViewPackCommand
        {
            get { return _previewPackCommand; }
            set
            {
                Set(ref _previewPackCommand, value);
            }
        }

        private void PreViewPack(AuthoritativePackModel pack)
        {
            // A pack with Downloaded 0 has no local file to preview, so any open preview is closed
            // instead.
            if (pack.Downloaded == 0)
            {
                TemplatePackPreView.Instance(View ?? WindowsLoadManager.CurrentWindow)?.Close();
                return;
            }
            var preview = TemplatePackPreView.Instance(View ?? WindowsLoadManager.CurrentWindow);
            // The message names the pack by guid, local file and name for the preview window's
            // LoadTemplate.
            LoadPackMessage message = new LoadPackMessage()
            {
                PackGuid = pack.PackGuid,
                PackFile = pack.File,
                PackName = pack.PackName,
            };
            preview.ViewModel.LoadTemplate(message);
            preview.Show();
            if (View != null)
            {
                // On the first preview, a still-centred owner moves right by half the preview's
                // width and switches to manual placement, so later previews do not shift it again.
                // Example: owner Left 400 and preview width 300 give owner Left 550 and preview
                // Left 250.
                if (View.WindowStartupLocation == WindowStartupLocation.CenterOwner)
                {
                    View.Left = View.Left + preview.ActualWidth / 2;
                    View.WindowStartupLocation = WindowStartupLocation.Manual;
                }

                // The preview sits directly to the left of the owner, top-aligned.
                preview.Left = View.Left - preview.ActualWidth;
                preview.Top = View.Top;
            }
        }
        /// <summary>
        /// DialogResult
        /// </summary>
        private void DialogResultFalseClick()
        {
            // Bound by the view to close the dialog with a false result.
            DialogResultValue = false;
        }

        #region 属性 WaitFormVisibility 取模板历史版本
        /// <summary>
        /// 获取模板历史版本列表
        /// </summary>
        public ICommand GetPackHistoryViewCommand
        {
            get { return _getPackHistoryViewCommand; }
            set
            {
                Set(ref _getPackHistoryViewCommand, value);
            }
        }
        /// <summary>
        /// 取模板历史版本
        /// </summary>
        /// <param name="obj"></param>
        private void DoGetPackHistoryViewCommand(AuthoritativePackModel obj)
        {
            // Needs a network connection and no login conflict; the history is fetched by PackId.
            if (!CheckNetWork()) return;
            if (IsOtherUserLogined()) return;
            try
            {
                var view = TemplateHistoryView.Instance(View ?? WindowsLoadManager.CurrentWindow);
                view.Title = obj.PackName;
                ((TemplateHistoryViewModel)view.DataContext).BindTemplateReleaseData(obj.PackId);
                view.Show();

                if (View != null)
                {
                    // Mirrors the preview placement: a still-centred owner shifts left by half the
                    // history window's width, and the history window sits to its right. Whichever
                    // of the two windows opens first turns off the centring shift for both.
                    if (View.WindowStartupLocation == WindowStartupLocation.CenterOwner)
                    {
                        View.Left = View.Left - view.ActualWidth / 2;
                        View.WindowStartupLocation = WindowStartupLocation.Manual;
                    }
                    view.Left = View.Left + View.ActualWidth;
                    view.Top = View.Top;
                }
            }
            catch (ModuleException exp)
            {
                if (exp.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, "相同用户不能在其他地方登录");
                    // Records the login conflict so later calls to IsOtherUserLogined() return
                    // early.
                    IsOtherUserLogined(true);
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, exp.Message);
                }
            }
            catch (Exception exp)
            {
                // Any other error goes to SubmitException instead of a message box.
                SubmitException(exp);
            }
        }

        #endregion

        public Nullable<bool> DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        public ICommand NextCommand => _nextCommand;
        public ICommand DialogResultFalseCommand => _dialogResultFalseCommand;

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(ref _visibility, value); }
        }

        #region 属性 LoadedCommand
        private ICommand _loadedCommand;

        /// <summary>
        /// LoadedEvent
        /// </summary>
        public ICommand LoadedCommand => _loadedCommand;


        #endregion


        private bool _waitFormVisibility;

        public bool WaitFormVisibility
        {
            get { return _waitFormVisibility; }
            set { Set(ref _waitFormVisibility, value); }
        }

        private string _projectFile;

        public string ProjectFile
        {
            get { return _projectFile; }
            // Unlike the other properties, this setter raises no change notification.
            set { _projectFile = value; }
        }

        public TemplateSelectMode TemplateSelectMode
        {
            get { return _templateSelectMode; }
            set { Set(ref _templateSelectMode, value); }
        }


        /// <summary>
        /// 模板下载
        /// </summary>
        public ICommand DownLoadFunctionCommand
        {
            get { return _downLoadFunctionCommand; }
            set
            {
                Set(ref _downLoadFunctionCommand, value);
            }
        }

        private void DoDownLoadFunctionCommand(AuthoritativePackModel obj)
        {
            if (!CheckNetWork()) return;
            // The network check runs first, then packs already downloaded get a warning and
            // nothing is queued.
            if (obj.Downloaded == (int)DownloadStateType.IsDownload)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.AlertWarning, "无需下载,您已经下载该工程模板");
                return;
            }
            if (IsOtherUserLogined()) return;
            // The download window is a shared single instance, and its SelectTemplateDetails list
            // acts as the queue.
            var view = SingleTemplateDownloadViewWin.GetInstance();
            var viewModel = (TemplateDownloadListViewModel)view.DataContext;
            viewModel.CurView = view;
            viewModel.CurrentViewSourceType = TemplateViewSourceType.Old;
            // A pack already in the queue is only logged; the window is shown in both cases.
            var item = viewModel.SelectTemplateDetails?.FirstOrDefault(i => i.packId == obj.PackId);
            if (item == null)
            {
                PmLogFactory.Instance.Info($"下载模板文件：{obj.PackName}！");
                var detail = new TemplateDetail()
                {
                    packId = obj.PackId,
                    packGuid = obj.PackGuid,
                    packName = obj.PackName,
                    packVersion = CommonHelper.ParsePackVersion(obj.Version).ToString(),
                    areaId = obj.AreaId.ToString(),
                    specId = obj.SpecId.ToString(),
                };
                // The list is assigned back so the property's setter runs even when an existing
                // list was extended.
                var list = viewModel.SelectTemplateDetails ?? new List<TemplateDetail>();
                list.Add(detail);
                viewModel.SelectTemplateDetails = list;
            }
            else
            {
                PmLogFactory.Instance.Info($"模板文件[{obj.PackName}]正在下载！");
            }
            view.Show();
        }

        /// <summary>
        /// 刷新状态图标
        /// </summary>
        private void RefreshCloudTemplateList(LoadCloudTemplateListMessage obj)
        {
            // Rows are matched by PackId. Messages for packs not in the current list are ignored.
            var item = AuthoritativePackModels?.FirstOrDefault(x => x.PackId == obj.DownLoadInfo?.packId);
            if (item != null)
            {
                // Only the copy-to-destination step updates the row, after the cached local file
                // list is cleared so the new file can be found; earlier steps change nothing.
                if (obj.DownLoadInfo?.DownloadStepType == (int)TemplateDownloadStepType.CopyToDestDirectory)
                {
                    //模板下载完成刷新本地文件列表
                    ClearProjectDBFileInfos();

                    //匹配本地文件
                    var isMatch = false;
                    var localPackFile = string.Empty;
                    // Matches by PackGuid. On a match, the row takes the local path and recomputes
                    // authorization from the file's ids.
                    var fileHelper = IsMatchLocalFile(item.PackGuid,ref localPackFile, ref isMatch);
                    if (isMatch)
                    {
                        item.File = localPackFile;
                        var softId = fileHelper.GetSoftId();
                        item.Authorized = LockManager.Instance.HasModulePrivilege(softId, fileHelper.GetSpecId(),
                            fileHelper.GetAreaId());
                    }
                    // The row is marked downloaded even when no local file matched.
                    item.Downloaded = (int)DownloadStateType.IsDownload;
                }
            }
        }

        /// <summary>
        /// OnMouseDoubleClick
        /// </summary>
        private void OnMouseDoubleClick(AreaModel obj)
        {
            // A null item is ignored. Otherwise the popup closes and setting SelectedArea rebuilds
            // the pack list.
            if (obj != null)
            {
                AreaPopup = false;
                SelectedArea = obj;
            }
        }

        #region 接口IMessageRegistor
        public void Register()
        {
            // Subscribes with the new-project token, so only messages sent with that token refresh
            // this list.
            Messenger.Default.Register<LoadCloudTemplateListMessage>(this, VeldeVo.ZL.Entity.Constant.Constant.MessageTokens.LoadCloudTemplatesByNewProjectToken,
                RefreshCloudTemplateList);
        }

        public void Unregister()
        {
            // Uses the same token and handler as Register, so it removes exactly that
            // subscription.
            Messenger.Default.Unregister<LoadCloudTemplateListMessage>(this, VeldeVo.ZL.Entity.Constant.Constant.MessageTokens.LoadCloudTemplatesByNewProjectToken,
                RefreshCloudTemplateList);
        }
        #endregion
    }
}
