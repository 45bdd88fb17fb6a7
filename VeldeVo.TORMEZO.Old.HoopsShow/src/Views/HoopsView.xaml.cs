/*
 * Hosts a Hoops viewer whose state and work live in a HoopsViewModel created in the constructor
 * and shared as DataContext; the public methods only forward to it. Flag dependency properties are
 * copied into the view model once, when the template is applied. A separate top-level toolbar
 * window is opened or closed by HoopsViewShowToolbarWndMessage, which is registered on Loaded.
 * While open, the toolbar is placed over the ToolBarPlace element and follows parent-window drags,
 * minimize and restore, and control resizes. Unloaded detaches the window events and the messenger
 * and closes the toolbar.
 */
using VeldeVo.TORMEZO.Old.HoopsShow.Message;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using System;
using System.Collections.Generic;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Interop;
using SDC = System.Drawing;
using System.Windows.Input;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;

using DevExpress.Mvvm;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// HoopsView.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsView : UserControl, IHoopsView
    {
        /// <summary>
        /// No property-changed callback is registered, so this and the other flags reach the view
        /// model only when OnApplyTemplate copies them; later changes are not pushed to it.
        /// </summary>
        public static readonly DependencyProperty AllowShowFullScreenBtnProperty =DependencyProperty.Register("AllowShowFullScreenBtn", typeof(bool), typeof(HoopsView), new PropertyMetadata(true));
        public bool AllowShowFullScreenBtn
        {
            get { return (bool)GetValue(AllowShowFullScreenBtnProperty); }
            set { SetValue(AllowShowFullScreenBtnProperty, value); }
        }

        public static readonly DependencyProperty AlloShowSettingBtnProperty =DependencyProperty.Register("AlloShowSettingBtn", typeof(bool), typeof(HoopsView), new PropertyMetadata(true));
        public bool AlloShowSettingBtn
        {
            get { return (bool)GetValue(AlloShowSettingBtnProperty); }
            set { SetValue(AlloShowSettingBtnProperty, value); }
        }

        /// <summary>
        /// Each call adds another subscription of the same handler, so after two calls the latest
        /// func runs twice per double click.
        /// </summary>
        public void SetHoopsDoubleClickFunc(Func<HoopsViewDoubleClickEventArgs, bool> func)
        {
            _doubleClickfunc = func;
            _viewModel.OnHoopsViewDoubleClick += _viewModel_OnHoopsViewDoubleClick;
        }

        public static readonly DependencyProperty AllowShowPropertyMenuProperty =DependencyProperty.Register("AllowShowPropertyMenu", typeof(bool), typeof(HoopsView), new PropertyMetadata(true));
        public bool AllowShowPropertyMenu
        {
            get { return (bool)GetValue(AllowShowPropertyMenuProperty); }
            set { SetValue(AllowShowPropertyMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowDatumMenuProperty =DependencyProperty.Register("AllowShowDatumMenu", typeof(bool), typeof(HoopsView), new PropertyMetadata(true));
        public bool AllowShowDatumMenu
        {
            get { return (bool)GetValue(AllowShowDatumMenuProperty); }
            set { SetValue(AllowShowDatumMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowCostMenuProperty =DependencyProperty.Register("AllowShowCostMenu", typeof(bool), typeof(HoopsView), new PropertyMetadata(true));
        public bool AllowShowCostMenu
        {
            get { return (bool)GetValue(AllowShowCostMenuProperty); }
            set { SetValue(AllowShowCostMenuProperty, value); }
        }

        /// <summary>
        /// Unlike the other flags, this one defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsProcessWorksegmentProperty = DependencyProperty.Register("IsProcessWorksegment", typeof(bool), typeof(HoopsView), new PropertyMetadata(false));
        public bool IsProcessWorksegment
        {
            get { return (bool)GetValue(IsProcessWorksegmentProperty); }
            set { SetValue(IsProcessWorksegmentProperty, value); }
        }

        private void _viewModel_OnHoopsViewDoubleClick(object sender, HoopsViewDoubleClickEventArgs e)
        {
            // The func's bool result is discarded. The func is non-null here because the handler
            // is subscribed only in SetHoopsDoubleClickFunc, right after the func is stored.
            _doubleClickfunc(e);
        }

        private Window _parentWnd = null;
        private HoopsViewModel _viewModel;
        private HoopsViewToolBarWnd toolBarWnd = null;
        private Func<HoopsViewDoubleClickEventArgs, bool> _doubleClickfunc = null;
        private bool _hoopsHidden = false;
        /// <summary>
        /// One view model per control; it is set as DataContext so the XAML bindings and, later,
        /// the toolbar window bind to the same instance.
        /// </summary>
        public HoopsView()
        {
            InitializeComponent();

            _viewModel = HoopsViewModel.Create();
            _viewModel.OnEndHoopsLoad += _viewModel_OnEndHoopsLoad;
            this.DataContext = _viewModel;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Copies the flags as they stand when the template is applied, including any values
            // set on the control in XAML.
            _viewModel.ShowSettingBtn = AlloShowSettingBtn;
            _viewModel.ShowFullScreenBtn = AllowShowFullScreenBtn;
            _viewModel.IsShowPropertyMenu = AllowShowPropertyMenu;
            _viewModel.IsShowCostMenu = AllowShowCostMenu;
            _viewModel.IsShowDatumMenu = AllowShowDatumMenu;
            _viewModel.IsNeedProcessWorksegment = IsProcessWorksegment;
        }

        private void _viewModel_OnEndHoopsLoad(object sender, EventArgs e)
        {
        }

        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
            // Repositions only while the left button is held, as during a title-bar drag; a move
            // made without the mouse leaves the toolbar where it was.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                WindowPositionChange();
            }
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // The toolbar is a separate top-level window, so it is hidden while the parent is
            // minimized and shown again in any other state unless the viewer is hidden.
            if (toolBarWnd != null)
            {
                // The toolbar is a separate top-level window, so it is hidden while the parent is
                // minimized and shown again in any other state unless the viewer is hidden.
                if (_parentWnd.WindowState == WindowState.Minimized)
                {
                    toolBarWnd.Hide();
                }
                else if (!_hoopsHidden)
                {
                    toolBarWnd.Show();
                }
            }
        }

        private void WindowPositionChange()
        {
            float dpiVertical;
            float dpiHorizontal; 
            // Takes the DPI of the desktop device context (HWND zero), so one scale is used for
            // every monitor.
            using (SDC.Graphics g = SDC.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiHorizontal = g.DpiX;
                dpiVertical = g.DpiY;
            }
            try
            {
                // Refreshes the parent window reference in case the control has been re-hosted.
                _parentWnd = Window.GetWindow(this);
                Point controlAbsolute = ToolBarPlace.PointToScreen(new Point(0, 0));
                if (toolBarWnd != null)
                {
                    // PointToScreen gives device pixels while Left and Top are in 96-DPI units. At
                    // 144 DPI the scale is 1.5, so a screen X of 300 pixels becomes Left = 200.
                    toolBarWnd.Left = controlAbsolute.X / (dpiHorizontal / 96f);
                    toolBarWnd.Top = controlAbsolute.Y / (dpiVertical / 96f);
                    toolBarWnd.Height = ToolBarPlace.ActualHeight;
                    toolBarWnd.Width = ToolBarPlace.ActualWidth;
                    toolBarWnd.ShowInTaskbar = false;
                }
                (this.DataContext as HoopsBaseViewModel).ResizeHoops(LpHoopsContainer);
            }
            catch(Exception e)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(HoopsView), e);
            }
        }

        public int GetHoopsStatus()
        {
            return _viewModel.GetHoopsStatus();
        }
        public void HoopsSnapshot(string strPicPath, int width, int height)
        {
            _viewModel.HoopsSnapshot(strPicPath, width, height);
        }

        public string GetDbFile()
        {
            return _viewModel.GetDbFile();
        }

        /// <summary>
        /// The Load overloads pass their arguments and defaults straight to the matching view-model
        /// Load.
        /// </summary>
        public void Load(int curSubProject, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            _viewModel.Load(curSubProject, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
        }

        public void Load(int ver, int curSubProject, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess=false,object arg1=null,object arg2=null,object arg3=null)
        {
            _viewModel.Load(ver, curSubProject, subProjects, modelDbFile, businessDb, isNeedReprocess,arg1,arg2,arg3);
        }

        public void Load(int ver, string modelDbFile, string businessDb, bool isNeedReprocess, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            _viewModel.Load(ver, modelDbFile, businessDb, isNeedReprocess,arg1,arg2,arg3);
        }

        public void Load(string modelDbFile, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            _viewModel.Load(modelDbFile,arg1,arg2,arg3);
        }

        public ItemObject GetCurSubProject()
        {
            return _viewModel.CurSubProject;
        }

        public void ShowHoops(bool hidden)
        {
            // The state is stored so that MainWindow_StateChanged does not reshow the toolbar on
            // restore while the viewer is hidden.
            _hoopsHidden = hidden;
            if (toolBarWnd != null)
            {
                if (hidden)
                {
                    toolBarWnd.Hide();
                }
                else
                {
                    toolBarWnd.Show();
                }
            }
            _viewModel.ShowHoops(hidden);
        }

        public void Close()
        {
            // The toolbar is closed before the view model. The field is nulled so a later
            // OpenToolBar builds a new window, since a closed WPF window cannot be shown again.
            if (toolBarWnd != null)
            {
                toolBarWnd.Close();
            }
            _viewModel.Close();
            toolBarWnd = null;
        }

        private void HoopsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Messages are registered only here, so OpenToolBar and CloseToolBar run after
            // _parentWnd has been set.
            _parentWnd = Window.GetWindow(this);
            _viewModel.LoadedView(this);
            Messenger.Default.Register<HoopsViewShowToolbarWndMessage>(this, ShowToolBar);
        }

        public void ShowToolBar(HoopsViewShowToolbarWndMessage msg)
        {
            switch(msg.Operator)
            {
                // Operator 0 opens the toolbar and 1 closes it; any other value is ignored.
                case 0:
                    OpenToolBar();
                    break;
                case 1:
                    CloseToolBar();
                    break;
            }
        }

        public void OpenToolBar()
        {
            // These subscriptions are added on every call, even when the toolbar already exists,
            // so repeated opens stack duplicate handlers.
            _parentWnd.LocationChanged += MainWindow_LocationChanged;
            _parentWnd.StateChanged += MainWindow_StateChanged;

            if (toolBarWnd == null)
            {
                toolBarWnd = new HoopsViewToolBarWnd() { CurMajorType = MajorType.All };
                // SourceInitialized fires when the window handle is created, so the owner is set
                // only for a newly created window. Win32 ownership makes the toolbar stay above
                // the window whose handle the view model returns.
                toolBarWnd.SourceInitialized += delegate (object d, EventArgs e)
                {
                    
                    WindowInteropHelper helper = new WindowInteropHelper(toolBarWnd);
                    helper.Owner = _viewModel.HoopsCtrl.GetMainHoopsWndHandle();
                };
            }
            // Shares the view model so the toolbar's bindings act on the same viewer. The position
            // is set before Show so the toolbar first appears in place.
            toolBarWnd.DataContext = this.DataContext;
            WindowPositionChange();
            toolBarWnd.Activate();
            toolBarWnd.Show();
        }

        public void CloseToolBar()
        {
            // Removing a handler that is not subscribed does nothing, so this is harmless before
            // any OpenToolBar call.
            _parentWnd.StateChanged -= MainWindow_StateChanged;
            _parentWnd.LocationChanged -= MainWindow_LocationChanged;
            if (toolBarWnd != null)
            {
                toolBarWnd.Close();
                // A closed window cannot be reopened, so the field is cleared and OpenToolBar
                // creates a new one.
                toolBarWnd = null;
            }
        }

        public void SetComEntHighLight(List<string> handles, int floorShowid)
        {
            _viewModel.SetComEntHighLight(handles, floorShowid);
        }
        /// <summary>
        /// Same as the overload above, but the floor id is passed as a string to the view model's
        /// string overload.
        /// </summary>
        public void SetComEntHighLight(List<string> handles, string floorShowid)
        {
            _viewModel.SetComEntHighLight(handles, floorShowid);
        }

        private void uc_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_parentWnd != null)
            {
                // Detaching these handlers and unregistering from Messenger.Default removes the
                // references that the parent window and the static messenger hold to this control.
                _parentWnd.LocationChanged -= this.MainWindow_LocationChanged;
                _parentWnd.StateChanged -= this.MainWindow_StateChanged;
            }
            Messenger.Default.Unregister<HoopsViewShowToolbarWndMessage>(this, ShowToolBar);
            if (toolBarWnd != null)
            {
                toolBarWnd.Close();
                toolBarWnd = null;
            }
        }

        private void uc_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Before Loaded, _parentWnd can still be null and the layout is not final, so no
            // repositioning happens.
            if (this.IsLoaded)
            {
                // While minimized, the toolbar is hidden by MainWindow_StateChanged, so it is not
                // moved; restoring triggers a new resize.
                if (_parentWnd != null &&_parentWnd.WindowState == WindowState.Minimized)
                    return;
                WindowPositionChange();
            }
        }

        public List<Tuple<string, string, string>> GetEntObjAttrs(int objid, int floorid)
        {
            return _viewModel.GetEntObjAttrs(objid,floorid);
        }
    }
}
