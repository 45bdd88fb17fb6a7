/*
 * Hosts a `HoopsControl` inside this WPF user control and acts as the bridge between that control,
 * the view model in `DataContext` and the rest of the application. Events from the control are
 * retargeted as bubbling routed events or plain CLR events sent from this view, with the current
 * control and sub-project sequence attached. Model loading runs in a fixed order: `PreviewLoading`
 * shows a loading window, `BeforeLoad` announces the start, `AfterLoad` resets the control, shows
 * the toolbar and viewport windows and announces the result. The `HoopsCtr` instance is the shared
 * state most members act on. When `IsUseHoopsCtrlCache` is set, that instance can be parked in or
 * swapped from `HoopsCtrlCache.CurrentCache`, keyed by sub-project sequence. Full-screen mode
 * moves the same control into a separate window and back.
 */
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Context;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// HoopsView.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsView : UserControl, IHoopsView, IHoopsContainer, IHoopsCache
    {
        #region 初始化==============================================================================================
        /// <summary>
        /// Owner type for every registration below. Static initializers run in textual order, so
        /// this must stay above the DependencyProperty fields, or it would still be null when they
        /// register.
        /// </summary>
        private static readonly Type _thisType = typeof(HoopsView);

        /// <summary>
        /// Captured in `UserControl_Loaded` and cleared in `hoopsView_Unloaded`. It is used as the
        /// control's `Tag`, as owner of the full-screen and loading windows, and as the target when
        /// leaving full screen.
        /// </summary>
        private Window _parentWnd;
        /// <summary>
        /// Created lazily by `CreateToolBarWnd`, and set back to null by `CloseToolBarWnd` so the
        /// next load builds a fresh window.
        /// </summary>
        private Window _toolBarWnd;
        private HoopsViewPortWnd _hoopsViewPortWnd;
        /// <summary>
        /// Same object as the initial `DataContext`. Most members read `DataContext` instead, so
        /// replacing `DataContext` leaves this field pointing at the old view model.
        /// </summary>
        private HoopsBaseViewModel _viewModel;

        /// <summary>
        /// `InitializeComponent` must run first because it creates `HoopsCtr` from the markup. The
        /// event wiring below dereferences `HoopsCtr`.
        /// </summary>
        public HoopsView()
        {
            InitializeComponent();
            _viewModel = HoopsViewModel.Create();
            this.DataContext = _viewModel;

            InitHoopsCtrlEvent(this.HoopsCtr);
        }

        /// <summary>
        /// Called from the constructor and again whenever `LoadHoopsCtrlCache` puts another control
        /// into the host. Each call adds handlers, so calling it twice on the same instance would
        /// fire every handler twice.
        /// </summary>
        private void InitHoopsCtrlEvent(HoopsControl hoopsCtrl)
        {
            hoopsCtrl.LoadDataCompleted += HoopsCtr_LoadDataCompleted;
            hoopsCtrl.HoopsStarted += HoopsCtr_Started;
            hoopsCtrl.HoopsMenuClicked += HoopsCtr_HoopsMenuClicked;
            hoopsCtrl.HoopsEntityDoublClicked += HoopsCtr_HoopsEntityDoublClicked;
            hoopsCtrl.HoopsLabelClicked += HoopsCtr_HoopsLabelClicked;
            hoopsCtrl.HoopsEntitiesSelected += HoopsCtr_HoopsEntitiesSelected;
            hoopsCtrl.HoopsModelLoading += HoopsCtr_HoopsLoadingProcess;
            hoopsCtrl.HoopsException += HoopsCtr_HoopsException;

            hoopsCtrl.HandleCreated += HoopsCtr_HandleCreated;
        }

        /// <summary>
        /// Removes exactly the set of handlers that `InitHoopsCtrlEvent` adds. The two lists must
        /// be kept in step.
        /// </summary>
        private void ClearHoopsCtrlEvent(HoopsControl hoopsCtrl)
        {
            hoopsCtrl.LoadDataCompleted -= HoopsCtr_LoadDataCompleted;
            hoopsCtrl.HoopsStarted -= HoopsCtr_Started;
            hoopsCtrl.HoopsMenuClicked -= HoopsCtr_HoopsMenuClicked;
            hoopsCtrl.HoopsEntityDoublClicked -= HoopsCtr_HoopsEntityDoublClicked;
            hoopsCtrl.HoopsLabelClicked -= HoopsCtr_HoopsLabelClicked;
            hoopsCtrl.HoopsEntitiesSelected -= HoopsCtr_HoopsEntitiesSelected;
            hoopsCtrl.HoopsModelLoading -= HoopsCtr_HoopsLoadingProcess;
            hoopsCtrl.HoopsException -= HoopsCtr_HoopsException;

            hoopsCtrl.HandleCreated -= HoopsCtr_HandleCreated;
        }


        /// <summary>
        /// Plain CLR events, raised with this view as sender. Unlike the routed events below, they
        /// do not bubble.
        /// </summary>
        public event EventHandler<HoopsEventArgs.HoopsViewStartedEventArgs> HoopsStarted;
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsLoadDataCompleted;
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsClosed;

        /// <summary>
        /// Raised from the control's `HandleCreated`, with the original `EventArgs` passed through.
        /// </summary>
        public event EventHandler<EventArgs> HoopsCtrlCtreated;
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsException;

        public int LoadStatus { get; set; } = 0;
        /// <summary>
        /// Becomes true only after `HoopsStarted` handlers have run. It is reset by
        /// `HoopsCtr_HoopsException` and `CloseHoops`.
        /// </summary>
        public bool IsStarted { get; set; }
        #endregion

        #region 属性==============================================================================================
        #region 依赖属性

        /// <summary>
        /// These dependency-property values are read only in `OnApplyTemplate`, apart from
        /// `IsImmediateStartHoops`, which `UserControl_Loaded` reads. Changing them after the
        /// template is applied does not reach the view model.
        /// </summary>
        public static readonly DependencyProperty IsReStartLoadProperty =
            DependencyProperty.Register("IsReStartLoad",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool IsReStartLoad
        {
            get { return (bool)GetValue(IsReStartLoadProperty); }
            set { SetValue(IsReStartLoadProperty, value); }
        }

        public static readonly DependencyProperty IsImmediateStartProperty =
            DependencyProperty.Register("IsImmediateStart",
                typeof(bool),
                _thisType,
                new PropertyMetadata(false));
        /// <summary>
        /// Checked on every `Loaded`. When true, `StartHoops` runs before `_parentWnd` and the
        /// control's `Tag` are set in that handler.
        /// </summary>
        public bool IsImmediateStartHoops
        {
            get { return (bool)GetValue(IsImmediateStartProperty); }
            set { SetValue(IsImmediateStartProperty, value); }
        }

        public static readonly DependencyProperty IsUseHoopsCtrlCacheProperty =
            DependencyProperty.Register("IsUseHoopsCtrlCache",
                typeof(bool),
                _thisType,
                new PropertyMetadata(false));
        /// <summary>
        /// Chooses between parking the control in the shared cache and closing it. It is read in
        /// `CloseHoops`, `ProcLoadException`, `PreviewLoading` and `Close(bool)`.
        /// </summary>
        public bool IsUseHoopsCtrlCache
        {
            get { return (bool)GetValue(IsUseHoopsCtrlCacheProperty); }
            set { SetValue(IsUseHoopsCtrlCacheProperty, value); }
        }

        public static readonly DependencyProperty AllowShowFullScreenBtnProperty =
            DependencyProperty.Register("AllowShowFullScreenBtn",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool AllowShowFullScreenBtn
        {
            get { return (bool)GetValue(AllowShowFullScreenBtnProperty); }
            set { SetValue(AllowShowFullScreenBtnProperty, value); }
        }

        public static readonly DependencyProperty AlloShowSettingBtnProperty =
            DependencyProperty.Register("AlloShowSettingBtn",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool AlloShowSettingBtn
        {
            get { return (bool)GetValue(AlloShowSettingBtnProperty); }
            set { SetValue(AlloShowSettingBtnProperty, value); }
        }

        public static readonly DependencyProperty AllowShowPropertyMenuProperty =
            DependencyProperty.Register("AllowShowPropertyMenu",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool AllowShowPropertyMenu
        {
            get { return (bool)GetValue(AllowShowPropertyMenuProperty); }
            set { SetValue(AllowShowPropertyMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowDatumMenuProperty =
            DependencyProperty.Register("AllowShowDatumMenu",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool AllowShowDatumMenu
        {
            get { return (bool)GetValue(AllowShowDatumMenuProperty); }
            set { SetValue(AllowShowDatumMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowCostMenuProperty =
            DependencyProperty.Register("AllowShowCostMenu",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool AllowShowCostMenu
        {
            get { return (bool)GetValue(AllowShowCostMenuProperty); }
            set { SetValue(AllowShowCostMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowQrCodeMenuProperty =
            DependencyProperty.Register("AllowShowQrCodeMenu",
                typeof(bool),
                _thisType,
                new PropertyMetadata(true));
        public bool AllowShowQrCodeMenu
        {
            get { return (bool)GetValue(AllowShowQrCodeMenuProperty); }
            set { SetValue(AllowShowQrCodeMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowProjectsComboboxProperty =
            DependencyProperty.Register("AllowShowProjectsCombobox",
                typeof(bool),
                _thisType,
                new PropertyMetadata(false));
        public bool AllowShowProjectsCombobox
        {
            get { return (bool)GetValue(AllowShowProjectsComboboxProperty); }
            set { SetValue(AllowShowProjectsComboboxProperty, value); }
        }

        public static readonly DependencyProperty AllowShowWorkSegmentsComboboxProperty =
            DependencyProperty.Register("AllowShowWorkSegmentsCombobox",
                typeof(bool),
                _thisType,
                new PropertyMetadata(false));
        public bool AllowShowWorkSegmentsCombobox
        {
            get { return (bool)GetValue(AllowShowWorkSegmentsComboboxProperty); }
            set { SetValue(AllowShowWorkSegmentsComboboxProperty, value); }
        }

        public static readonly DependencyProperty LoadCommandTypeProperty =
            DependencyProperty.Register("LoadCommandType",
                typeof(LoadCommandType),
                _thisType,
                new PropertyMetadata(LoadCommandType.Other));
        /// <summary>
        /// Copied into the view model's `CommandType` when the template is applied. The default is
        /// `LoadCommandType.Other`.
        /// </summary>
        public LoadCommandType LoadCommandType
        {
            get { return (LoadCommandType)GetValue(LoadCommandTypeProperty); }
            set { SetValue(LoadCommandTypeProperty, value); }
        }
        #endregion

        #region 路由事件
        /// <summary>
        /// `AddOwner` returns the same `RoutedEvent` instance as the helper's field. Handlers added
        /// through the CLR wrapper therefore receive what this class raises through the static
        /// field.
        /// </summary>
        public static readonly RoutedEvent HoopsEntAttriMenuClickedEvent = HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> HoopsEntAttriMenuClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntCostMenuClickedEvent = HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> HoopsEntCostMenuClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntDatumMenuClickedEvent = HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> HoopsEntDatumMenuClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntQrCodeMenuClickedEvent = HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementContextMenuEventArgs> HoopsEntQrCodeMenuClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntDoubleClickedEvent = HoopsOperateEventHelper.HoopsEntDoubleClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs> HoopsEntDoubleClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsLabelClickedEvent = HoopsOperateEventHelper.HoopsLabelClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementHittedEventArgs> HoopsLabelClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsLabelClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsLabelClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntitiesSelectedEvent = HoopsOperateEventHelper.HoopsEntitiesSelectedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewElementsSelectedEventArgs> HoopsEntitiesSelected
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsEntitiesSelectedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsEntitiesSelectedEvent, value); }
        }

        /// <summary>
        /// Raised first for every context-menu click. A handler that sets `Handled` stops the
        /// per-menu events raised afterwards in `HoopsCtr_HoopsMenuClicked`.
        /// </summary>
        public static readonly RoutedEvent HoopsMenuClickedEvent = HoopsOperateEventHelper.HoopsMenuClickedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsMenuClicked
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsMenuClickedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsMenuClickedEvent, value); }
        }

        /// <summary>
        /// Raised at the end of `AfterLoad`, after the toolbar windows are shown.
        /// </summary>
        public static readonly RoutedEvent HoopsModelLoadedEvent = HoopsOperateEventHelper.HoopsModelLoadedEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsModelLoaded
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsModelLoadedEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsModelLoadedEvent, value); }
        }

        /// <summary>
        /// Raised by `BeforeLoad` with the current sub-project sequence.
        /// </summary>
        public static readonly RoutedEvent HoopsBeginModelLoadEvent = HoopsOperateEventHelper.HoopsBeginModelLoadEvent.AddOwner(typeof(HoopsView)); 
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsBeginModelLoad
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsBeginModelLoadEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsBeginModelLoadEvent, value); }
        }

        /// <summary>
        /// Raised for each progress report from the control, after the loading window text is
        /// updated.
        /// </summary>
        public static readonly RoutedEvent HoopsModelLoadingEvent = HoopsOperateEventHelper.HoopsModelLoadingEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewModelLoadingEventArgs> HoopsModelLoading
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsModelLoadingEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsModelLoadingEvent, value); }
        }

        /// <summary>
        /// Raised by both `HoopsCtr_HoopsException` and `ProcLoadException`. Only the latter fills
        /// in `Ex`.
        /// </summary>
        public static readonly RoutedEvent HoopsViewExceptionEvent = HoopsOperateEventHelper.HoopsViewExceptionEvent.AddOwner(typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewExceptionEventArgs> HoopsViewException
        {
            add { this.AddHandler(HoopsOperateEventHelper.HoopsViewExceptionEvent, value); }
            remove { this.RemoveHandler(HoopsOperateEventHelper.HoopsViewExceptionEvent, value); }
        }

        /// <summary>
        /// The only routed event registered by this class itself. It bubbles and is raised only
        /// from `SwitchProject`.
        /// </summary>
        public static readonly RoutedEvent HoopsSubProjectChangingEvent = 
            EventManager.RegisterRoutedEvent("HoopsSubProjectChanging",
              RoutingStrategy.Bubble,
              typeof(EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs>),
              typeof(HoopsView));
        public event EventHandler<HoopsEventArgs.HoopsViewBaseEventArgs> HoopsSubProjectChanging
        {
            add { this.AddHandler(HoopsSubProjectChangingEvent, value); }
            remove { this.RemoveHandler(HoopsSubProjectChangingEvent, value); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Takes a one-time snapshot of the dependency properties into the view model. It assumes
        /// `DataContext` is a `HoopsViewModel`; otherwise each `as` cast yields null and the first
        /// assignment throws.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            (this.DataContext as HoopsViewModel).CommandType = LoadCommandType;
            (this.DataContext as HoopsViewModel).ShowSettingBtn = this.AlloShowSettingBtn;
            (this.DataContext as HoopsViewModel).ShowFullScreenBtn = this.AllowShowFullScreenBtn;
            (this.DataContext as HoopsViewModel).ShowCostMenu = this.AllowShowCostMenu;
            (this.DataContext as HoopsViewModel).ShowDatumMenu = this.AllowShowDatumMenu;
            (this.DataContext as HoopsViewModel).ShowPropertyMenu = this.AllowShowPropertyMenu;
            (this.DataContext as HoopsViewModel).ShowQrCodeMenu = this.AllowShowQrCodeMenu;
            (this.DataContext as HoopsViewModel).ShowProjectsCombobox = this.AllowShowProjectsCombobox;
            (this.DataContext as HoopsViewModel).ShowWorkSegmentCombobox = this.AllowShowWorkSegmentsCombobox;
            (this.DataContext as HoopsViewModel).IsReStartLoad = this.IsReStartLoad;
            (this.DataContext as HoopsViewModel).IsUseHoopsCtrlCache = this.IsUseHoopsCtrlCache;
        }

        #region Hoops事件==============================================
        /// <summary>
        /// Same forwarding pattern as the next two handlers. The control's args object is reused
        /// and retargeted at this view's routed event, with the current control and the view
        /// model's `CurSubProjectSeq` attached before it bubbles up from here.
        /// </summary>
        private void HoopsCtr_HoopsEntitiesSelected(object sender, HoopsViewElementsSelectedEventArgs e)
        {
            e.RoutedEvent = HoopsEntitiesSelectedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            RaiseEvent(e);
        }

        private void HoopsCtr_HoopsLabelClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            e.RoutedEvent = HoopsLabelClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            RaiseEvent(e);
        }

        private void HoopsCtr_HoopsEntityDoublClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            e.RoutedEvent = HoopsEntDoubleClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            RaiseEvent(e);
        }

        /// <summary>
        /// Two-stage dispatch on one args object. The general menu event goes out first, and if
        /// nobody handled it, `MenuID` picks a specific event: 1 attribute, 2 datum, 3 cost, 4 QR
        /// code. For example, `MenuID` 3 left unhandled reaches `HoopsEntCostMenuClicked` handlers
        /// too. Any other ID raises only the general event.
        /// </summary>
        private void HoopsCtr_HoopsMenuClicked(object sender, HoopsViewElementContextMenuEventArgs e)
        {
            e.RoutedEvent = HoopsMenuClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            RaiseEvent(e);

            if (e.Handled)
                return;
            switch (e.MenuID)
            {
                case 1:
                    {
                        e.RoutedEvent = HoopsEntAttriMenuClickedEvent;
                        e.Source = this;
                        RaiseEvent(e);
                        break;
                    }
                case 3:
                    {
                        e.RoutedEvent = HoopsEntCostMenuClickedEvent;
                        e.Source = this;
                        RaiseEvent(e);
                        break;
                    }
                case 2:
                    {
                        e.RoutedEvent = HoopsEntDatumMenuClickedEvent;
                        e.Source = this;
                        RaiseEvent(e);
                        break;
                    }
                case 4:
                    {
                        e.RoutedEvent = HoopsEntQrCodeMenuClickedEvent;
                        e.Source = this;
                        RaiseEvent(e);
                        break;
                    }
            }
        }

        /// <summary>
        /// The args pass through unchanged. Only the sender becomes this view.
        /// </summary>
        private void HoopsCtr_LoadDataCompleted(object sender, HoopsEventArgs.HoopsViewBaseEventArgs e)
        {
            HoopsLoadDataCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Subscribers run before `IsStarted` is set, so they still see it as false.
        /// </summary>
        private void HoopsCtr_Started(object sender, HoopsViewStartedEventArgs e)
        {
            HoopsStarted?.Invoke(this, e);
            IsStarted = true;
        }

        /// <summary>
        /// Set by `GoFullScreen` and cleared by `ExitFullScreen`.
        /// </summary>
        private FullScreenWnd _fullScreenWnd = null;
        /// <summary>
        /// Created or reused by `PreviewLoading`. It is closed and nulled by `AfterLoad`, by both
        /// exception paths, by unload and by `Close(bool)`, so at most one is open.
        /// </summary>
        private LoadingWnd _loadindWnd = null;

        private void HoopsCtr_HoopsLoadingProcess(object sender, HoopsViewModelLoadingEventArgs e)
        {
            // Progress is shown only while a loading window exists. `ProcessValue` is displayed
            // through its `ToString` form.
            _loadindWnd?.SetProcess(e.ProcessName, e.ProcessValue.ToString());

            e.RoutedEvent = HoopsModelLoadingEvent;
            e.Source = this;
            e.ProcessName = e.ProcessName;
            e.ProcessValue = e.ProcessValue;
            RaiseEvent(e);
        }

        /// <summary>
        /// Order matters here. The loading window is closed and the view marked stopped first, CLR
        /// subscribers are told next, then the cache entry for the current sub-project is dropped
        /// (even when caching is off), and last a fresh exception args object is bubbled without
        /// `Ex` set.
        /// </summary>
        private void HoopsCtr_HoopsException(object sender, HoopsEventArgs.HoopsViewBaseEventArgs e)
        {
            _loadindWnd?.Close();
            _loadindWnd = null;
            IsStarted = false;
            HoopsException?.Invoke(this, e);
            RemoveHoopsCtrlCache((this.DataContext as HoopsBaseViewModel).CurSubProjectSeq);
            HoopsEventArgs.HoopsViewExceptionEventArgs ecpecgionArgs = new HoopsEventArgs.HoopsViewExceptionEventArgs();
            ecpecgionArgs.RoutedEvent = HoopsViewExceptionEvent;
            ecpecgionArgs.Source = this;
            ecpecgionArgs.HoopsCtrl = this.HoopsCtr;
            ecpecgionArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            RaiseEvent(ecpecgionArgs);
        }

        private void HoopsCtr_HandleCreated(object sender, EventArgs e)
        {
            HoopsCtrlCtreated?.Invoke(this, e);
        }
        #endregion

        #region 页面事件==========================================
        /// <summary>
        /// Skipped in the designer. Because WPF can raise `Loaded` more than once, the view model
        /// may receive `LoadedView` again after a re-parent.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                _viewModel.LoadedView(this);
                if (IsImmediateStartHoops == true)
                {
                    StartHoops();
                }
                // The parent window is stored as the control's `Tag`. `LoadHoopsCtrlCache` and
                // `ExitFullScreen` reapply it whenever the control is re-hosted.
                _parentWnd = Window.GetWindow(this);
                this.HoopsCtr.Tag = _parentWnd;
            }
        }

        /// <summary>
        /// Runs without a design-mode check. It closes the loading and toolbar windows and removes
        /// every DevExpress Messenger registration made for this view as recipient.
        /// </summary>
        private void hoopsView_Unloaded(object sender, RoutedEventArgs e)
        {
            _viewModel.UnloadView();
            _parentWnd = null;
            _loadindWnd?.Close();
            _loadindWnd = null;
            CloseToolBarWnd();
            DevExpress.Mvvm.Messenger.Default.Unregister(this);
        }
        #endregion

        #region IHoopsView方法=====================================
        /// <summary>
        /// The control is captured up front so the raised args name the control as it was when the
        /// failure was reported. In cache mode the control is only unhosted and stripped of events,
        /// and the `HoopsCtr` reference stays. Otherwise it is closed through `CloseHoops`.
        /// </summary>
        public void ProcLoadException(Exception ex)
        {
            HoopsControl hoopsCtrl = this.HoopsCtr;
            _loadindWnd?.Close();
            _loadindWnd = null;
            CloseToolBarWnd();
            if (this.IsUseHoopsCtrlCache)
            {
                HoopsHost.Child = null;
                HoopsCtr?.ClearAllEvents();
            }
            else
            {
                CloseHoops();
            }
            HoopsEventArgs.HoopsViewExceptionEventArgs ecpecgionArgs = new HoopsEventArgs.HoopsViewExceptionEventArgs();
            ecpecgionArgs.RoutedEvent = HoopsViewExceptionEvent;
            ecpecgionArgs.Source = this;
            ecpecgionArgs.HoopsCtrl = hoopsCtrl;
            ecpecgionArgs.Ex = ex;
            ecpecgionArgs.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            RaiseEvent(ecpecgionArgs);
        }

        /// <summary>
        /// Does nothing in the designer. `ReStartHoops` below has no such guard.
        /// </summary>
        public void StartHoops()
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.HoopsCtr.Start(0);
            }
        }

        public void ReStartHoops()
        {
            this.HoopsCtr.ReStart();
        }

        /// <summary>
        /// Without the cache, the control is closed but stays hosted and referenced. With the
        /// cache, it is also unhosted and the field is nulled. Members that dereference `HoopsCtr`
        /// without `?.` then need a control loaded again, for example through `LoadHoopsCtrlCache`.
        /// </summary>
        public void CloseHoops()
        {
            IsStarted = false;
            this.HoopsCtr?.Close();

            if(this.IsUseHoopsCtrlCache)
            {
                HoopsCtr?.ClearAllEvents();
                HoopsHost.Child = null;
                this.HoopsCtr = null;
            }
        }

        /// <summary>
        /// Both the host and this control are toggled, so the parent layout reserves or frees the
        /// space as well.
        /// </summary>
        public void ShowHoops()
        {
            this.HoopsHost.Visibility = Visibility.Visible;
            this.Visibility = Visibility.Visible;
        }

        public void HideHoops()
        {
            this.HoopsHost.Visibility = Visibility.Collapsed;
            this.Visibility = Visibility.Collapsed;
        }

        public void FilterHoops(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode)
        {
            this.HoopsCtr.Filter(componentNum, components, floorNum, floorIds, displayMode);
        }

        /// <summary>
        /// The `params` array is passed on as a single array, not re-expanded.
        /// </summary>
        public void SendCommandMessage(int ver, bool isAsyn,  HoopsCommandType CommandType, params object[] args)
        {
            this.HoopsCtr.SendCommandMessage(ver, isAsyn, CommandType,args);
        }

        /// <summary>
        /// The same control instance is moved into the new window's host rather than re-created,
        /// and its `Tag` now points at that window. The host stays hidden until `SizeChanged`
        /// reports at least the primary screen size. For example, on a 1920×1080 primary screen the
        /// host appears only once the window is 1920×1080 or larger. Each call builds a new window.
        /// </summary>
        public void GoFullScreen()
        {
            _fullScreenWnd = new FullScreenWnd();

            _fullScreenWnd.Owner = _parentWnd;
            _fullScreenWnd.HoopsHost.Visibility = Visibility.Hidden;
            _fullScreenWnd.HoopsHost.Child = HoopsCtr;
            _fullScreenWnd.WindowStyle = WindowStyle.None;

            _fullScreenWnd.WindowState = WindowState.Maximized;

            _fullScreenWnd.Hide();

            HoopsCtr.Tag = _fullScreenWnd;

            // Once the full-screen window is loaded, the toolbar and viewport windows are moved
            // onto its placeholder borders.
            _fullScreenWnd.Loaded += (o, e) =>
            {
                ChangeToolBarWndPos(_fullScreenWnd, _fullScreenWnd.ToolBarPlace, _fullScreenWnd.ViewPortPlace);
            };

            _fullScreenWnd.SizeChanged += (o, e) =>
            {
                if (_fullScreenWnd.ActualWidth >= System.Windows.SystemParameters.PrimaryScreenWidth
                    && _fullScreenWnd.ActualHeight >= System.Windows.SystemParameters.PrimaryScreenHeight)
                {
                    _fullScreenWnd.HoopsHost.Visibility = Visibility.Visible;
                }
            };

            _fullScreenWnd.ShowActivated = true;
            _fullScreenWnd.Show();
        }

        /// <summary>
        /// Requires an earlier `GoFullScreen`, because `_fullScreenWnd` is dereferenced directly.
        /// </summary>
        public void ExitFullScreen()
        {
            _fullScreenWnd.Hide();
            // Attached just before `Close`, so it runs synchronously during the close. It moves
            // the control back into this view's host, restores the parent `Tag` and moves the
            // toolbar windows back before the field is nulled.
            _fullScreenWnd.Closing += (e, s) =>
            {
                HoopsHost.Child = HoopsCtr;
                HoopsCtr.Tag = _parentWnd;
                ChangeToolBarWndPos(_parentWnd, ToolBarPlace, ViewPortPlace);
            };

            _fullScreenWnd.Close();
            _fullScreenWnd = null;
        }

        /// <summary>
        /// Arguments go to the control unchanged and in the same order.
        /// </summary>
        public void LoadComponent(int LoadCommandType, int LoadType, int FloorMark, int FloorID, int Ver, string ModelPath)
        {
            this.HoopsCtr.LoadModel(LoadCommandType, LoadType, FloorMark, FloorID, Ver, ModelPath);
        }

        public void SetHighLight(List<string> handles)
        {
            this.HoopsCtr.SetHighLight(handles);
        }

        /// <summary>
        /// Changes no state here. It only bubbles the requested sequence and the current control,
        /// and handlers decide what switching means.
        /// </summary>
        public void SwitchProject(int subProjectSeq)
        {
            VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs.HoopsViewBaseEventArgs a =
                new HoopsEventArgs.HoopsViewBaseEventArgs(HoopsSubProjectChangingEvent,this);
            a.CurSubProjectSeq = subProjectSeq;
            a.HoopsCtrl = this.HoopsCtr;
            this.RaiseEvent(a);
        }

        public void SetContextMenu(List<Tuple<int, string>> menus)
        {
            this.HoopsCtr.SetContextMemu(menus);
        }

        public HoopsControl GetHoopsCtrl()
        {
            return this.HoopsCtr;
        }
        #endregion

        #region IHoopsCache方法==================================
        /// <summary>
        /// In cache mode the current control is detached: events cleared, hidden, unhosted and the
        /// field nulled, without being closed or stored in the cache here. A loading window is then
        /// shown, owned by `_parentWnd`, reusing an existing one. The method always returns true.
        /// </summary>
        public bool PreviewLoading(int? ver, int curSubProjectSeq, int floorid)
        {
            if (this.IsUseHoopsCtrlCache)
            {
                if (HoopsCtr != null)
                {
                    HoopsCtr.ClearAllEvents();
                    HoopsCtr.Hide();
                    this.HoopsHost.Child = null;
                    HoopsCtr = null;
                }
            }

            if(_loadindWnd == null)
            {
                _loadindWnd = new LoadingWnd();
            }
            _loadindWnd.Show(_parentWnd);
            return true;
        }

        /// <summary>
        /// `HoopsCtrl` in the args is whatever `HoopsCtr` holds now. After `PreviewLoading` in
        /// cache mode that is null until a control is hosted again.
        /// </summary>
        public void BeforeLoad()
        {
            VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs.HoopsViewBaseEventArgs a =
                new HoopsEventArgs.HoopsViewBaseEventArgs(HoopsBeginModelLoadEvent,this);
            a.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            a.HoopsCtrl = this.HoopsCtr;
            this.RaiseEvent(a);
        }

        /// <summary>
        /// Needs a non-null `HoopsCtr`, since `ReSetHoopsView` is called directly. The toolbar
        /// windows are created after the reset so the viewport window receives the control that was
        /// just loaded.
        /// </summary>
        public void AfterLoad()
        {
            _loadindWnd?.Close();
            _loadindWnd = null;

            HoopsCtr.ReSetHoopsView();

            CreateToolBarWnd();


            VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs.HoopsViewBaseEventArgs a =
                new HoopsEventArgs.HoopsViewBaseEventArgs(HoopsModelLoadedEvent, this);
            a.CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq;
            a.HoopsCtrl = this.HoopsCtr;
            this.RaiseEvent(a);
        }

        /// <summary>
        /// These four members delegate to the process-wide `HoopsCtrlCache.CurrentCache`. Callers
        /// in this view use the current sub-project sequence as the key.
        /// </summary>
        public void SetHoopsCtrlCache(int key, HoopsControl hoopsCtrl)
        {
            HoopsCtrlCache.CurrentCache.SetHoopsCtrl(key, hoopsCtrl);
        }

        public HoopsControl GetHoopsCtrlCache(int key, bool isClearEvents)
        {
            return HoopsCtrlCache.CurrentCache.GetHoopsCtrl(key, isClearEvents);
        }

        public bool CheckHoopsCtrl(int key)
        {
            return HoopsCtrlCache.CurrentCache.CheckHoopsCtrl(key);
        }

        /// <summary>
        /// If the key is cached and its control differs from the current one, that control is taken
        /// with events cleared, given the parent `Tag` and sized to the host, with sizes truncated
        /// to int (812.6 becomes 812), then wired and hosted. If it is already the current control,
        /// nothing changes. An uncached key gets a new control from the cache, which is wired and
        /// hosted without explicit sizing.
        /// </summary>
        public void LoadHoopsCtrlCache(int key)
        {
            if (HoopsCtrlCache.CurrentCache.CheckHoopsCtrl(key))
            {
                if(GetHoopsCtrlCache(key,false)!=HoopsCtr)
                {
                    HoopsCtr = GetHoopsCtrlCache(key,true);
                    HoopsCtr.Tag = _parentWnd;
                    HoopsCtr.Width = (int)HoopsHost.ActualWidth;
                    HoopsCtr.Height = (int)HoopsHost.ActualHeight;
                    InitHoopsCtrlEvent(this.HoopsCtr);
                    HoopsHost.Child = HoopsCtr;
                }
            }
            else
            {
                HoopsCtr = HoopsCtrlCache.CurrentCache.CreateHoopsCtrl(key);
                HoopsCtr.Tag = _parentWnd;
                InitHoopsCtrlEvent(this.HoopsCtr);
                HoopsHost.Child = HoopsCtr;
            }
        }

        public void RemoveHoopsCtrlCache(int key)
        {
            HoopsCtrlCache.CurrentCache.RemoveHoopsCtrl(key);
        }


        /// <summary>
        /// Toolbars and the control are closed only when `key` is the current sub-project. The
        /// cache entry for `key` is removed in every case.
        /// </summary>
        public void Close(int key)
        {
            if((this.DataContext as HoopsViewModel).CurSubProjectSeq==key)
            {
                CloseToolBarWnd();
                CloseHoops();
            }
            HoopsCtrlCache.CurrentCache.RemoveHoopsCtrl(key);
        }


        /// <summary>
        /// All four `Load` overloads forward to the view model with -2 in the sixth position and
        /// null for omitted values. If `DataContext` is not a `HoopsViewModel`, they do nothing.
        /// </summary>
        public void Load(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDb, string businessDb, int loadType, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            (this.DataContext as HoopsViewModel)?.Load(ver, curSubProjectSeq, subProjects, modelDb, businessDb, -2, loadType, arg1, arg2, arg3);
        }

        public void Load(int curSubProjectSeq, List<ItemObject> subProjects, string modelDb, string businessDb, int loadType, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            (this.DataContext as HoopsViewModel)?.Load(null, curSubProjectSeq, subProjects, modelDb, businessDb, -2, loadType, arg1, arg2, arg3);
        }

        public void Load(int curSubProjectSeq, string modelDb, string businessDb, int loadType, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            (this.DataContext as HoopsViewModel)?.Load(null, curSubProjectSeq, null, modelDb, businessDb, -2, loadType, arg1, arg2, arg3);
        }

        /// <summary>
        /// Uses sub-project 0, no business database and load type 1.
        /// </summary>
        public void Load(string modelDb)
        {
            (this.DataContext as HoopsViewModel)?.Load(null, 0, null, modelDb, null, -2, 1, null, null, null);
        }

        /// <summary>
        /// 窗体缓存
        /// </summary>
        private void CreateToolBarWnd()
        {
            // The toolbar window is built once and then only re-shown. The viewport window is
            // re-pointed at the current `HoopsCtr` on each call, because cache loading may have
            // swapped the control.
            if (_toolBarWnd == null)
            {
                _toolBarWnd = new HoopsViewToolBarWnd(this, this.DataContext as HoopsBaseViewModel, ToolBarPlace);
            }
            _toolBarWnd.Show();

            if (_hoopsViewPortWnd == null)
            {
                _hoopsViewPortWnd = new HoopsViewPortWnd(this, this.HoopsCtr, this.DataContext as HoopsBaseViewModel, ViewPortPlace);
            }
            else
            {
                _hoopsViewPortWnd.HoopsCtrl = HoopsCtr;
            }

            _hoopsViewPortWnd.Show();
        }
        /// <summary>
        /// Both references are nulled after closing so `CreateToolBarWnd` builds new windows next
        /// time.
        /// </summary>
        private void CloseToolBarWnd()
        {
            _toolBarWnd?.Close();
            _hoopsViewPortWnd?.Close();

            _toolBarWnd = null;
            _hoopsViewPortWnd = null;
        }
        /// <summary>
        /// `place[0]` positions the toolbar window and `place[1]` the viewport window. Callers must
        /// pass both borders in that order.
        /// </summary>
        private void ChangeToolBarWndPos(Window ownerwnd, params Border[] place)
        {
            if (_toolBarWnd is HoopsViewToolBarWnd)
                (_toolBarWnd as HoopsViewToolBarWnd)?.ChangeToolBarPos(ownerwnd, place[0]);

            _hoopsViewPortWnd?.ChangeToolBarPos(ownerwnd, place[1]);
        }


        /// <summary>
        /// A forced close always ends the control through `CloseHoops`. Otherwise, with the cache
        /// on, the live control is stored under the current sub-project and unhosted without being
        /// closed, so a later `LoadHoopsCtrlCache` can bring it back. With the cache off, it is
        /// closed.
        /// </summary>
        public void Close(bool isForceClose)
        {
            _loadindWnd?.Close();
            _loadindWnd = null;

            CloseToolBarWnd();
            if (isForceClose)
            {
                CloseHoops();
            }
            else
            {
                if (this.IsUseHoopsCtrlCache)
                {
                    if (this.HoopsCtr != null)
                    {
                        SetHoopsCtrlCache((this.DataContext as HoopsViewModel).CurSubProjectSeq, this.HoopsCtr);
                        this.HoopsHost.Child = null;
                        this.HoopsCtr = null; 
                    }
                }
                else
                {
                    CloseHoops();
                }
            }
        }

        public string GetModelFile()
        {
            // A direct cast: a null `DataContext` yields null, while a `DataContext` of an
            // unrelated type throws.
            return ((HoopsBaseViewModel)this.DataContext)?.ModelDbPath;
        }

        public void SetHighLight(object floorshowid, List<string> handles)
        {
            // `Convert.ToInt32` turns null into 0 and a numeric string such as "12" into 12. A
            // value it cannot convert throws before the view model is reached.
            int id = Convert.ToInt32(floorshowid);
            (this.DataContext as HoopsViewModel).SetComEntHighLight(handles, id);
        }

        /// <summary>
        /// Delegates to the view model and assumes `DataContext` is a `HoopsViewModel`.
        /// </summary>
        public List<Tuple<string, string, string>> GetEntObjAttrs(int objid)
        {
            return (this.DataContext as HoopsViewModel).GetEntObjAttrs(objid);
        }

        #endregion
    }
}
