/*
 * Loads the cloud area and speciality lists and selects the first entry of each. It then builds
 * the template list for that pair, giving each row a download state from its local and cloud pack
 * versions. When a local pack file matches a template, the row also gets an authorization state.
 * The two download actions pass rows to the shared download window's view model, and the history
 * action opens a history window beside the captured window. After Register, finished-download
 * messages sent under the token update the matching row. Unregister removes that handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.DBSqlite.DbHelper;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CloudTempDownloadState = VeldeVo.ZL.Entity.Enum.DownloadStateType;


namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    [POCOViewModel]
    public class TemplateListViewModel : PMBaseViewModel, IMessageRegistor
    {
        /// <summary>
        /// 当前医学专业分类
        /// </summary>
        public AreaInfo _currentArea;

        /// <summary>
        /// 当前危重急症分类
        /// </summary>
        private SpecialityInfo _currentSpec;

        /// <summary>
        /// 当前模板详细
        /// </summary>
        private TemplateDetail _currentTempDetail;

        /// <summary>
        /// 模板列表明细
        /// </summary>
        private ObservableCollection<TemplateDetail> _templateDetailList;

        /// <summary>
        /// 医学专业列表
        /// </summary>
        private ObservableCollection<AreaInfo> _areaList = new ObservableCollection<AreaInfo>();

        /// <summary>
        /// 危重急症列表
        /// </summary>
        private ObservableCollection<SpecialityInfo> _specialityList = new ObservableCollection<SpecialityInfo>();

        /// <summary>
        /// 模板列表
        /// </summary>
        private string _title;


        /// <summary>
        /// 当前医学专业分类
        /// </summary>
        public AreaInfo CurrentArea
        {
            get { return _currentArea; }
            set
            {
                Set(() => CurrentArea, ref _currentArea, value);
            }
        }


        /// <summary>
        /// 当前危重急症分类
        /// </summary>
        public SpecialityInfo CurrentSpec
        {
            get { return _currentSpec; }
            set
            {
                Set(() => CurrentSpec, ref _currentSpec, value);
            }
        }

        /// <summary>
        /// 当前模板详细
        /// </summary>
        public TemplateDetail CurrentTempDetail
        {
            get { return _currentTempDetail; }
            set
            {
                Set(() => CurrentTempDetail, ref _currentTempDetail, value);
            }
        }

        /// <summary>
        /// 模板列表明细
        /// </summary>
        public ObservableCollection<TemplateDetail> TemplateDetailList
        {
            get { return _templateDetailList; }
            set
            {
                Set(() => TemplateDetailList, ref _templateDetailList, value);
            }
        }

        /// <summary>
        /// 医学专业列表
        /// </summary>
        public ObservableCollection<AreaInfo> AreaList
        {
            get
            {
                // This class only clears and refills this collection and never replaces it, so the
                // setter raises no change notification.
                return _areaList;
            }
            set
            {
                _areaList = value;

            }
        }

        /// <summary>
        /// 危重急症列表
        /// </summary>
        public ObservableCollection<SpecialityInfo> SpecialityList
        {
            get
            {
                return _specialityList;
            }
            // As with AreaList, no change notification is raised here; the collection is only
            // refilled in place.
            set
            {
                _specialityList = value;
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        /// <summary>
        /// The window is captured by Loaded and is used to place the history window; while it is
        /// null, the history window falls back to WindowsLoadManager.CurrentWindow as owner and is
        /// not repositioned.
        /// </summary>
        private Window _winView;
        public void Loaded(RoutedEventArgs e)
        {
            // Expects the routed event to come from the view's Window; the cast throws for any
            // other source.
            _winView = (Window)e.Source;
        }

        #region constructor
        protected TemplateListViewModel()
        {
            TemplateDetailList = new ObservableCollection<TemplateDetail>();
            AreaList = new ObservableCollection<AreaInfo>();
            SpecialityList = new ObservableCollection<SpecialityInfo>();
            // Order matters here: both lists must be bound before the template query, because that
            // query reads CurrentArea and CurrentSpec. If either cloud list comes back empty,
            // FirstOrDefault leaves it null and the template query is skipped.
            try
            {
                //绑定医学专业数据
                BindAreaData();

                //绑定危重急症数据
                BindSpecialityData();

                //绑定模板数据
                if (CurrentArea != null && CurrentSpec != null)
                {
                    BindTemplateData(CurrentArea.areaCode, CurrentSpec.spceCode);
                }
            }
            catch (ModuleException ex)
            {
                // The other-device login case is recognised by comparing the exception message
                // with the error code's string form. Any other ModuleException shows its own
                // message, and other exception types leave the constructor unhandled.
                if (ex.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "当前账户正在其他设备登陆，请使用本账户重新登录！");
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, ex.Message);
                }
            }
        }

        #endregion


        /// <summary>
        /// The constructor is protected, so instances come from here through DevExpress
        /// ViewModelSource, which builds the POCO view model.
        /// </summary>
        public static TemplateListViewModel Create()
        {
            return ViewModelSource.Create(() => new TemplateListViewModel());
        }

        /// <summary>
        /// 绑定模板数据
        /// </summary>
        public void BindTemplateData(string areaCode, string specCode)
        {
            // The list is cleared before the cloud query, so a failed or empty query leaves an
            // empty list; a null result is treated as an empty one below.
            TemplateDetailList.Clear();
            //获取云端模板
            var tempList = CloudTemplateFunction.Current.GetTemplateList(areaCode, specCode, false);
            foreach (var template in tempList ?? new List<TemplateInfo>())
            {
                var templateDetail = DeepCopier.Copier.Copy<TemplateInfo, TemplateDetail>(template);
                int versionNo = Convert.ToInt32(template.packVersion);//float类型无法直接转换为int类型

                // localVersion stays 0 when no local file matches, so the download state is then
                // computed as if no local version exists.
                int localVersion = 0;
                bool isMatch = false;
                string error = string.Empty;
                // The helper returned here is used only when isMatch is true; error is filled by
                // the call but not read afterwards.
                var localTempDbHelper = IsMatchLocalFile(template, ref error, ref isMatch);
                if (isMatch)
                {
                    localVersion = localTempDbHelper.GetPackVersion();
                    var softId = localTempDbHelper.GetSoftId();
                    // The authorization state is set only for templates with a matching local
                    // file; other rows keep whatever value the copy gave them.
                    SetAuthorizeState(templateDetail, softId, localTempDbHelper.GetSpecId(), localTempDbHelper.GetAreaId());
                }
                // The download state must be computed from the integer versions before packVersion
                // is overwritten below with its display form.
                templateDetail.downloadStateType = (int)GetCloudTempDownloadState(localVersion, versionNo);

                //版本号转换
                templateDetail.packVersion = CommonHelper.ParsePackVersion(versionNo);

                TemplateDetailList.Add(templateDetail);
            }

            // The first row becomes current, or null when the cloud returned no templates.
            CurrentTempDetail = TemplateDetailList.FirstOrDefault();
        }

        /// <summary>
        /// 设置授权状态
        /// </summary>
        /// <param name="templateDetail"></param>
        /// <param name="softId"></param>
        /// <param name="specId"></param>
        /// <param name="areaId"></param>
        private void SetAuthorizeState(TemplateDetail templateDetail, int softId, int specId, int areaId)
        {
            // The privilege check maps directly to 1 when granted and 0 otherwise.
            var isHasPerssion = LockManager.Instance.HasModulePrivilege(softId, specId, areaId, false);
            if (isHasPerssion)
            {
                templateDetail.authorizeStateType = 1;
            }
            else
            {
                templateDetail.authorizeStateType = 0;
            }
        }

        /// <summary>
        /// 绑定科室分类数据
        /// </summary>
        private void BindAreaData()
        {
            AreaList.Clear();
            // Passes true here, while BindTemplateData passes false to its cloud query.
            var areaList = CloudTemplateFunction.Current.GetAreaList(true);
            foreach (var area in areaList)
            {
                AreaList.Add(area);
            }
            //初始选中
            CurrentArea = AreaList.FirstOrDefault();
        }

        /// <summary>
        /// 绑定危重急症数据
        /// </summary>
        private void BindSpecialityData()
        {
            SpecialityList.Clear();
            var speciList = CloudTemplateFunction.Current.GetSpecialityList(true);
            foreach (var speci in speciList)
            {
                SpecialityList.Add(speci);
            }
            //初始选中
            CurrentSpec = SpecialityList.FirstOrDefault();
        }

        /// <summary>
        /// 获取历史版本页面
        /// </summary>
        public void GetPackHistoryView(TemplateDetail templateDetail)
        {
            // The checks run in order: network first, then the other-device login check. Either
            // one stops the method before any window is created.
            if (!ModuleService.Current.CloudService.HasNet)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请先连接网络!");
                return;
            }
            if (IsOtherUserLogined(false))
            {
                return;
            }
            try
            {
                // The history window's owner is the captured view window if Loaded has run,
                // otherwise the current window.
                var historyView = TemplateHistoryView.Instance(_winView ?? WindowsLoadManager.CurrentWindow);

                if (historyView != null)
                {
                    historyView.Title = templateDetail.packName;
                    ((TemplateHistoryViewModel)historyView.DataContext).BindTemplateReleaseData(templateDetail.packId);
                    // Show runs before ActualWidth is read below, so the width used for placement
                    // is the laid-out one.
                    historyView.Show();

                    if (_winView != null)
                    {
                        // On the first open while the main window is centred on its owner, the
                        // main window is shifted left by half the history width and switched to
                        // Manual placement. For example, with main Left 400, Width 600 and history
                        // width 500, main Left becomes 150 and the history window sits at Left 750
                        // with the same Top. Later opens skip the shift because the startup
                        // location is no longer CenterOwner.
                        if (_winView.WindowStartupLocation == WindowStartupLocation.CenterOwner)
                        {
                            _winView.Left = _winView.Left - historyView.ActualWidth / 2;
                            _winView.WindowStartupLocation = WindowStartupLocation.Manual;
                        }
                        historyView.Left = _winView.Left + _winView.ActualWidth;
                        historyView.Top = _winView.Top;
                    }
                }
            }
            catch (ModuleException ex)
            {
                // Unlike the constructor's handler, this one also calls IsOtherUserLogined with
                // true after showing the warning.
                if (ex.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "当前账户正在其他设备登陆，请使用本账户重新登录！");
                    IsOtherUserLogined(true);
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, ex.Message);
                }
            }
        }

        /// <summary>
        /// 添加模板下载
        /// </summary>
        public void GetPackDownloadListView()
        {
            if (IsOtherUserLogined(false)) { return; }

            // Rows already at the latest version are left out even if they are ticked. The
            // resulting list replaces the download view model's selection outright rather than
            // adding to it.
            var selectTemplateDetails = TemplateDetailList.Where(x => x.Selected && x.downloadStateType != (int)CloudTempDownloadState.Updated).ToList();

            // The download window is shared with DoDownLoadFunction and PackDownloadListView, so
            // its view model keeps the selection between calls.
            var win = SingleTemplateDownloadViewWin.GetInstance();
            var viewModel = (TemplateDownloadListViewModel)win.DataContext;
            viewModel.CurView = win;
            viewModel.CurrentViewSourceType = TemplateViewSourceType.RadiogramNormal;
            viewModel.SelectTemplateDetails = selectTemplateDetails;

            win.Show();
        }

        /// <summary>
        /// 单模板下载
        /// </summary>
        /// <param name="obj"></param>
        public void DoDownLoadFunction(TemplateDetail obj)
        {
            // An up-to-date row only gets a warning; the login check and the window are skipped.
            if (obj.downloadStateType == (int)CloudTempDownloadState.Updated)//已下载
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "当前模板已经是最新版。");
                return;
            }
            if (IsOtherUserLogined(false))
            {
                return;
            }

            var win = SingleTemplateDownloadViewWin.GetInstance();
            var viewModel = (TemplateDownloadListViewModel)win.DataContext;

            viewModel.CurView = win;
            viewModel.CurrentViewSourceType = TemplateViewSourceType.RadiogramNormal;

            // Matching by packId keeps the same pack from being added twice. If the pack is
            // already in the selection, the window is just shown again without changing Selected.
            var hasItem = viewModel.SelectTemplateDetails?.FirstOrDefault(i => i.packId == obj.packId);
            if (hasItem == null)
            {
                obj.Selected = true;

                // When the view model has no selection yet, a new list is started. Otherwise the
                // existing list is appended to and assigned back, so the setter still runs.
                var singleList = viewModel.SelectTemplateDetails ?? new List<TemplateDetail>();
                singleList.Add(obj);

                viewModel.SelectTemplateDetails = singleList;
            }

            win.Show();
        }

        public void PackDownloadListView()
        {
            // Shows the shared download window with whatever selection it already holds.
            SingleTemplateDownloadViewWin.GetInstance().Show();
        }

        /// <summary>
        /// 下载完成后，刷新模板列表数据
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshCloudTemplateList(LoadCloudTemplateListMessage obj)
        {
            // Messages for packs that are not in the current list, or for any step other than
            // finished, are ignored.
            var template = TemplateDetailList.FirstOrDefault(x => x.packId == obj.DownLoadInfo?.packId);
            if (template != null)
            {
                if (obj.DownLoadInfo?.DownloadStepType == (int)TemplateDownloadStepType.IsFinished)
                {
                    template.Selected = true;
                    // The state is set to Updated directly, without comparing versions as
                    // BindTemplateData does.
                    template.downloadStateType = (int)CloudTempDownloadState.Updated;

                    ClearProjectDBFileInfos();

                    //设置授权状态
                    bool isMatch = false;
                    string error = string.Empty;
                    // This lookup matches by packGuid, whereas BindTemplateData passes the whole
                    // cloud template; only the authorization state is refreshed from it.
                    var localTempDbHelper = IsMatchLocalFile(template.packGuid, ref error, ref isMatch);
                    if (isMatch)
                    {
                        var softId = localTempDbHelper.GetSoftId();
                        SetAuthorizeState(template, softId, localTempDbHelper.GetSpecId(), localTempDbHelper.GetAreaId());
                    }
                }
            }
        }

        public void Register()
        {
            // Only messages sent with this same token reach the handler.
            Messenger.Default.Register<LoadCloudTemplateListMessage>(
             this, Constant.MessageTokens.LoadCloudTemplatesByListToken, RefreshCloudTemplateList);
        }

        public void Unregister()
        {
            // Must pass the same token and handler as Register for the subscription to be removed.
            Messenger.Default.Unregister<LoadCloudTemplateListMessage>(
      this, Constant.MessageTokens.LoadCloudTemplatesByListToken, RefreshCloudTemplateList);
        }
    }
}
