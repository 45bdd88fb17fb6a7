/*
 * User control that wraps a HoopsVerViewModel and its HoopsCtrl and turns their notifications into
 * bubbling routed events raised on Container. The view model is created in OnApplyTemplate from
 * IsMaster, so every method that forwards to _viewModel depends on the template having been
 * applied. Load start and end, component selection, component-type check changes and floor popup
 * closing each become one of the five routed events. On Loaded it records its hosting window and
 * resizes the display whenever that window moves, and on Unloaded it unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using VeldeVo.TORMEZO.Old.Data;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// HoopsVerView.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsVerView : UserControl, IHoopsView
    {
        #region 路由事件定义
        /// <summary>
        /// These events are raised on Container, not on this control, so they bubble upward from
        /// Container. The add and remove accessors register handlers on this control.
        /// </summary>
        public static RoutedEvent StartLoadDataEvent = EventManager.RegisterRoutedEvent("StartLoadData", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HoopsVerView));
        public event RoutedEventHandler StartLoadData
        {
            add { this.AddHandler(StartLoadDataEvent, value); }
            remove { this.RemoveHandler(StartLoadDataEvent, value); }
        }


        public static RoutedEvent EndLoadDataEvent = EventManager.RegisterRoutedEvent("EndLoadData", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HoopsVerView));
        public event RoutedEventHandler EndLoadData
        {
            add { this.AddHandler(EndLoadDataEvent, value); }
            remove { this.RemoveHandler(EndLoadDataEvent, value); }
        }


        /// <summary>
        /// Raised from tcbComTypes_NodeCheckStateChanged with the checked component IDs and the
        /// current floor ID.
        /// </summary>
        public static RoutedEvent FilterDataEvent = EventManager.RegisterRoutedEvent("FilterData", RoutingStrategy.Bubble, typeof(EventHandler<FilterDataEventArgs>), typeof(HoopsVerView));
        public event EventHandler<FilterDataEventArgs> FilterData
        {
            add { this.AddHandler(FilterDataEvent, value); }
            remove { this.RemoveHandler(FilterDataEvent, value); }
        }


        /// <summary>
        /// Raised when the floor popup closes.
        /// </summary>
        public static RoutedEvent ChangedFloorEvent = EventManager.RegisterRoutedEvent("ChangedFloor", RoutingStrategy.Bubble, typeof(EventHandler<FloorChangedEventArgs>), typeof(HoopsVerView));
        public event EventHandler<FloorChangedEventArgs> ChangedFloor
        {
            add { this.AddHandler(ChangedFloorEvent, value); }
            remove { this.RemoveHandler(ChangedFloorEvent, value); }
        }

        /// <summary>
        /// Raised when HoopsCtrl reports selected components.
        /// </summary>
        public static RoutedEvent SelectDataEvent = EventManager.RegisterRoutedEvent("SelectData", RoutingStrategy.Bubble, typeof(EventHandler<SelectDataEventArgs>), typeof(HoopsVerView));
        public event EventHandler<SelectDataEventArgs> SelectData
        {
            add { this.AddHandler(SelectDataEvent, value); }
            remove { this.RemoveHandler(SelectDataEvent, value); }
        }

        #endregion

        /// <summary>
        /// This is null until OnApplyTemplate runs, and every public method below dereferences it.
        /// </summary>
        private HoopsVerViewModel _viewModel;
        /// <summary>
        /// This is the window hosting this control, captured in Loaded. GetMainOwnerWindow and the
        /// LocationChanged subscription both use it.
        /// </summary>
        private Window _parentWnd = null;

        public HoopsVerView()
        {
            InitializeComponent();
        }

        public void ShowCurEnt(int objID)
        {
            _viewModel.SetComEntHighLight(objID);
        }

        /// <summary>
        /// The coerce callback returns the value unchanged. IsMaster is read only in
        /// OnApplyTemplate, so changing it later rebuilds neither the view model nor the toolbar
        /// visibility.
        /// </summary>
        public static readonly DependencyProperty IsMasterProperty =
            DependencyProperty.Register("IsMaster", typeof(bool), typeof(HoopsVerView), new PropertyMetadata(false, null, (d, value) => value));
        public bool IsMaster
        {
            get { return (bool)GetValue(IsMasterProperty); }
            set { this.SetValue(IsMasterProperty, value); }
        }

        /// <summary>
        /// These plain flags are read when component types are checked, and they decide whether
        /// axes and work segments are shown.
        /// </summary>
        public bool CheckAxis { get; set; }
        public bool CheckWorksegment { get; set; }

        /// <summary>
        /// Every routed event of this control is raised on this element. The load and filter
        /// handlers use it without a null check; only the selection handler swallows exceptions.
        /// </summary>
        public static readonly DependencyProperty ContainerProperty =
    DependencyProperty.Register("Container", typeof(UserControl), typeof(HoopsVerView), new PropertyMetadata());
        public UserControl Container
        {
            get { return (UserControl)GetValue(ContainerProperty); }
            set { this.SetValue(ContainerProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The factory's choice depends on IsMaster at this moment. DataContext is then pointed
            // at the result so bindings see it.
            _viewModel = HoopsVerViewModel.Create(IsMaster);
            this.DataContext = _viewModel;
            _viewModel.OnBeforeHoopsLoad += new EventHandler<EventArgs>(_viewModel_OnBeforeHoopsLoad);
            _viewModel.OnEndHoopsLoad += new EventHandler<EventArgs>(_viewModel_OnEndHoopsLoad);
            _viewModel.HoopsCtrl.OnHoopsSelCommponent += new EventHandler<HoopsSelCommponentEventArgs>(HoopsCtrl_OnHoopsSelCommponent);
            // Hidden keeps the toolbar's layout space, unlike Collapsed.
            if (!IsMaster)
            {
                ToolBarPlace.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        void _viewModel_OnEndHoopsLoad(object sender, EventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(HoopsVerView.EndLoadDataEvent, this);
            Container.RaiseEvent(args); //raise the event
        }

        void _viewModel_OnBeforeHoopsLoad(object sender, EventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(HoopsVerView.StartLoadDataEvent, this);
            Container.RaiseEvent(args); //raise the event
        }


        /// <summary>
        /// Any exception while building or raising the SelectData event is swallowed, so a missing
        /// Container fails silently here.
        /// </summary>
        private void HoopsCtrl_OnHoopsSelCommponent(object sender, HoopsSelCommponentEventArgs e)
        {
            try
            {
                var args = new SelectDataEventArgs(HoopsVerView.SelectDataEvent, this) { EntObjs = e.EntInfos };
                Container.RaiseEvent(args); //raise the event
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This is a pass-through, so it requires OnApplyTemplate to have run.
        /// </summary>
        public void Load(int ver, int curProjectSeq, int floorid, string modelDbFile)
        {
            _viewModel.Load(ver, curProjectSeq, floorid, modelDbFile);
        }

        /// <summary>
        /// The native window handle is passed straight to the view model.
        /// </summary>
        public void SetSynHoopsWndHandler(IntPtr SynWinHandler)
        {
            _viewModel.SetSynHoopsWndHandler(SynWinHandler);
        }

        public IntPtr GetMainHoopsWndHandler()
        {
            return _viewModel.GetMainHoopsWndHandler();
        }

        public void FilterHoopsData(IEnumerable<int> components, IEnumerable<int> floorIds)
        {
            _viewModel.FilterHoopsData(components, floorIds);
        }

        /// <summary>
        /// This overload narrows the selection to the given entity infos. The one-argument overload
        /// below passes only the floor.
        /// </summary>
        public void SelecthoopsData(int floorid, List<string> EntInfos)
        {
            _viewModel.SelecthoopsData(floorid, EntInfos);
        }


        public void SelecthoopsData(int floorid)
        {
            _viewModel.SelecthoopsData(floorid);
        }

        public void hoopsVerView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangeHoopsLocation();
        }

        /// <summary>
        /// DataContext is cast to HoopsBaseViewModel, so it must still hold the view model when
        /// size or location changes. LpHoopsContainer is the element the display is resized
        /// against.
        /// </summary>
        private void ChangeHoopsLocation()
        {
            #region using ViewModel

            ((HoopsBaseViewModel)this.DataContext).ResizeHoops(this.LpHoopsContainer);

            #endregion
        }

        /// <summary>
        /// Returns the hosting window's Owner if set, otherwise the hosting window itself, and null
        /// before Loaded. Only one level is followed: window C owned by B, which is owned by A,
        /// yields B.
        /// </summary>
        public Window GetMainOwnerWindow()
        {
            if (_parentWnd != null)
                return _parentWnd.Owner == null ? _parentWnd : _parentWnd.Owner;
            else
                return null;
        }

        /// <summary>
        /// Window.GetWindow can return null. In that case the view model is still told the view
        /// loaded, but no location tracking is set up.
        /// </summary>
        void hoopsVerView_Loaded(object sender, RoutedEventArgs e)
        {
            _parentWnd = Window.GetWindow(this);
            _viewModel.LoadedView(this);
            if (_parentWnd != null)
                _parentWnd.LocationChanged += new EventHandler(_parentWnd_LocationChanged);
        }

        void _parentWnd_LocationChanged(object sender, EventArgs e)
        {
            this.ChangeHoopsLocation();
        }

        /// <summary>
        /// _parentWnd keeps its value here, and the next Loaded overwrites it.
        /// </summary>
        void hoopsVerView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_parentWnd != null)
            {
                _parentWnd.LocationChanged -= _parentWnd_LocationChanged;
            }
        }

        /// <summary>
        /// Closing the popup raises PopupClosed, which raises ChangedFloor.
        /// </summary>
        private void tcbFloors_NodeSelectChanged(object sender, NodeSelectChangedEventArgs e)
        {
            this.tcbFloors.ClosePopup();
        }

        private void tcbComTypes_NodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e)
        {
            // Only the floor currently selected in tcbFloors is used. It is wrapped in a list to
            // fit the sequence parameters.
            var floors = new List<ItemObject>() { this.tcbFloors.CurrentItem as ItemObject };
            _viewModel.FilterHoopsShow(e.CheckedItems.Select(item => item.ItemID), floors.Select(item => item.ItemID));
            // Each floor item's Tag is cast to ModelFloor.
            var floorsInfo = floors.Select(item => (ModelFloor)item.Tag).ToList();
            _viewModel.ShowAxisAndWorkSegs(floorsInfo, this.CheckAxis, this.CheckWorksegment);

            // Components and FloorIds are lazy LINQ queries over e.CheckedItems and the floors
            // list. They are evaluated only when a handler enumerates them.
            var args = new FilterDataEventArgs(HoopsVerView.FilterDataEvent, this)
            {
                Components = e.CheckedItems.Select(item => item.ItemID),
                FloorIds = floors.Select(item => item.ItemID)
            };
            Container.RaiseEvent(args);
        }

        public void Close()
        {
            _viewModel.Close();
        }

        public void ShowDiffEnts(List<DiffEnt> addobjs, List<DiffEnt> delobjs, List<DiffEnt> updateobjs)
        {
            _viewModel.ShowDiffEnts(addobjs, delobjs, updateobjs);
        }

        private void tcbFloors_PopupClosed(object sender, RoutedEventArgs e)
        {
            // FloorID is taken from CurrentItem each time the popup closes, whether or not the
            // selection changed.
            var args = new FloorChangedEventArgs(HoopsVerView.ChangedFloorEvent, this) { FloorID = ((ItemObject)this.tcbFloors.CurrentItem).ItemID };
            Container.RaiseEvent(args);
        }

        /// <summary>
        /// The new enabled state is forwarded only when GetHoopsStatus returns 2; for any other
        /// status the display's enabled state is left as is.
        /// </summary>
        private void hoopsVerView_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(_viewModel.GetHoopsStatus() == 2)
                _viewModel.SetHoopsEnable((bool)e.NewValue);
        }

        /// <summary>
        /// hidden is passed unchanged to the view model.
        /// </summary>
        public void ShowHoops(bool hidden)
        {
            _viewModel.ShowHoops(hidden);
        }
    }
}
