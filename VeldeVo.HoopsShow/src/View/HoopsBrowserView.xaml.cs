/*
 * Hosts the HoopsControl named HoopsCtr inside this WPF user control, binds it to a view model and
 * re-raises the control's CLR events as routed events on this view, stamping each with this view
 * as Source, the control and the view model's CurSubProjectSeq. The constructor creates the view
 * model and subscribes to the control. UserControl_Loaded hands this view to the view model,
 * optionally starts the control and records the owning window. A load runs BeforeLoad, which may
 * show a loading window, then AfterLoad, which closes it and opens the toolbar, viewport and model
 * pin windows placed over the ToolBarPlace, ViewPortPlace and ModelPinBarPlace borders.
 * GoFullScreen and ExitFullScreen move the control and those windows into a maximized window and
 * back, and exception, close and unload paths tear the windows down.
 */
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.StatusManager;
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using DevExpress.Mvvm;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;
using System.ComponentModel;
using VeldeVo.TORMEZO.HoopsShow.Interface;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// HoopsBrowserView.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsBrowserView : UserControl, IHoopsBrower, IHoopsContainer
	{
        #region 内部成员

        /// <summary>
        /// Window that holds this control, captured in UserControl_Loaded; it stays null before
        /// Loaded, so loading windows and the full-screen window created earlier get a null owner.
        /// </summary>
        private Window _parentWnd = null;
       
        /// <summary>
        /// Declared as Window but always built as HoopsViewToolBarWnd, which ChangeToolBarWndPos
        /// relies on when it casts it back.
        /// </summary>
        private Window _toolBarWnd = null;

        /// <summary>
        /// Satellite windows built by CreateToolBarWnd and set back to null by CloseToolBarWnd, so
        /// the next AfterLoad builds fresh ones.
        /// </summary>
        private HoopsModelPinListWnd _hoopsModelPinLisWnd = null;
        private HoopsViewPortWnd _hoopsViewPortWnd = null;

        /// <summary>
        /// Same object as DataContext; assigned once in the constructor and read by every
        /// forwarding handler for CurSubProjectSeq.
        /// </summary>
        private HoopsBaseViewModel _viewModel = null;

        /// <summary>
        /// Set true only after HoopsStarted subscribers have run, and set false by CloseHoops and
        /// by the control's exception handler.
        /// </summary>
        public bool IsStarted { get; set; } = false;

        /// <summary>
        /// Null while no model pin window exists, that is before AfterLoad or after
        /// CloseToolBarWnd.
        /// </summary>
        public bool? IsExpendPinList
        {
            get
            {
                return _hoopsModelPinLisWnd?.IsExpanded;
            }
        }

        #endregion

        #region 委托事件

        /// <summary>
        /// Plain CLR events invoked directly with the control's own args; unlike the routed events
        /// below they do not bubble and get no Source or CurSubProjectSeq stamped here.
        /// </summary>
        public event EventHandler<HoopsViewStartedEventArgs> HoopsStarted;
        public event EventHandler<HoopsViewBaseEventArgs> HoopsLoadDataCompleted;

        public event EventHandler<HoopsViewBaseEventArgs> HoopsClosed;

        public event EventHandler<EventArgs> HoopsCtrlCtreated;

        public event EventHandler<HoopsViewBaseEventArgs> HoopsException;

        #endregion

        #region 依赖项属性

        private static readonly Type _typeofThis = typeof(HoopsBrowserView);

        /// <summary>
        /// Default true; copied to the view model in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty IsReStartLoadProperty =
            DependencyProperty.Register("IsReStartLoad", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool IsReStartLoad
        {
            get { return (bool)GetValue(IsReStartLoadProperty); }
            set { SetValue(IsReStartLoadProperty, value); }
        }

        /// <summary>
        /// Registered as "IsImmediateStart" but wrapped as IsImmediateStartHoops; when true,
        /// UserControl_Loaded starts the control.
        /// </summary>
        public static readonly DependencyProperty IsImmediateStartProperty =
            DependencyProperty.Register("IsImmediateStart", typeof(bool), _typeofThis, new PropertyMetadata(false));
        public bool IsImmediateStartHoops
        {
            get { return (bool)GetValue(IsImmediateStartProperty); }
            set { SetValue(IsImmediateStartProperty, value); }
        }

        /// <summary>
        /// This and the other Allow… flags below default to true and are copied to the view model
        /// only in OnApplyTemplate; no change callback is registered, so values set later do not
        /// reach the view model through this code.
        /// </summary>
        public static readonly DependencyProperty AlloShowSettingBtnProperty =
           DependencyProperty.Register("AlloShowSettingBtn", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AlloShowSettingBtn
        {
            get { return (bool)GetValue(AlloShowSettingBtnProperty); }
            set { SetValue(AlloShowSettingBtnProperty, value); }
        }

        public static readonly DependencyProperty AllowShowFullScreenBtnProperty =
          DependencyProperty.Register("AllowShowFullScreenBtn", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowFullScreenBtn
        {
            get { return (bool)GetValue(AllowShowFullScreenBtnProperty); }
            set { SetValue(AllowShowFullScreenBtnProperty, value); }
        }

        public static readonly DependencyProperty AllowShowPropertyMenuProperty =
          DependencyProperty.Register("AllowShowPropertyMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));

        public bool AllowShowPropertyMenu
        {
            get { return (bool)GetValue(AllowShowPropertyMenuProperty); }
            set { SetValue(AllowShowPropertyMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowDatumMenuProperty =
          DependencyProperty.Register("AllowShowDatumMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowDatumMenu
        {
            get { return (bool)GetValue(AllowShowDatumMenuProperty); }
            set { SetValue(AllowShowDatumMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowCostMenuProperty =
          DependencyProperty.Register("AllowShowCostMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowCostMenu
        {
            get { return (bool)GetValue(AllowShowCostMenuProperty); }
            set { SetValue(AllowShowCostMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowQrCodeMenuProperty =
            DependencyProperty.Register("AllowShowQrCodeMenu", typeof(bool), _typeofThis,new PropertyMetadata(true));
        public bool AllowShowQrCodeMenu
        {
            get { return (bool)GetValue(AllowShowQrCodeMenuProperty); }
            set { SetValue(AllowShowQrCodeMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowProjectsComboboxProperty =
            DependencyProperty.Register("AllowShowProjectsCombobox", typeof(bool), _typeofThis, new PropertyMetadata(false));
        public bool AllowShowProjectsCombobox
        {
            get { return (bool)GetValue(AllowShowProjectsComboboxProperty); }
            set { SetValue(AllowShowProjectsComboboxProperty, value); }
        }

        public static readonly DependencyProperty AllowShowWorkSegmentsComboboxProperty =
            DependencyProperty.Register("AllowShowWorkSegmentsCombobox", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowWorkSegmentsCombobox
        {
            get { return (bool)GetValue(AllowShowWorkSegmentsComboboxProperty); }
            set { SetValue(AllowShowWorkSegmentsComboboxProperty, value); }
        }

        public static readonly DependencyProperty LoadCommandTypeProperty =
            DependencyProperty.Register("LoadCommandType", typeof(Enums.LoadCommandType), _typeofThis, new PropertyMetadata(Enums.LoadCommandType.Other));
        public Enums.LoadCommandType LoadCommandType
        {
            get { return (Enums.LoadCommandType)GetValue(LoadCommandTypeProperty); }
            set { SetValue(LoadCommandTypeProperty, value); }
        }

        #region 右键菜单事件

        /// <summary>
        /// AddOwner returns the same RoutedEvent instance as the helper's, so handlers added
        /// through this identifier or through the helper's receive the same raised event.
        /// </summary>
        public static readonly RoutedEvent HoopsEntAttriMenuClickedEvent = HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent.AddOwner(_typeofThis);
        /// <summary>
        /// The accessors attach directly to the helper's routed event, so "+=" on this view
        /// registers a routed handler on this element.
        /// </summary>
        public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntAttriMenuClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsEntAttriMenuClickedEvent, value); }
        }


        public static readonly RoutedEvent HoopsEntCostMenuClickedEvent = HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntCostMenuClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsEntCostMenuClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntDatumMenuClickedEvent = HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntDatumMenuClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsEntDatumMenuClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntQrCodeMenuClickedEvent = HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementContextMenuEventArgs> HoopsEntQrCodeMenuClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsEntQrCodeMenuClickedEvent, value); }
        }
        #endregion

        public static readonly RoutedEvent HoopsEntDoubleClickedEvent = HoopsOperateEventHelper.HoopsEntDoubleClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementHittedEventArgs> HoopsEntDoubleClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsLabelClickedEvent = HoopsOperateEventHelper.HoopsLabelClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementHittedEventArgs> HoopsLabelClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsLabelClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsLabelClickedEvent, value); }
        }

        public static readonly RoutedEvent HoopsEntitiesSelectedEvent = HoopsOperateEventHelper.HoopsEntitiesSelectedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementsSelectedEventArgs> HoopsEntitiesSelected
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsEntitiesSelectedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsEntitiesSelectedEvent, value); }
        }

        /// <summary>
        /// Raised first for every context menu click; handlers that set Handled stop the per-menu
        /// events below from firing.
        /// </summary>
        public static readonly RoutedEvent HoopsMenuClickedEvent = HoopsOperateEventHelper.HoopsMenuClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewBaseEventArgs> HoopsMenuClicked
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsMenuClickedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsMenuClickedEvent, value); }
        }


        public static readonly RoutedEvent HoopsModelLoadedEvent = HoopsOperateEventHelper.HoopsModelLoadedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewBaseEventArgs> HoopsModelLoaded
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsModelLoadedEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsModelLoadedEvent, value); }
        }

        public static readonly RoutedEvent HoopsBeginModelLoadEvent = HoopsOperateEventHelper.HoopsBeginModelLoadEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewBaseEventArgs> HoopsBeginModelLoad
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsBeginModelLoadEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsBeginModelLoadEvent, value); }
        }

        /// <summary>
        /// Carries progress from the control; HoopsCtr_HoopsLoadingProcess also writes the same
        /// progress to the loading window.
        /// </summary>
        public static readonly RoutedEvent HoopsModelLoadingEvent = HoopsOperateEventHelper.HoopsModelLoadingEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewModelLoadingEventArgs> HoopsModelLoading
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsModelLoadingEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsModelLoadingEvent, value); }
        }

        public static readonly RoutedEvent HoopsViewExceptionEvent = HoopsOperateEventHelper.HoopsViewExceptionEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewExceptionEventArgs> HoopsViewException
        {
            add { AddHandler(HoopsOperateEventHelper.HoopsViewExceptionEvent, value); }
            remove { RemoveHandler(HoopsOperateEventHelper.HoopsViewExceptionEvent, value); }
        }

        /// <summary>
        /// The only routed event registered by this class itself rather than borrowed with
        /// AddOwner; it bubbles and is raised by HoopsStaComInfos.
        /// </summary>
        public static readonly RoutedEvent HoopsStatEntInfoEvent =
        EventManager.RegisterRoutedEvent("HoopsStatEntInfo", RoutingStrategy.Bubble, typeof(EventHandler<HoopsViewStatElementInfoEventArgs>), _typeofThis);

        public event EventHandler<HoopsViewStatElementInfoEventArgs> HoopsStatEntInfo
        {
            add { AddHandler(HoopsStatEntInfoEvent, value); }
            remove { RemoveHandler(HoopsStatEntInfoEvent, value); }
        }
        #endregion

        #region 构造方法

        /// <summary>
        /// Non-null only between GoFullScreen and ExitFullScreen.
        /// </summary>
        FullScreenWnd _fullScreenWnd = null;

        /// <summary>
        /// InitializeComponent must run first because it creates HoopsCtr and the other named XAML
        /// elements that the next steps use.
        /// </summary>
        public HoopsBrowserView()
        {
            InitializeComponent();

            // DataContext is set to the view model so XAML bindings and ProcLoadException, which
            // reads DataContext, see the same instance.
            _viewModel = HoopsBrowserViewModel.Create();
            this.DataContext = _viewModel;

            // Subscribes once, for the lifetime of this view; the handlers are not removed on
            // unload.
            InitHoopsCtrlEvent(HoopsCtr);
        }

        #endregion
        public int LoadStatus { get; set; } = 0;

        /// <summary>
        /// Pushes the dependency property values into the view model when the template is applied,
        /// for example AllowShowCostMenu=false becomes ShowCostMenu=false.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _viewModel.ShowSettingBtn = this.AlloShowSettingBtn;
            _viewModel.ShowFullScreenBtn = AllowShowFullScreenBtn;
            _viewModel.ShowCostMenu = AllowShowCostMenu;
            _viewModel.ShowDatumMenu = AllowShowDatumMenu;
            _viewModel.ShowPropertyMenu = AllowShowPropertyMenu;
            _viewModel.ShowQrCodeMenu = AllowShowQrCodeMenu;
            // The date mode tree combobox is always shown; it has no matching dependency property.
            _viewModel.ShowDateModeTreeComboBox = true;
            _viewModel.ShowWorkSegmentCombobox = AllowShowWorkSegmentsCombobox;
            _viewModel.IsReStartLoad = this.IsReStartLoad;
        }

        private LoadingWnd _loadindWnd = null;
        /// <summary>
        /// Handles a load failure: closes the loading window and satellite windows, shuts the
        /// control down, then reports through HoopsViewException with the exception attached.
        /// </summary>
        public void ProcLoadException(Exception ex)
        {
            if (_loadindWnd != null)
            {
                _loadindWnd.Close();
                _loadindWnd = null;
            }
            CloseToolBarWnd();
            CloseHoops();
            // CurSubProjectSeq is read through DataContext, so this relies on DataContext still
            // being the HoopsBaseViewModel set in the constructor.
            HoopsViewExceptionEventArgs args = new HoopsViewExceptionEventArgs()
            {
                RoutedEvent = HoopsViewExceptionEvent,
                Source = this,
                HoopsCtrl = this.HoopsCtr,
                Ex = ex,
                CurSubProjectSeq = (this.DataContext as HoopsBaseViewModel).CurSubProjectSeq
            };
            // Raised after cleanup, so handlers see IsStarted false and no satellite windows open.
            this.RaiseEvent(args);
        }

        #region Public Method

        /// <summary>
        /// 启动Hoops
        /// </summary>
        public void StartHoops()
        {
			// Skipped in the designer so the control is not started while the XAML is being
			// edited.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.HoopsCtr.Start();
			}
		}


        /// <summary>
        /// 重启Hoops
        /// </summary>
        public void ReStartHoops()
        {
            // Forwards to the control without touching IsStarted; it becomes true again only when
            // HoopsStarted fires.
            this.HoopsCtr.ReStart();
        }

        /// <summary>
        /// 关闭HOOPs
        /// </summary>
        public void CloseHoops()
        {
            // Cleared before the null check, so IsStarted is false even if HoopsCtr is null.
            IsStarted = false;
            if (this.HoopsCtr != null)
            {
                this.HoopsCtr.Close();
            }
        }

        /// <summary>
        /// 显示Hoops
        /// </summary>
        public void ShowHoops()
        {
            // Both the host and this control are toggled; HideHoops collapses both, so layout
            // space is released too.
            HoopsHost.Visibility = Visibility.Visible;
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 隐藏Hoops
        /// </summary>
        public void HideHoops()
        {
            HoopsHost.Visibility = Visibility.Collapsed;
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Pass-through to the control; counts and id lists are forwarded as given.
        /// </summary>
        public void FilterHoops(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode)
        {
            this.HoopsCtr.Filter(componentNum, components, floorNum, floorIds, displayMode);
        }

        /// <summary>
        /// 消息转发
        /// </summary>
        public void SendCommandMessage(int ver, bool isAsyn, Enums.HoopsCommandType CommandType, params Object[] args)
        {
            // The params array reaches the control as a single object array.
            this.HoopsCtr.SendCommandMessage(ver, isAsyn, CommandType, args);
        }


        /// <summary>
        /// 全屏
        /// </summary>
        public void GoFullScreen()
        {
            // Creates a fresh maximized, borderless window owned by the parent window and moves
            // the control into it.
            _fullScreenWnd = new FullScreenWnd();
            _fullScreenWnd.Owner = this._parentWnd;
            // Assigning the control as the full-screen host's child moves it out of this view;
            // ExitFullScreen moves it back.
            _fullScreenWnd.HoopsHost.Child = this.HoopsCtr;
            _fullScreenWnd.WindowStyle = WindowStyle.None;
            _fullScreenWnd.WindowState = WindowState.Maximized;
            // Hidden first so the window is only displayed by the explicit Show below, after the
            // Loaded handler is attached.
            _fullScreenWnd.Hide();

            // Tag always points at the window currently holding the control: the parent window
            // normally, this window while full screen.
            this.HoopsCtr.Tag = _fullScreenWnd;

            // Satellite windows can only be placed once the full-screen placeholders are laid out,
            // so repositioning waits for Loaded; the three borders are passed in toolbar,
            // viewport, pin list order as ChangeToolBarWndPos expects.
            _fullScreenWnd.Loaded += (o, e) =>
            {
                ChangeToolBarWndPos(_fullScreenWnd,
                    _fullScreenWnd.ToolBarPlace, _fullScreenWnd.ViewPortPlace, _fullScreenWnd.ModelPinBarPlace);
            };

            _fullScreenWnd.ShowActivated = true;
            _fullScreenWnd.Show();
        }
        
        /// <summary>
        /// 全屏退出
        /// </summary>
        public void ExitFullScreen()
        {
            // Requires a prior GoFullScreen, since _fullScreenWnd is used without a null check;
            // the handler is attached right before Close so it runs during that call.
            _fullScreenWnd.Closing += (e, s) =>
            {
                //子窗体去掉控件
                this.HoopsHost.Child = this.HoopsCtr;
                // Restores Tag and moves the satellite windows back onto this view's own
                // placeholders before the full-screen window goes away.
                this.HoopsCtr.Tag = _parentWnd;

                ChangeToolBarWndPos(_parentWnd, this.ToolBarPlace, this.ViewPortPlace, ModelPinBarPlace);

            };

            _fullScreenWnd.Close();
            // Cleared so the next GoFullScreen builds a new window.
            _fullScreenWnd = null;
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        public void LoadComponent(int LoadCommandType, int LoadType, int FloorMark, int FloorID, int Ver, String ModelPath)
        {
            // Pass-through; the values are handed to the control unchanged.
            this.HoopsCtr.LoadModel(LoadCommandType, LoadType, FloorMark, FloorID, Ver, ModelPath);
        }

        public void SetHighLight(List<string> handles)
        {
            this.HoopsCtr.SetHighLight(handles);
        }

        public void SetContextMenu(List<Tuple<int, string>> menus)
        {
            // Forwards the list of id and caption pairs to the control's SetContextMemu.
            this.HoopsCtr.SetContextMemu(menus);
        }


        public HoopsControl GetHoopsCtrl()
        {
            return HoopsCtr;
        }

        /// <summary>
        /// 加载前处理
        /// </summary>
        public void BeforeLoad()
        {
            // Announces an upcoming load; a handler that sets Handled takes over progress display
            // and no loading window is created.
            HoopsViewBaseEventArgs args = new HoopsViewBaseEventArgs(HoopsBeginModelLoadEvent, this)
            {
                CurSubProjectSeq = _viewModel.CurSubProjectSeq,
                HoopsCtrl = HoopsCtr
            };
            this.RaiseEvent(args);

            //如果没有处理会执行下列方法
            if (!args.Handled) {
               
                // Progress from HoopsModelLoading is written into this window until AfterLoad or
                // an error closes it.
                _loadindWnd = new LoadingWnd();
                // Owned by the parent window, which is null if called before Loaded.
                _loadindWnd.Show(_parentWnd);
            }

        }

        public void AfterLoad()
        {
            // Closes the loading window first, then opens the satellite windows, and only then
            // raises HoopsModelLoaded, so handlers can rely on the toolbar windows existing.
            if (_loadindWnd != null)
            {
                _loadindWnd.Close();
            }

            // Reuses windows still alive from an earlier load, except those cleared by
            // CloseToolBarWnd.
            this.CreateToolBarWnd();

            HoopsViewBaseEventArgs args = new HoopsViewBaseEventArgs(HoopsModelLoadedEvent, this)
            {
                CurSubProjectSeq = _viewModel.CurSubProjectSeq,
                HoopsCtrl = HoopsCtr
            };
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 统计构件信息
        /// </summary>
        public void HoopsStaComInfos(int method, IEnumerable<string> ObjIDs, IEnumerable<int> FloorIDs, IEnumerable<int> Comtypes, IEnumerable<int> WorksegIDs)
        {
            // Packs the statistics request into HoopsStatEntInfo args and raises it; this view
            // does no counting itself.
            HoopsViewStatElementInfoEventArgs args = new HoopsViewStatElementInfoEventArgs(HoopsStatEntInfoEvent, this)
            {
                CurSubProjectSeq = _viewModel.CurSubProjectSeq,
                HoopsCtrl = HoopsCtr,
                Comtypes = Comtypes,
                FloorIDs = FloorIDs,
                WorksegIDs = WorksegIDs,
                ObjIDs = ObjIDs,
                Method = method
            };
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 加载前预处理
        /// </summary>
        public bool PreviewLoading(int? ver, int curSubProjectSeq, int floorid)
        {
            // Its arguments are not used; it only closes the satellite windows and always returns
            // true.
            CloseToolBarWnd();
            return true;
        }
        #endregion

        #region HoopsEvent
        /// <summary>
        /// Each forwarding handler reuses the control's args object, rewriting RoutedEvent and
        /// Source and adding the control and current CurSubProjectSeq before raising it on this
        /// view.
        /// </summary>
        private void HoopsCtr_HoopsEntitiesSelected(object sender, HoopsViewElementsSelectedEventArgs e)
        {
            e.RoutedEvent = HoopsEntitiesSelectedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = _viewModel.CurSubProjectSeq;
            this.RaiseEvent(e);
        }

        private void HoopsCtr_HoopsLabelClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            e.RoutedEvent = HoopsLabelClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = _viewModel.CurSubProjectSeq;
            this.RaiseEvent(e);
        }


        private void HoopsCtr_HoopsEntityDoublClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            e.RoutedEvent = HoopsEntDoubleClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = _viewModel.CurSubProjectSeq;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Two-stage dispatch: the generic HoopsMenuClicked first, then, if nobody handled it, one
        /// specific event chosen by MenuID.
        /// </summary>
        private void HoopsCtr_HoopsMenuClicked(object sender, HoopsViewElementContextMenuEventArgs e)
        {
            e.RoutedEvent = HoopsMenuClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = _viewModel.CurSubProjectSeq;

            this.RaiseEvent(e);
            // A handled generic event suppresses the specific one, for example a handler for
            // HoopsMenuClicked that sets Handled stops HoopsEntCostMenuClicked for MenuID 3.
            if (e.Handled)
            {
                return;
            }

            // 属性
            if (e.MenuID == 1)
            {
                // MenuID 1 maps to attribute, 2 to datum, 3 to cost and 4 to QR code; any other id
                // raises only the generic event.
                e.RoutedEvent = HoopsEntAttriMenuClickedEvent;
                e.Source = this;
                this.RaiseEvent(e);
            }
            // 成本
            else if (e.MenuID == 3)
            {
                e.RoutedEvent = HoopsEntCostMenuClickedEvent;
                e.Source = this;
                this.RaiseEvent(e);
            }
            // 基准
            else if (e.MenuID == 2)
            {
                e.RoutedEvent = HoopsEntDatumMenuClickedEvent;
                e.Source = this;
                this.RaiseEvent(e);
            }
            // 二维码
            else if (e.MenuID == 4)
            {
                e.RoutedEvent = HoopsEntQrCodeMenuClickedEvent;
                e.Source = this;
                this.RaiseEvent(e);
            }
        }

        /// <summary>
        /// The routed event is raised before the loading window is updated, so handlers see the
        /// progress first.
        /// </summary>
        private void HoopsCtr_HoopsLoadingProcess(object sender, HoopsViewModelLoadingEventArgs e)
        {
            e.RoutedEvent = HoopsModelLoadingEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = _viewModel.CurSubProjectSeq;
            this.RaiseEvent(e);

            // Only set when BeforeLoad was not handled; ProcessValue is shown as its string form.
            if (_loadindWnd != null)
            {
                _loadindWnd.SetProcess(e.ProcessName, e.ProcessValue.ToString());
            }
        }

        /// <summary>
        /// Subscribers run before IsStarted is set, so during HoopsStarted they still read false.
        /// </summary>
        private void HoopsCtr_Started(object sender, HoopsViewStartedEventArgs e)
        {
            //转发
            HoopsStarted?.Invoke(this, e);
            IsStarted = true;
        }

        private void HoopsCtr_LoadDataCompleted(object sender, HoopsViewBaseEventArgs e)
        {
            //转发
            HoopsLoadDataCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Reports a control error twice: the CLR HoopsException with the original args, then the
        /// routed HoopsViewException, which carries no exception object here.
        /// </summary>
        private void HoopsCtr_HoopsException(object sender, HoopsViewBaseEventArgs e)
        {
            if (_loadindWnd != null)
            {
                _loadindWnd.Close();
            }
            IsStarted = false;
            //转发
            HoopsException?.Invoke(this, e);
            // Unlike ProcLoadException, the satellite windows and the control are left as they
            // are.
            HoopsViewExceptionEventArgs args = new HoopsViewExceptionEventArgs()
            {
                RoutedEvent = HoopsViewExceptionEvent,
                Source = this,
                HoopsCtrl = this.HoopsCtr,
                CurSubProjectSeq = _viewModel.CurSubProjectSeq
            };
            this.RaiseEvent(args);
        }


        #endregion

        #region Control Event

        /// <summary>
        /// Does nothing in the designer; otherwise the order is view model notification, optional
        /// start, then parent window capture.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // The view model gets this view before the control may start, so its handlers can
            // reach the view.
            _viewModel.LoadedView(this);
            if (IsImmediateStartHoops)
            {
                this.StartHoops();
            }
            // Captured after StartHoops, so Tag is set only here and not before the start call.
            this._parentWnd = Window.GetWindow(this);
            HoopsCtr.Tag = _parentWnd;
        }


        /// <summary>
        /// Closes the loading and satellite windows and unregisters this view from the DevExpress
        /// Messenger; CloseHoops is not called here.
        /// </summary>
        private void hoopsView_Unloaded(object sender, RoutedEventArgs e)
        {
            _viewModel.UnloadView();
            if (_loadindWnd != null)
            {
                _loadindWnd.Close();
                _loadindWnd = null;
            }
            this.CloseToolBarWnd();

            //清除注册信息
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        private void _hoopsModelPinLisWnd_ModelPinDoubleClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            // Pin list double clicks are raised as HoopsLabelClicked, so subscribers receive them
            // through the same event as label clicks in the viewer.
            e.RoutedEvent = HoopsLabelClickedEvent;
            e.Source = this;
            e.HoopsCtrl = this.HoopsCtr;
            e.CurSubProjectSeq = _viewModel.CurSubProjectSeq;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Keeps the viewport window out of the way of an expanded pin list: expanded hides it,
        /// collapsed shows it again.
        /// </summary>
        private void _hoopsModelPinLisWnd_Expanded(object sender, RoutedEventArgs e)
        {
            if (_hoopsViewPortWnd == null)
            {
                return;
            }

            // Hidden rather than Collapsed, which for a window has the same on-screen result of
            // not being shown.
            if (_hoopsModelPinLisWnd.IsExpanded)
            {
                _hoopsViewPortWnd.Visibility = Visibility.Hidden;
            }
            else
            {
                _hoopsViewPortWnd.Visibility = Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// 创建ToolBar窗口
        /// </summary>
        private void CreateToolBarWnd()
        {
            #region ToolBarWnd

            // Built once and reused while it lives; Show runs on every call.
            if (_toolBarWnd == null)
            {
                _toolBarWnd = new HoopsViewToolBarWnd(this, _viewModel, this.ToolBarPlace);
            }
            _toolBarWnd.Show();
            #endregion

            #region ViewPortWnd
            // Reused viewport windows are given the current control, which matters after the
            // control was moved for full screen.
            if (this._hoopsViewPortWnd == null)
            {
                _hoopsViewPortWnd = new HoopsViewPortWnd(this, this.HoopsCtr, _viewModel, this.ViewPortPlace);

            }
            else
            {
                this._hoopsViewPortWnd.HoopsCtrl = this.HoopsCtr;
            }
            _hoopsViewPortWnd.Show();

            #endregion

            #region ModelPinWnd

            // The pin list window is created but not shown here; ShowLabels(true) shows it.
            if (this._hoopsModelPinLisWnd == null)
            {

                this._hoopsModelPinLisWnd = new HoopsModelPinListWnd(this, _viewModel, this.ModelPinBarPlace);
                // Handlers are attached only when the window is created, so repeated AfterLoad
                // calls do not subscribe twice.
                this._hoopsModelPinLisWnd.Expanded += _hoopsModelPinLisWnd_Expanded;

                _hoopsModelPinLisWnd.ModelPinDoubleClicked += _hoopsModelPinLisWnd_ModelPinDoubleClicked;
            }
            #endregion

        }

        /// <summary>
        /// 改变ToolBar窗口位置
        /// </summary>
        private void ChangeToolBarWndPos(Window ownerwnd, params Border[] place)
        {
            #region ToolBarWnd
            // Expects place to hold at least three borders in toolbar, viewport, pin list order;
            // each existing window is moved onto its border under ownerwnd.
            if (_toolBarWnd != null)
            {
                ((HoopsViewToolBarWnd)_toolBarWnd).ChangeToolBarPos(ownerwnd, place[0]);
            }
            #endregion

            #region ViewPortWnd
            if (this._hoopsViewPortWnd != null)
            {
                this._hoopsViewPortWnd.ChangeToolBarPos(ownerwnd, place[1]);
            }
            #endregion

            #region ModelPinWnd
            if (this._hoopsModelPinLisWnd != null)
            {
                this._hoopsModelPinLisWnd.ChangeToolBarPos(ownerwnd, place[2]);
            }

            #endregion

        }

        /// <summary>
        /// 关闭ToolBar窗口
        /// </summary>
        private void CloseToolBarWnd()
        {
            // Closes and forgets all three satellite windows so CreateToolBarWnd will rebuild
            // them.
            if (_toolBarWnd != null)
            {
                _toolBarWnd.Close();
                _toolBarWnd = null;
            }

            // Null-conditional calls make this safe to call when some or all windows were never
            // created.
            this._hoopsModelPinLisWnd?.Close();
            this._hoopsModelPinLisWnd = null;

            this._hoopsViewPortWnd?.Close();
            this._hoopsViewPortWnd = null;
        }

        /// <summary>
        /// 初始化Hoops事件
        /// </summary>
        private void InitHoopsCtrlEvent(HoopsControl hoopsCtrl)
        {
            // Subscribes through this.HoopsCtr rather than the argument; the constructor passes
            // that same control.
            this.HoopsCtr.LoadDataCompleted += new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtr_LoadDataCompleted);
            this.HoopsCtr.HoopsStarted += new EventHandler<HoopsViewStartedEventArgs>(this.HoopsCtr_Started);

            this.HoopsCtr.HoopsMenuClicked += new EventHandler<HoopsViewElementContextMenuEventArgs>(this.HoopsCtr_HoopsMenuClicked);
            this.HoopsCtr.HoopsEntityDoublClicked += new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsEntityDoublClicked);
            this.HoopsCtr.HoopsLabelClicked += new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsLabelClicked);
            this.HoopsCtr.HoopsEntitiesSelected += new EventHandler<HoopsViewElementsSelectedEventArgs>(this.HoopsCtr_HoopsEntitiesSelected);
            this.HoopsCtr.HoopsModelLoading += new EventHandler<HoopsViewModelLoadingEventArgs>(this.HoopsCtr_HoopsLoadingProcess);
            this.HoopsCtr.HoopsException += new EventHandler<HoopsViewBaseEventArgs>(HoopsCtr_HoopsException);
        }

        /// <summary>
        /// 清除Hoops事件
        /// </summary>
        private void ClearHoopsCtrlEvent(HoopsControl hoopsCtrl)
        {
            // Removing freshly built delegates works because delegate equality compares target and
            // method, so these match the ones added in InitHoopsCtrlEvent.
            hoopsCtrl.LoadDataCompleted -= new EventHandler<HoopsViewBaseEventArgs>(this.HoopsCtr_LoadDataCompleted);
            hoopsCtrl.HoopsStarted -= new EventHandler<HoopsViewStartedEventArgs>(this.HoopsCtr_Started);

            hoopsCtrl.HoopsMenuClicked -= new EventHandler<HoopsViewElementContextMenuEventArgs>(this.HoopsCtr_HoopsMenuClicked);
            hoopsCtrl.HoopsEntityDoublClicked -= new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsEntityDoublClicked);
            hoopsCtrl.HoopsLabelClicked -= new EventHandler<HoopsViewElementHittedEventArgs>(this.HoopsCtr_HoopsLabelClicked);
            hoopsCtrl.HoopsEntitiesSelected -= new EventHandler<HoopsViewElementsSelectedEventArgs>(this.HoopsCtr_HoopsEntitiesSelected);
            hoopsCtrl.HoopsModelLoading -= new EventHandler<HoopsViewModelLoadingEventArgs>(this.HoopsCtr_HoopsLoadingProcess);
            hoopsCtrl.HoopsException -= new EventHandler<HoopsViewBaseEventArgs>(HoopsCtr_HoopsException);
        }


        /// <summary>
        /// Satellite windows are closed before the control is shut down.
        /// </summary>
        public void Close()
        {
            this.CloseToolBarWnd();
            this.CloseHoops();
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="subProjSeq">分项编号</param>
        /// <param name="modeldbPath">模型工程库路径</param>
        /// <param name="businessDbPath">业务技术库路径</param>
        public void Load(int subProjSeq, string modeldbPath, string businessDbPath, string cacheVer = "")
        {
            // Forwards to the view model with fixed values -2 and 1 and nulls for the remaining
            // arguments; an empty cacheVer is passed on as is.
            _viewModel.Load(null, subProjSeq, null, modeldbPath, businessDbPath, -2, 1, cacheVer);
        }


        /// <summary>
        /// 保存模型引脚
        /// </summary>
        public void SaveLabels(List<ModelPinInfo> labels, int updateMode)
        {
            // Pass-through to the view model, which does the saving.
            _viewModel.SaveModelPins(labels, updateMode);
        }
        
        /// <summary>
        /// 显示模型引脚
        /// </summary>
        public void ShowLabels(bool showModelPinListWnd)
        {
            // Labels are shown by the view model whatever the flag; the flag only controls the pin
            // list window.
            _viewModel.ShowLabels();

            //显示引脚菜单
            if (showModelPinListWnd)
            {
                // Shows nothing when no pin list window exists, for example before AfterLoad.
                _hoopsModelPinLisWnd?.Show();
            }
        }
    }
}
