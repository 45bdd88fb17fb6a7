/*
 * Drives a two-step dialog for creating a project from template packs: step one picks packs
 * through NewProjectStepOneViewModel, and step two edits project details through
 * ProjectGeneralEditorViewModel. Setting Step retitles the dialog and switches which buttons
 * CreateMainProjectButtonVisibleController shows, and the outcome is reported through
 * DialogResultValue. The Next and Add Template commands validate step one, then check the download
 * state of the selected packs, open a download window for packs still needing it, and show lock or
 * authorization warnings before moving on. ContentRendered initializes step one on a thread-pool
 * thread, wrapped in wait-view messages that reach ShowWaitView only after Register has been
 * called.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness.CloudTemplate;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.IModule.SDK.Model;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 创建项目，分两步，公共继承为PMBaseViewModel
    /// </summary>
    public class CreateMainProjectViewModel : PMBaseViewModel, IMessageRegistor
    {
        #region 字段、属性

        /// <summary>
        /// 步骤
        /// </summary>
        private CreateStep _step;

        /// <summary>
        /// 对话框返回值
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// 标题
        /// </summary>
        private string _title;

        /// <summary>
        /// 步骤一
        /// </summary>
        private NewProjectStepOneViewModel _stepOneViewModel;

        /// <summary>
        /// 步骤二
        /// </summary>
        private ProjectGeneralEditorViewModel _stepTwoViewModel;

        /// <summary>
        /// 按钮状态控制
        /// </summary>
        private CreateMainProjectButtonVisibleController _buttonVisibleController;

        /// <summary>
        /// 项目文件
        /// </summary>
        private string _projectFile;

        /// <summary>
        /// 确认
        /// </summary>
        private ICommand _okCommand;

        /// <summary>
        /// 取消
        /// </summary>
        private ICommand _cancelCommand;

        /// <summary>
        /// 前一步
        /// </summary>
        private ICommand _preCommand;

        /// <summary>
        /// 后一步
        /// </summary>
        private ICommand _nextCommand;

        /// <summary>
        /// 添加模板的命令
        /// </summary>
        private ICommand _addTemplateCommand;

        /// <summary>
        /// 步骤
        /// </summary>
        public CreateStep Step
        {
            get { return _step; }
            set
            {
                // CsNone, CsOne and any unlisted value all get the same project title; only CsTwo
                // gets the unit-project title.
                switch (value)
                {
                    case CreateStep.CsNone:
                        Title = "创建工程文件";
                        break;
                    case CreateStep.CsOne:
                        Title = "创建工程文件";
                        break;
                    case CreateStep.CsTwo:
                        Title = "创建单位工程文件";
                        break;
                    default:
                        Title = "创建工程文件";
                        break;
                }
                // Buttons are updated from the incoming value before the backing field changes, so
                // UpdateButtons must not read _step. This needs ButtonVisibleController to be
                // non-null, which is why the constructor creates the controller before it first
                // assigns Step.
                UpdateButtons(value);
                // Title and buttons are refreshed even when the value is unchanged; Set only skips
                // the property-changed notification in that case.
                Set(ref _step, value);
            }
        }

        /// <summary>
        /// 对话框返回值
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            // Stays null until a command finishes. OkClick and AddTemplate set it to true, and
            // CancelClick sets it to false; OkClick does this from a thread-pool thread.
            set { Set(ref _dialogResult, value); }
        }

        /// <summary>
        /// 标题,程序开发不一致可以更改
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        /// <summary>
        /// 步骤一
        /// </summary>
        public NewProjectStepOneViewModel StepOneViewModel
        {
            get { return _stepOneViewModel; }
            set { Set(ref _stepOneViewModel, value); }
        }

        /// <summary>
        /// 步骤二
        /// </summary>
        public ProjectGeneralEditorViewModel StepTwoViewModel
        {
            get { return _stepTwoViewModel; }
            set { Set(ref _stepTwoViewModel, value); }
        }

        /// <summary>
        /// 按钮状态控制
        /// </summary>
        public CreateMainProjectButtonVisibleController ButtonVisibleController
        {
            get { return _buttonVisibleController; }
            set { Set(ref _buttonVisibleController, value); }
        }

        /// <summary>
        /// 确认
        /// </summary>
        public ICommand OkCommand
        {
            get { return _okCommand; }
        }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
        }

        /// <summary>
        /// 前一步
        /// </summary>
        public ICommand PreCommand
        {
            get { return _preCommand; }
        }

        /// <summary>
        /// 后一步
        /// </summary>
        public ICommand NextCommand
        {
            get { return _nextCommand; }
        }

        /// <summary>
        /// 添加模板的命令
        /// </summary>
        public ICommand AddTemplateCommand
        {
            get { return _addTemplateCommand; }
        }

        /// <summary>
        /// 添加模板之前的委托
        /// </summary>
        public event AddTemplateHandler BeforeAddTemplateEventHandler;

        /// <summary>
        /// 项目文件
        /// </summary>
        public string ProjectFile
        {
            get { return _projectFile; }
        }

        /// <summary>
        /// 主体窗口
        /// </summary>
        public Window View;

        #endregion

        #region 初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        public CreateMainProjectViewModel() : base()
        {
            // Commands are built first so the command properties are never null once construction
            // ends.
            CreateCommand();
            _stepOneViewModel = new NewProjectStepOneViewModel();
            _stepTwoViewModel = new ProjectGeneralEditorViewModel();
            _buttonVisibleController = new CreateMainProjectButtonVisibleController();
            // Assigning through the property rather than the field sets the title and the step-one
            // button layout at once.
            Step = CreateStep.CsOne;
        }

        /// <summary>
        /// 按钮状态更新
        /// </summary>
        /// <param name="step"></param>
        private void UpdateButtons(CreateStep step)
        {
            // Cancel is always visible. For example, CsOne shows Next and Cancel, CsTwo shows OK,
            // Previous and Cancel, and CsNone shows only Cancel.
            ButtonVisibleController.CancelButtonVisibility = Visibility.Visible;
            ButtonVisibleController.OkButtonVisibility = (step == CreateStep.CsTwo) ? Visibility.Visible : Visibility.Collapsed;
            ButtonVisibleController.NextButtonVisibility = (step == CreateStep.CsOne) ? Visibility.Visible : Visibility.Collapsed;
            ButtonVisibleController.PreButtonVisibility = (step == CreateStep.CsTwo) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 创建命令
        /// </summary>
        private void CreateCommand()
        {
            // None of these RelayCommands has a can-execute predicate, so the buttons are never
            // disabled; every guard lives inside the handler.
            _okCommand = new RelayCommand(OkClick);
            _cancelCommand = new RelayCommand(CancelClick);
            _preCommand = new RelayCommand(PreClick);
            _nextCommand = new RelayCommand(NextClick);
            _addTemplateCommand = new RelayCommand(AddTemplate);
        }
        #endregion

        #region 命令绑定方法
        /// <summary>
        /// 确认按钮点击方法
        /// </summary>
        private void OkClick()
        {
            // Validation and the result change run on a pool thread, not the UI thread. If
            // HandleEditResult returns false, nothing changes and the dialog stays open.
            ThreadPool.QueueUserWorkItem(x =>
            {
                //判断第二步是否录入正确
                if (_stepTwoViewModel.HandleEditResult())
                {
                    // The created project's file is copied from step two only on success, so
                    // ProjectFile stays null after a failed or cancelled attempt.
                    _projectFile = _stepTwoViewModel.ProjectFile;
                    DialogResultValue = true;                  
                }
                
            });
        }

        /// <summary>
        /// 取消按钮点击方法
        /// </summary>
        private void CancelClick()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// 上一步按钮点击方法
        /// </summary>
        private void PreClick()
        {
            // Going back does not reset step two. NextClick calls Init on it again before the next
            // visit.
            Step = CreateStep.CsOne;
        }

        /// <summary>
        /// 下一步按钮方法
        /// </summary>
        private void NextClick()
        {
            // Both side views are closed before any validation, so they close even when the wizard
            // does not advance.
            TemplatePackPreView.ViewClosed();
            TemplateHistoryView.ViewClosed();
            if (!_stepOneViewModel.CheckParams())
            {
                return;
            }

            // Stays false unless a switch case proves the pack is ready, so a null selection
            // matches no case and returns silently.
            bool canNext = false;
            //下一步跳转需要判断模板包是否已经录入（准备）完成
            var selectedPacks = _stepOneViewModel.GetSelectPacks();
            // A selected pack that is not yet downloaded decides whether the wizard may advance;
            // otherwise the first selected pack decides.
            var selectTemp = selectedPacks?.FirstOrDefault(p => p.Downloaded == 0) ?? selectedPacks?.FirstOrDefault();
            //根据模板的下载情况进行下一步判断
            string noNextMessage = string.Empty;
            // Downloaded is treated as 1 for ready, 2 for failed and 0 for not downloaded. For
            // example, with packs A(1) and B(0), selectTemp is B and case 0 decides. With A(1) and
            // C(2), selectTemp is A and the wizard advances.
            switch (selectTemp?.Downloaded)
            {
                case 1:
                    canNext = true;
                    break;
                case 2://下载失败
                    // For a failed pack, no tracking download client means the wizard advances. A
                    // client still at UnDownloadFile also advances, and any other client step
                    // blocks with an error.
                    var client = CloudTempDownloadFileOper.Current.DownLoadClientManager.FirstOrDefault(i => i.CurDownloadFileId == selectTemp?.PackId);
                    if (client == null)
                    {
                        canNext = true;
                    }
                    else
                    {
                        if ((TemplateDownloadStepType)client.CurTemplateDownLoadInfo.DownloadStepType == TemplateDownloadStepType.UnDownloadFile)
                            canNext = true;
                        else
                        {
                            canNext = false;
                            noNextMessage = "您选择的模板资料准备失败，不能进行当前操作！";
                        }
                    }
                    break;
                case 0://未下载
                    // For a pack not yet downloaded, if no client is tracking it, the whole
                    // selection (not only the undownloaded packs) is sent to AutoDownloadTemplate,
                    // and the wizard stays on step one without a message.
                    var downloadClient =
                        CloudTempDownloadFileOper.Current.DownLoadClientManager.FirstOrDefault(
                            i => i.CurDownloadFileId == selectTemp?.PackId);
                    if (downloadClient == null)
                    {
                        canNext = false;
                        AutoDownloadTemplate(selectedPacks);
                    }
                    else
                    {
                        if ((TemplateDownloadStepType) downloadClient
                            .CurTemplateDownLoadInfo.DownloadStepType == TemplateDownloadStepType.UnDownloadFile)
                            canNext = true;
                        else
                        {
                            canNext = false;
                            noNextMessage = "您选择的模板资料准备失败，不能进行当前操作！";
                        }
                    }
                    break;
            }
            // A block without a message, such as after starting a download or with nothing
            // selected, returns silently.
            if (!canNext)
            {
                if (!string.IsNullOrEmpty(noNextMessage))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, noNextMessage);
                }
                return;
            }
            // The warnings shown here are modal but informational; step two is entered whatever
            // the lock or authorization state.
            CheckLockWithWarning();
            // Step two is configured and initialized before Step changes, so it is ready by the
            // time its buttons appear.
            _stepTwoViewModel.CurEditMode = GeneralEditMode.CreateNew;
            _stepTwoViewModel.SelectedTemplate = selectedPacks;
            _stepTwoViewModel.Init();
            Step = CreateStep.CsTwo;
        }

        /// <summary>
        /// 添加模板
        /// </summary>
        private void AddTemplate()
        {
            TemplatePackPreView.ViewClosed();
            TemplateHistoryView.ViewClosed();
            //检查模板是否正确
            if (!_stepOneViewModel.CheckParams())
            {
                return;
            }

            // Only packs with Downloaded equal to 0 are queued here; packs marked as failed are
            // passed on to the event unchanged.
            var selectPacks = _stepOneViewModel.GetSelectPacks();
            var needDownLoads = selectPacks
                    .Where(obj => obj.Downloaded == 0)
                    .ToList();
            // When anything needs downloading, the window opens and the method returns, so the
            // user must click Add Template again after the download.
            if (needDownLoads?.Count > 0)
            {
                //需要下载的模板
                AutoDownloadTemplate(needDownLoads);
                return;
            }
            // The warning does not stop the add; the event still fires afterwards.
            CheckLockWithWarning(); //添加授权判断
            //可以添加模板
            var args = new BeforeAddTemplateEventArgs { SelectedPacks = selectPacks };
            OnBeforeAddTemplateEventHandler(args);
            if (args.Allow)
            {
                DialogResultValue = true;
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, args.Message);
            }
        }

        /// <summary>
        /// 自动进行模板详情的下载
        /// </summary>
        /// <param name="needDownLoads"></param>
        private void AutoDownloadTemplate(List<AuthoritativePackModel> needDownLoads)
        {
            // The network and login checks run before the empty-list check, so they apply even
            // when nothing needs downloading.
            if (!CheckNetWork())
            {
                return;
            }
            if (IsOtherUserLogined(false))
            {
                return;
            }
            if (needDownLoads == null || needDownLoads.Count == 0)
                return;
            var view = SingleTemplateDownloadViewWin.GetInstance();
            // The window's DataContext is cast directly; any other DataContext type would throw
            // InvalidCastException here.
            var vModel = (TemplateDownloadListViewModel)view.DataContext;
            vModel.CurView = view; //页面传递过去
            vModel.CurrentViewSourceType = TemplateViewSourceType.Tree;
            // Packs already in the list are skipped by pack id. For example, if the list holds
            // pack 5 and needDownLoads holds 5 and 7, only 7 is added.
            needDownLoads.ForEach(obj =>
            {
                //确保集合中不存在此对象
                var item =
                    vModel.SelectTemplateDetails?.FirstOrDefault(i => i.packId == obj.PackId);
                if (item == null)
                {
                    //添加集合数据
                    var entities = vModel.SelectTemplateDetails ?? new List<TemplateDetail>();
                    entities.Add(new TemplateDetail
                    {
                        packId = obj.PackId,
                        packGuid = obj.PackGuid,
                        packName = obj.PackName,
                        packVersion = CommonHelper.ParsePackVersion(obj.Version).ToString(),
                        areaId = obj.AreaId.ToString(),
                        specId = obj.SpecId.ToString(),
                    });
                    vModel.SelectTemplateDetails = entities;
                }
            });

            // Show is non-modal and returns at once, so neither caller waits for the download to
            // finish.
            view.Show();
        }

        /// <summary>
        /// 检查更新授权信息并提示授权情况
        /// </summary>
        private void CheckLockWithWarning()
        {
            // With no lock, a warning is always shown with HasLock false. With a lock, a warning
            // appears only if at least one selected pack is not authorized.
            var lockMode = LockManager.Instance.LockExist();
            if (!lockMode)
            {
                //无锁情况提示
                var authView = WindowsLoadManager.CreateWindow<AuthorityWarningView>();
                if (authView.AuthorityWarningViewModel != null)
                {
                    authView.AuthorityWarningViewModel.HasLock = false;
                }
                authView.ShowDialog();
            }
            else
            {
                //有锁情况，需要判断模板是否授权
                var entites = _stepOneViewModel.GetSelectPacks();
                // The selection is fetched again rather than passed in, so it reflects step one's
                // current choice at the time of the check.
                entites = entites.Where(x => !x.Authorized).ToList();
                if (entites.Count > 0)
                {
                    //存在未授权模板，进行提示
                    var authView = WindowsLoadManager.CreateWindow<AuthorityWarningView>();
                    if (authView.AuthorityWarningViewModel != null)
                    {
                        authView.AuthorityWarningViewModel.HasLock = true;
                        // Only the names of the unauthorized packs are passed to the warning, not
                        // the whole selection.
                        authView.AuthorityWarningViewModel.TemplateList = entites.Select(x => x.PackName).ToList();
                    }
                    // ShowDialog blocks the calling command until the user closes the warning.
                    authView.ShowDialog();
                }
            }
        }

        #endregion

        #region 方法
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="relativeTempaltes">相对模板，准备记录意见时需要的参数，包含区域和专业信息</param>
        public void ContentRendered(List<DbProjectTemplatePacks> relativeTempaltes = null)
        {
            // Step one's Init runs off the UI thread. Errors are posted to the dispatcher for
            // display, and the finally block always sends the hide message, so the wait view does
            // not stay open after a failure.
            ThreadPool.QueueUserWorkItem(x =>
            {
                // The wait view responds to this message only if Register has already subscribed
                // ShowWaitView under this token.
                Messenger.Default.Send(new WaitViewMessage { Message = "请稍候...", Visible = true }, Constant.MessageTokens.CreateMainProjectWaitMessageToken);
                try
                {
                    // View is handed to step one before Init runs, so Init can use it; View should
                    // therefore be set before ContentRendered is called.
                    _stepOneViewModel.View = this.View; //赋值页面
                    _stepOneViewModel.relativeTempaltes = relativeTempaltes;
                    _stepOneViewModel.Init();
                }
                catch (Exception ex)
                {
                    // BeginInvoke queues the message box without waiting, so the finally block and
                    // the hide message still run right away.
                    Application.Current?.Dispatcher?.BeginInvoke(new Action(() => PmShowBox.ShowConfirmBox(MessageBoxType.Error, ex.Message)));
                }
                finally
                {
                    Messenger.Default.Send(new WaitViewMessage { Message = string.Empty, Visible = false }, Constant.MessageTokens.CreateMainProjectWaitMessageToken);
                }
            });
        }
        #endregion

        #region 添加模板相关方法
        /// <summary>
        /// 添加模板之前的委托事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeAddTemplateEventHandler(BeforeAddTemplateEventArgs e)
        {
            // Subscribers run in order on the same args instance, so the last one to set Allow or
            // Message decides the result.
            BeforeAddTemplateEventHandler?.Invoke(this, e);
        }
        #endregion

        #region 注册和卸载消息
        /// <summary>
        /// 注册消息
        /// </summary>
        public void Register()
        {
            // The token restricts delivery to wait messages sent with the same token, such as
            // those from ContentRendered; other wait messages are ignored.
            Messenger.Default.Register<WaitViewMessage>(this, Constant.MessageTokens.CreateMainProjectWaitMessageToken, ShowWaitView);
        }
        /// <summary>
        /// 注销消息
        /// </summary>
        public void Unregister()
        {
            // Unregister passes the same token and handler as Register, so it removes only that
            // subscription.
            Messenger.Default.Unregister<WaitViewMessage>(this, Constant.MessageTokens.CreateMainProjectWaitMessageToken, ShowWaitView);
        }
        /// <summary>
        /// 显示等待界面的消息回调
        /// </summary>
        /// <param name="msg"></param>
        private void ShowWaitView(WaitViewMessage msg)
        {
            // Visible true shows the splash with the message text, and false closes it; the text
            // is ignored on close.
            if (msg.Visible)
            {
                Controls.CommonControls.DXSplashScreen.WaitingView.Show(msg.Message);
            }
            else
            {
                Controls.CommonControls.DXSplashScreen.WaitingView.Close();
            }
        }
        #endregion
    }
}
