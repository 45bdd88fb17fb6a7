/*
 * Hosts the HoopsCtr model control in a WPF user control and drives its timeline animation. Play,
 * pause, seek and reset calls update PlayState and CurDate under a lock and then call HoopsCtr.
 * HoopsCtr reports play-state changes back through HoopsCtr_HoopsPlayStateChanged, which asks the
 * view model for a control point at the reported date and raises the result as a bubbling Playing,
 * PauseOnCtrl or PlayOver routed event. The HoopsAnmViewModel created in the constructor is the
 * DataContext and is shared with a floating toolbar window, which is kept over the ToolBarPlace
 * element when the control resizes or the parent window moves. A model load is bracketed by
 * BeforeLoad, which opens a progress window, and AfterLoad, which closes it and shows the toolbar.
 */
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.Log;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// HoopsAnmView.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsAnmView : UserControl, IHoopsAnmPlayer, IHoopsContainer
    {
        private static readonly Type _typeofThis = typeof(HoopsAnmView);

        #region 附加属性定义
        /// <summary>
        /// Static, so a single lock is shared by every HoopsAnmView instance. It guards the
        /// PlayState, CurDate and control-point updates in the play-state callback, Play, Pause,
        /// PauseOnCtrlDate and ResetPlay. Each of these calls HoopsCtr only after the lock is
        /// released.
        /// </summary>
        private static readonly object lockobj = new object();
        /// <summary>
        /// The constructor binds this property OneWayToSource to the view model's CurDate, so each
        /// value set here is also pushed into the view model.
        /// </summary>
        public static readonly DependencyProperty CurDateProperty = DependencyProperty.Register("CurDate", typeof(DateTime), _typeofThis, new PropertyMetadata(DateTime.Parse("1970-01-01")));
        /// <summary>
        /// Read once in OnApplyTemplate and copied into the view model, so a value set after the
        /// template is applied does not reach the view model.
        /// </summary>
        public static readonly DependencyProperty LoadCommandProperty = DependencyProperty.Register("LoadCommand", typeof(VeldeVo.TORMEZO.HoopsShow.Enums.LoadCommandType), _typeofThis, new PropertyMetadata(Enums.LoadCommandType.TORMEZOAnimationPlan));
        DateTime _startDate;
        DateTime _finishDate;
        /// <summary>
        /// Setting StartDate also sets HoopsCtr.BeginDate, so the control's timeline start follows
        /// it; UserControl_Unloaded pauses the control at this date.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
                this.HoopsCtr.BeginDate = value;
            }
        }
        /// <summary>
        /// Setting FinishDate also sets HoopsCtr.EndDate, the other end of the control's timeline
        /// range.
        /// </summary>
        public DateTime FinishDate
        {
            get
            {
                return _finishDate;
            }
            set
            {
                _finishDate = value;
                this.HoopsCtr.EndDate = value;
            }
        }
        /// <summary>
        /// Holds a HoopViewLoadStatus value as an int. HoopsHost_Loaded reshows the toolbar only
        /// when it equals Loaded, and Close resets it to None.
        /// </summary>
        public int LoadStatus { get; set; }
        /// <summary>
        /// 事件完全播放
        /// </summary>
        public static readonly RoutedEvent PlayingEvent = EventManager.RegisterRoutedEvent("Playing", RoutingStrategy.Bubble, typeof(EventHandler<HoopsViewAnmPlayingEventArgs>), _typeofThis);
        /// <summary>
        /// Raised by the play-state callback for ordinary ticks and by PlayToDate after a seek.
        /// </summary>
        public event EventHandler<HoopsViewAnmPlayingEventArgs> Playing
        {
            add { this.AddHandler(PlayingEvent, value); }
            remove { this.RemoveHandler(PlayingEvent, value); }
        }
        /// <summary>
        /// 播放结束
        /// </summary>
        public static readonly RoutedEvent PlayOverEvent = EventManager.RegisterRoutedEvent("PlayOver", RoutingStrategy.Bubble, typeof(EventHandler<HoopsViewAnmPlayingEventArgs>), _typeofThis);
        /// <summary>
        /// Raised once HoopsCtr reports state 3. PlayState becomes PlayOver at that point.
        /// </summary>
        public event EventHandler<HoopsViewAnmPlayingEventArgs> PlayOver
        {
            add { this.AddHandler(PlayOverEvent, value); }
            remove { this.RemoveHandler(PlayOverEvent, value); }
        }
        /// <summary>
        /// 暂停 
        /// </summary>
        public static readonly RoutedEvent PauseOnCtrlEvent = EventManager.RegisterRoutedEvent("PauseOnCtrl", RoutingStrategy.Bubble, typeof(EventHandler<HoopsViewAnmPlayingEventArgs>), _typeofThis);
        /// <summary>
        /// Raised when playback stops on a control point, either from the play-state callback
        /// (state 4) or from Pause when the requested date maps to a control point.
        /// </summary>
        public event EventHandler<HoopsViewAnmPlayingEventArgs> PauseOnCtrl
        {
            add { this.AddHandler(PauseOnCtrlEvent, value); }
            remove { this.RemoveHandler(PauseOnCtrlEvent, value); }
        }

        /// <summary>
        /// AddOwner returns the same routed-event identity declared in HoopsOperateEventHelper, so
        /// handlers keyed to the helper's events also receive these when raised here.
        /// </summary>
        public static readonly RoutedEvent HoopsModelLoadedEvent = HoopsOperateEventHelper.HoopsModelLoadedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewBaseEventArgs> HoopsModelLoaded
        {
            add { this.AddHandler(HoopsModelLoadedEvent, value); }
            remove { this.RemoveHandler(HoopsModelLoadedEvent, value); }
        }
        public static readonly RoutedEvent HoopsBeginModelLoadEvent = HoopsOperateEventHelper.HoopsBeginModelLoadEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewBaseEventArgs> HoopsBeginModelLoad
        {
            add { this.AddHandler(HoopsBeginModelLoadEvent, value); }
            remove { this.RemoveHandler(HoopsBeginModelLoadEvent, value); }
        }
        public static readonly RoutedEvent HoopsModelLoadingEvent = HoopsOperateEventHelper.HoopsModelLoadingEvent.AddOwner(_typeofThis);

        /// <summary>
        /// Exposes the helper's model-loading routed event under the name HoopsLoadProcess.
        /// </summary>
        public event EventHandler<HoopsViewModelLoadingEventArgs> HoopsLoadProcess
        {
            add { this.AddHandler(HoopsModelLoadingEvent, value); }
            remove { this.RemoveHandler(HoopsModelLoadingEvent, value); }
        }
        /// <summary>
        /// Raised both by HoopsCtr_HoopsException and by ProcLoadException; only the latter
        /// attaches the exception object.
        /// </summary>
        public static readonly RoutedEvent HoopsViewExceptionEvent = HoopsOperateEventHelper.HoopsViewExceptionEvent.AddOwner(_typeofThis);

        public event EventHandler<HoopsViewExceptionEventArgs> HoopsViewException
        {
            add { this.AddHandler(HoopsViewExceptionEvent, value); }
            remove { this.RemoveHandler(HoopsViewExceptionEvent, value); }
        }
        #endregion
        #region 事件参数定义
        /// <summary>
        /// Plain CLR events that re-raise HoopsCtr's notifications with this view, not the control,
        /// as sender.
        /// </summary>
        public event EventHandler<HoopsViewStartedEventArgs> HoopsStarted;
        public event EventHandler<HoopsViewBaseEventArgs> HoopsLoadDataCompleted;
        public event EventHandler<HoopsViewBaseEventArgs> HoopsClosed;
        public event EventHandler<EventArgs> HoopsCtrlCtreated;
        public event EventHandler<HoopsViewBaseEventArgs> HoopsException;

        /// <summary>
        /// Set true only after HoopsStarted handlers have run; cleared by HoopsCtr_HoopsException
        /// and CloseHoops.
        /// </summary>
        public bool IsStarted { get; set; } = false;
        private void HoopsCtr_LoadDataCompleted(object sender, HoopsViewBaseEventArgs e)
        {
            if (this.HoopsLoadDataCompleted != null)
                this.HoopsLoadDataCompleted(this, e);
        }

        /// <summary>
        /// IsStarted is assigned after the handlers, so a handler reading it still sees the
        /// previous value.
        /// </summary>
        private void HoopsCtr_Started(object sender, HoopsViewStartedEventArgs e)
        {

            if (this.HoopsStarted != null)
                this.HoopsStarted(this, e);
            this.IsStarted = true;

        }
        #endregion

        #region 变量
        public DateTime CurDate
        {
            get
            {
                return (DateTime)GetValue(CurDateProperty);
            }
            set
            {
                this.SetValue(CurDateProperty, value);
            }
        }

        public LoadCommandType LoadCommand
        {
            get
            {
                return (LoadCommandType)GetValue(LoadCommandProperty);
            }
            set
            {
                this.SetValue(LoadCommandProperty, value);
            }
        }

        /// <summary>
        /// A plain property rather than a dependency property. It gates the play-state callback:
        /// while it is PlayPause, ticks from HoopsCtr are dropped.
        /// </summary>
        public Enums.PlayState PlayState { get; set; } = Enums.PlayState.UnPlay;
        /// <summary>
        /// Captured in UserControl_Loaded. It becomes the owner of the toolbar window and the
        /// parent of the loading window, and its LocationChanged event repositions the toolbar.
        /// </summary>
        Window _parentWnd;

        /// <summary>
        /// At most one of each window exists at a time. Each is created lazily and set back to null
        /// after it is closed, so the null checks below mean "not open".
        /// </summary>
        LoadingWnd _loadindWnd = null;
        HoopsAnmViewToolBar _toolBarWnd = null;
        #endregion
        public HoopsAnmView()
        {
            this.InitializeComponent();
            this.DataContext = ViewModel.HoopsAnmViewModel.Create();
            // OneWayToSource makes the view model's CurDate follow this control's CurDate. The
            // methods below still assign the view model's CurDate explicitly as well.
            Binding bind = new Binding();
            bind.Source = this.DataContext;
            bind.Path = new PropertyPath("CurDate");
            bind.Mode = BindingMode.OneWayToSource;
            this.SetBinding(HoopsAnmView.CurDateProperty, bind);
            this.SizeChanged += new SizeChangedEventHandler(HoopsAnmView_SizeChanged);
            // Each HoopsCtr notification goes to a handler that re-raises it from this control, as
            // a CLR event, a routed event or both.
            HoopsCtr.LoadDataCompleted += new EventHandler<HoopsViewBaseEventArgs>(HoopsCtr_LoadDataCompleted);
            HoopsCtr.HoopsStarted += new EventHandler<HoopsViewStartedEventArgs>(HoopsCtr_Started);
            HoopsCtr.HoopsException += new EventHandler<HoopsViewBaseEventArgs>(HoopsCtr_HoopsException);
            HoopsCtr.HoopsPlayStateChanged += HoopsCtr_HoopsPlayStateChanged;
            HoopsCtr.HoopsModelLoading += HoopsCtr_HoopsModelLoading;

        }
        /// <summary>
        /// Turns a HoopsCtr tick into this view's state and one routed event. For example, if a
        /// tick reports a playing state at date D and the view model returns a control point P, the
        /// args are rewritten to state 4 and date P. PlayState becomes PlayPause, CurDate becomes
        /// P, HoopsCtr is paused at P, and PauseOnCtrl is raised. Later ticks are then ignored
        /// until PlayState is changed away from PlayPause, as Play does.
        /// </summary>
        private void HoopsCtr_HoopsPlayStateChanged(object sender, HoopsViewAnmPlayingEventArgs e)
        {
            PmLog.Instance.Info(typeof(HoopsAnmView), $"Hoopsctr时间：{e.PlayDate},PlayState:{this.PlayState}");
            PlayCtrlPoint point = null;
            lock (lockobj)
            {
                // Returning here drops ticks that arrive after a pause. Without this check, a late
                // tick could overwrite the CurDate chosen by Pause, PlayToDate or ResetPlay.
                if (this.PlayState == Enums.PlayState.PlayPause)
                {
                    PmLog.Instance.Info(typeof(HoopsAnmView), $"Hoopsctr时间：{e.PlayDate}播放暂停中");
                    return;
                }
                // The view model decides whether the reported date reaches a control point; a null
                // result means playback continues normally.
                point =
                    (this.DataContext as ViewModel.HoopsAnmViewModel).SetCtrlPointByDate(e.PlayDate);
                // State 3 (end of playback) is never turned into a control-point pause, so
                // PlayOver still fires even when the last date coincides with a control point.
                if (point != null && e.PlayState != 3)
                {
                    // Rewriting the args routes this tick to the state-4 branch below and reports
                    // the control point's date instead of the raw tick date.
                    e.PlayState = 4;
                    e.PlayDate = point.PointDate;
                    this.PlayState = Enums.PlayState.PlayPause;
                    this.CurDate = point.PointDate;
                    (this.DataContext as ViewModel.HoopsAnmViewModel).CurDate = this.CurDate;
                }
                else
                {
                    this.CurDate = e.PlayDate;
                    (this.DataContext as ViewModel.HoopsAnmViewModel).CurDate = this.CurDate;
                }
            }
            if (point != null)
            {
               

                // Called outside the lock once state is settled. When the end state coincides with
                // a control point, this pauses at the reported end date.
                this.HoopsCtr.Pause(this.CurDate);
            }
            // State 3 means finished and 4 means stopped on a control point. Any other number is
            // cast directly onto Enums.PlayState and becomes this view's PlayState.
            switch (e.PlayState)
            {
                case 3:
                    PmLog.Instance.Info(typeof(HoopsAnmView), $"Hoopsctr时间：{this.CurDate} 播放结束");
                    this.PlayState = Enums.PlayState.PlayOver;
                    // The args object received from HoopsCtr is reused as a routed event raised
                    // from this control, carrying the control and the view model's
                    // CurSubProjectSeq.
                    e.RoutedEvent = PlayOverEvent;
                    e.Source = this;
                    e.HoopsCtrl = HoopsCtr;
                    e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsAnmViewModel).CurSubProjectSeq;
                    this.RaiseEvent(e);
                    break;
                case 4:
                    PmLog.Instance.Info(typeof(HoopsAnmView), $"Hoopsctr时间：{this.CurDate} 播放里程碑");
                    this.PlayState = Enums.PlayState.PlayPause;
                    
                    e.RoutedEvent = PauseOnCtrlEvent;
                    e.Source = this;
                    e.HoopsCtrl = HoopsCtr;
                    e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsAnmViewModel).CurSubProjectSeq;
                    this.RaiseEvent(e);
                    break;

                default:
                    PmLog.Instance.Info(typeof(HoopsAnmView), $"Hoopsctr时间：{this.CurDate} 播放中");
                    this.PlayState = (Enums.PlayState)e.PlayState;
                    e.RoutedEvent = PlayingEvent;
                    e.Source = this;
                    e.HoopsCtrl = HoopsCtr;
                    e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsAnmViewModel).CurSubProjectSeq;
                    this.RaiseEvent(e);
                    break;
            }

        }

        /// <summary>
        /// Closes any open loading window so it does not outlive a failed operation, marks the view
        /// as not started, then raises the CLR HoopsException event followed by the routed
        /// HoopsViewException event.
        /// </summary>
        private void HoopsCtr_HoopsException(object sender, HoopsViewBaseEventArgs e)
        {
            if (this._loadindWnd != null)
            {
                this._loadindWnd.Close();
                this._loadindWnd = null;
            }
            this.IsStarted = false;
            if (this.HoopsException != null)
                this.HoopsException(this, e);
            HoopsViewExceptionEventArgs args = new HoopsViewExceptionEventArgs();
            args.RoutedEvent = HoopsViewExceptionEvent;
            args.Source = this;
            args.HoopsCtrl = HoopsCtr;
            args.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsBaseViewModel).CurSubProjectSeq;
            this.RaiseEvent(args);

        }

        /// <summary>
        /// Progress is shown only while a loading window exists, i.e. between BeforeLoad and
        /// AfterLoad or an exception; at other times it is discarded.
        /// </summary>
        private void HoopsCtr_HoopsModelLoading(object sender, HoopsViewModelLoadingEventArgs e)
        {
            if (this._loadindWnd != null)
            {
                this._loadindWnd.SetProcess(e.ProcessName, e.ProcessValue.ToString());
            }
        }


        #region 事件处理
        /// <summary>
        /// The design-mode check keeps the designer from touching the view model or the parent
        /// window. The view is then handed to the view model, and the parent window is captured for
        /// toolbar placement and stored in HoopsCtr.Tag.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;
            (this.DataContext as ViewModel.HoopsBaseViewModel).LoadedView(this);
            this._parentWnd = Window.GetWindow(this);

            // Unsubscribed in UserControl_Unloaded, so the toolbar only follows window moves while
            // this control is loaded.
            this._parentWnd.LocationChanged += _parentWnd_LocationChanged;
            this.HoopsCtr.Tag = _parentWnd;

            this.HoopsCtr.ClearAnmState();
        }

        private void _parentWnd_LocationChanged(object sender, EventArgs e)
        {
            ChangeToolBarPos(_toolBarWnd);
        }

        /// <summary>
        /// The toolbar is a separate window, so it has to be moved and resized by hand whenever
        /// this control's size changes.
        /// </summary>
        private void HoopsAnmView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangeToolBarPos(_toolBarWnd);
        }

        /// <summary>
        /// Reverses UserControl_Loaded: pauses the control at StartDate, closes both auxiliary
        /// windows, unhooks the parent window and removes every registration this control has with
        /// the default DevExpress Messenger.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ViewModel.HoopsBaseViewModel).UnloadView();
            this.HoopsCtr.Pause(StartDate);
            if (_loadindWnd != null)
            {
                _loadindWnd.Close();
                _loadindWnd = null;
            }
            if (_toolBarWnd != null)
            {
                _toolBarWnd.Close();
                _toolBarWnd = null;
            }
            if (_parentWnd != null)
                _parentWnd.LocationChanged -= _parentWnd_LocationChanged;
            DevExpress.Mvvm.Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// The toolbar is reshown only if a load has already completed; otherwise AfterLoad shows
        /// it when loading finishes.
        /// </summary>
        private void HoopsHost_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadStatus == (int)HoopViewLoadStatus.Loaded)
            {
                ShowToolBar();

            }
        }
        /// <summary>
        /// Unlike HoopsCtr_HoopsException, this also closes the Hoops control and attaches the
        /// exception to the routed args so listeners can inspect it.
        /// </summary>
        public void ProcLoadException(Exception ex)
        {
            if (this._loadindWnd != null)
            {
                this._loadindWnd.Close();
                this._loadindWnd = null;
            }
            this.CloseHoops();
            HoopsViewExceptionEventArgs args = new HoopsViewExceptionEventArgs();
            args.RoutedEvent = HoopsViewExceptionEvent;
            args.Source = this;
            args.HoopsCtrl = HoopsCtr;
            args.Ex = ex;
            args.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsBaseViewModel).CurSubProjectSeq;
            this.RaiseEvent(args);
        }
        #endregion

        #region Interface 实现
        /// <summary>
        /// IsStarted is cleared before closing, so it reads false even if HoopsCtr.Close fails.
        /// </summary>
        public void CloseHoops()
        {
            this.IsStarted = false;
            this.HoopsCtr.Close();
        }
        //
        // 摘要:
        //     退出全屏显示方式
        public void ExitFullScreen()
        {

        }
        //
        // 摘要:
        //     设置过滤器，构件
        public void FilterHoops(int componentNum, IEnumerable<int> components, int floorNum, IEnumerable<int> floorIds, int displayMode)
        {

        }
        //
        // 摘要:
        //     进入全屏显示方式
        public void GoFullScreen()
        {

        }
        //
        // 摘要:
        //     隐藏视图
        public void HideHoops()
        {
            // The toolbar is a separate top-level window and would stay visible if only the host
            // were hidden. Hidden, unlike Collapsed, keeps the host's layout space.
            if (_toolBarWnd != null)
                _toolBarWnd.Hide();
            this.HoopsCtr.Hide();
            this.HoopsHost.Visibility = Visibility.Hidden;

        }
        //
        // 摘要:
        //     显示视图
        public void ShowHoops()
        {
            // Activate brings the toolbar in front again after it is reshown.
            this.HoopsCtr.Show();
            this.HoopsHost.Visibility = Visibility.Visible;
            if (_toolBarWnd != null)
            {
                _toolBarWnd.Show();
                _toolBarWnd.Activate();
            }

        }
        //
        // 摘要:
        //     加载构件
        public void LoadComponent(int LoadCommandType, int LoadType, int FloorMark, int FloorID, int Ver, string ModelPath)
        {
            // Passes the arguments to HoopsCtr.LoadModel unchanged.
            this.HoopsCtr.LoadModel(LoadCommandType, LoadType, FloorMark, FloorID, Ver, ModelPath);
        }
        //
        // 摘要:
        //     发送控制命令
        //
        // 参数:
        //   ver:
        //     版本号
        //
        //   isAsyn:
        //     是否异步发送命令
        public void SendCommandMessage(int ver, bool isAsyn, Enums.HoopsCommandType CommandType, params object[] args)
        {
            // Passes the call to HoopsCtr unchanged, including the params array.
            this.HoopsCtr.SendCommandMessage(ver, isAsyn, CommandType, args);
        }
        //
        // 摘要:
        //     设置右键菜单
        //
        // 参数:
        //   menus:
        //     右键菜单集合
        public void SetContextMenu(List<Tuple<int, string>> menus)
        {


        }

        public HoopsControl GetHoopsCtrl()
        {
            return this.HoopsCtr;
        }

        public void LoadHoopsCtrlCache(int key)
        {
        }

        public void RemoveHoopsCtrlCache(int key)
        {
        }
        public void SetHighLight(List<string> handles)
        {
        }

        /// <summary>
        /// Returns true for any arguments.
        /// </summary>
        public bool PreviewLoading(int? ver, int curSubProjectSeq, int floorid)
        {

            return true;
        }
        public void StartHoops()
        {
            // Skipped in the designer so the control is never started at design time.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            // Passes the fixed argument 3 to HoopsCtr.Start.
            this.HoopsCtr.Start(3);


        }

        public void ReStartHoops()
        {
            this.HoopsCtr.ReStart();
        }

        public void SwitchProject(int subProjectSeq)
        {

        }

        /// <summary>
        /// Reuses an already open loading window instead of opening a second one, then clears the
        /// control's model data before announcing that a load has begun.
        /// </summary>
        public void BeforeLoad()
        {
            if (this._loadindWnd == null)
            {
                this._loadindWnd = new LoadingWnd();
                this._loadindWnd.Show(_parentWnd);
            }
           
            this.HoopsCtr.ClearModelData();
            HoopsViewBaseEventArgs e = new HoopsViewBaseEventArgs(HoopsBeginModelLoadEvent, this);
            e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsBaseViewModel).CurSubProjectSeq;
            e.HoopsCtrl = HoopsCtr;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Closes the loading window and shows the toolbar before raising HoopsModelLoaded, so
        /// handlers see the finished UI.
        /// </summary>
        public void AfterLoad()
        {
            if (this._loadindWnd != null)
            {
                this._loadindWnd.Close();
                this._loadindWnd = null;
            }
            ShowToolBar();
            HoopsViewBaseEventArgs e = new HoopsViewBaseEventArgs(HoopsModelLoadedEvent, this);
            e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsBaseViewModel).CurSubProjectSeq;
            e.HoopsCtrl = HoopsCtr;
            this.RaiseEvent(e);
        }
        /// <summary>
        /// 播放到指定日期，供拖动进度条时调用
        /// </summary>
        /// <param name="date"></param>
        public void PlayToDate(DateTime date)
        {
            // Seeking sets PlayPause first, so ticks HoopsCtr sends during the seek are dropped by
            // the play-state callback. No lock is taken and no control point is checked. Playing
            // is raised with state 0 and the target date.
            this.PlayState = Enums.PlayState.PlayPause;
      
            this.CurDate = date;
            this.HoopsCtr.Pause(date);
            HoopsViewAnmPlayingEventArgs e = new HoopsViewAnmPlayingEventArgs();
            e.HoopsCtrl = HoopsCtr;
            e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsBaseViewModel).CurSubProjectSeq;
            e.RoutedEvent = PlayingEvent;
            e.PlayState = 0;
            e.PlayDate = date;
            this.RaiseEvent(e);
        }

        /// <summary>
        /// With no argument it rewinds to the view model's StartDate; otherwise it goes to the
        /// given date. Either way it leaves the view paused there, sets the rate back to 1 and asks
        /// HoopsCtr to reset its view.
        /// </summary>
        public void ResetPlay(DateTime? date = null)
        {
            DateTime dt;
            lock (lockobj)
            {
                if (date == null)
                    dt = (this.DataContext as ViewModel.HoopsAnmViewModel).StartDate;
                else
                    dt = date.Value;
                var point = (this.DataContext as ViewModel.HoopsAnmViewModel).SetCtrlPointByDate(dt);
                this.PlayState = Enums.PlayState.PlayPause;
                this.CurDate = dt;
                (this.DataContext as ViewModel.HoopsAnmViewModel).CurDate = dt;
            }
            this.HoopsCtr.SetPlayRate(1);
            this.HoopsCtr.Pause(dt);
            this.HoopsCtr.ReSetHoopsView();
        }

        /// <summary>
        /// Setting Playing under the lock is what lets the play-state callback start processing
        /// HoopsCtr ticks again.
        /// </summary>
        public void Play(DateTime date)
        {
            lock (lockobj)
            {

                this.PlayState = Enums.PlayState.Playing;
                this.CurDate = date;
                (this.DataContext as ViewModel.HoopsAnmViewModel).CurDate = this.CurDate;
            }
            this.HoopsCtr.Play(date);
        }

        /// <summary>
        /// If the view model maps the date to a control point, CurDate snaps to the point's date
        /// and PauseOnCtrl is raised. Otherwise the control is paused at the given date and no
        /// event is raised.
        /// </summary>
        public void Pause(DateTime date)
        {
            PlayCtrlPoint point = null;
            lock (lockobj)
            {
                this.PlayState = Enums.PlayState.PlayPause;
                point = 
                    (this.DataContext as ViewModel.HoopsAnmViewModel).SetCtrlPointByDate(date);

                if (point != null)
                {
                    
                    this.CurDate = point.PointDate;
                }
                else
                    this.CurDate = date;

                (this.DataContext as ViewModel.HoopsAnmViewModel).CurDate = this.CurDate;
            }
            if (point != null)
            {
                this.HoopsCtr.Pause(this.CurDate);
                HoopsViewAnmPlayingEventArgs e = new HoopsViewAnmPlayingEventArgs();
                e.RoutedEvent = PauseOnCtrlEvent;
                e.HoopsCtrl = HoopsCtr;
                e.PlayDate = point.PointDate;
                e.CurSubProjectSeq = (this.DataContext as ViewModel.HoopsBaseViewModel).CurSubProjectSeq;
                this.RaiseEvent(e);
            }
            else {
                this.HoopsCtr.Pause(this.CurDate);
            }


        }

        /// <summary>
        /// Pauses at exactly the given date, without snapping to a control point and without
        /// raising an event.
        /// </summary>
        public void PauseOnCtrlDate(DateTime date)
        {
            lock (lockobj)
            {

                this.PlayState = Enums.PlayState.PlayPause;
                this.CurDate = date;
                (this.DataContext as ViewModel.HoopsAnmViewModel).CurDate = this.CurDate;
                var point = (this.DataContext as ViewModel.HoopsAnmViewModel).GetCtrlPoint(date);

            }
            this.HoopsCtr.Pause(date);

        }
        /// <summary>
        /// 播放速度变慢
        /// 数值16以下
        /// </summary>
        /// <param name="rate"></param>
        public void SetPlayRate(int rate)
        {

            // Passes the rate through to HoopsCtr; ResetPlay later puts it back to 1.
            this.HoopsCtr.SetPlayRate(rate);
        }

        #endregion

        #region 非接口成员
        private void ShowToolBar()
        {
            // The toolbar is created once and shares this view's view model as its DataContext. It
            // stays out of the taskbar, and the parent window is set as its owner.
            if (this._toolBarWnd == null) {
                this._toolBarWnd = new HoopsAnmViewToolBar();
                this._toolBarWnd.DataContext = this.DataContext;
                this._toolBarWnd.ShowInTaskbar = false;
                this._toolBarWnd.Owner = this._parentWnd;
            }
                
            ChangeToolBarPos(_toolBarWnd);
            this._toolBarWnd.Show();
        }
        private void ChangeToolBarPos(Window toolbarWnd)
        {
            float dpiX, dpiY;
            // Reads the DPI of the screen device context (a null window handle) to convert screen
            // pixels into WPF device-independent units.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }
            try
            {
                // PointToScreen returns physical pixels. It throws when ToolBarPlace is not
                // connected to a presentation source, which the empty catch below absorbs, leaving
                // the toolbar where it was.
                System.Windows.Point newPlace =
                     ToolBarPlace.PointToScreen(new System.Windows.Point(0, 0));
                if(toolbarWnd!=null)
                {
                    // Dividing by DPI/96 converts pixels to device-independent units. For example,
                    // at 144 DPI the scale is 1.5, so a screen X of 300 becomes Left 200.
                    // ActualWidth and ActualHeight are already in device-independent units, so
                    // they are copied unscaled.
                    toolbarWnd.Left = newPlace.X / (dpiX/96.0f);
                    toolbarWnd.Top = newPlace.Y / (dpiY/96);
                    toolbarWnd.Height = ToolBarPlace.ActualHeight;
                    toolbarWnd.Width = ToolBarPlace.ActualWidth;
                }
               
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region IContainer成员
        /// <summary>
        /// Pushes the LoadCommand value into the view model and sets its IsReStartLoad flag once
        /// the template has been applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            (this.DataContext as ViewModel.HoopsAnmViewModel).LoadCommand = this.LoadCommand;
            (this.DataContext as ViewModel.HoopsAnmViewModel).IsReStartLoad = true;
        }

        /// <summary>
        /// Forwards to the view model's Load with fixed null and -2 arguments in the positions this
        /// signature does not expose.
        /// </summary>
        public void Load(int curSubProjectSeq, string modelDbFile, string businessDb, int loadtype, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            (this.DataContext as ViewModel.HoopsAnmViewModel).Load(null, curSubProjectSeq, null, modelDbFile, businessDb, -2, loadtype, arg1, arg2, arg3);
        }

        /// <summary>
        /// Closes the toolbar and resets LoadStatus to None on both the view and the view model, so
        /// HoopsHost_Loaded will not reshow the toolbar, then closes the Hoops control.
        /// </summary>
        public void Close()
        {
            if (_toolBarWnd != null)
            {
                _toolBarWnd.Close();
                _toolBarWnd = null;
            }
            LoadStatus = (int)HoopViewLoadStatus.None;
            (this.DataContext as ViewModel.HoopsAnmViewModel).LoadStatus = (int)HoopViewLoadStatus.None;
            this.CloseHoops();
        }

        #endregion
    }
}
