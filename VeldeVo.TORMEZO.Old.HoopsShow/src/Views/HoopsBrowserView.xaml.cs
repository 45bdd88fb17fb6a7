/*
 * Hosts a Hoops view model in a WPF user control and keeps a separate floating toolbar window
 * aligned over the ToolBarPlace element. The six boolean dependency properties are copied into the
 * view model once, when the template is applied. The toolbar is opened and closed through
 * HoopsViewShowToolbarWndMessage messages, which are received only between the Loaded and Unloaded
 * events. While the toolbar is open, WindowPositionChange moves and sizes it and resizes the Hoops
 * container whenever the parent window is dragged, the control is resized or the toolbar is
 * opened. Its visibility follows both the parent window's minimized state and the flag set by
 * ShowHoops.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// HoopsBrowserView.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsBrowserView : UserControl
    {
        /// <summary>
        /// The constructor assigns the same instance to both this field and DataContext, and later
        /// methods cast DataContext back, so replacing DataContext elsewhere would make the two
        /// refer to different objects.
        /// </summary>
        private HoopsBaseViewModel _viewModel;
        /// <summary>
        /// Null until OnApplyTemplate or Loaded runs, and refreshed on each reposition; OpenToolBar
        /// expects it to be set already.
        /// </summary>
        private Window _parentWnd = null;
        /// <summary>
        /// Null whenever the toolbar is closed, so the next OpenToolBar builds a new window, since
        /// a closed WPF window cannot be shown again.
        /// </summary>
        private HoopsBrowserToolBarWnd toolBarWnd;
        /// <summary>
        /// Remembered so that restoring the parent window from minimized does not bring back a
        /// toolbar that ShowHoops has hidden.
        /// </summary>
        private bool _hoopsHidden = false;

        #region 依赖属性
        /// <summary>
        /// Each flag defaults as given in its metadata and is read only once in OnApplyTemplate;
        /// with no change callback registered, setting it later does not reach the view model.
        /// </summary>
        public static readonly DependencyProperty AlloShowSettingBtnProperty =
           DependencyProperty.Register("AlloShowSettingBtn", typeof(bool), typeof(HoopsBrowserView), new PropertyMetadata(true));
        public static readonly DependencyProperty AllowShowPropertyMenuProperty =
          DependencyProperty.Register("AllowShowPropertyMenu", typeof(bool), typeof(HoopsBrowserView), new PropertyMetadata(true));
        public static readonly DependencyProperty AllowShowDatumMenuProperty =
         DependencyProperty.Register("AllowShowDatumMenu", typeof(bool), typeof(HoopsBrowserView), new PropertyMetadata(true));
        public static readonly DependencyProperty AllowShowCostMenuProperty =
         DependencyProperty.Register("AllowShowCostMenu", typeof(bool), typeof(HoopsBrowserView), new PropertyMetadata(true));
        public static readonly DependencyProperty IsProcessWorksegmentProperty =
      DependencyProperty.Register("IsProcessWorksegmentProperty", typeof(bool), typeof(HoopsBrowserView), new PropertyMetadata(false));
        public static readonly DependencyProperty AllowShowFullScreenBtnProperty =
        DependencyProperty.Register("AllowShowFullScreenBtn", typeof(bool), typeof(HoopsBrowserView), new PropertyMetadata(true));

        public bool AlloShowSettingBtn
        {
            get { return (bool)GetValue(AlloShowSettingBtnProperty); }
            set { SetValue(AlloShowSettingBtnProperty, value); }
        }
        public bool AllowShowPropertyMenu
        {
            get { return (bool)GetValue(AllowShowPropertyMenuProperty); }
            set { SetValue(AllowShowPropertyMenuProperty, value); }
        }
        public bool AllowShowDatumMenu
        {
            get { return (bool)GetValue(AllowShowDatumMenuProperty); }
            set { SetValue(AllowShowDatumMenuProperty, value); }
        }
        public bool AllowShowCostMenu
        {
            get { return (bool)GetValue(AllowShowCostMenuProperty); }
            set { SetValue(AllowShowCostMenuProperty, value); }
        }
        public bool IsProcessWorksegment
        {
            get { return (bool)GetValue(IsProcessWorksegmentProperty); }
            set { SetValue(IsProcessWorksegmentProperty, value); }
        }
        public bool AllowShowFullScreenBtn
        {
            get { return (bool)GetValue(AllowShowFullScreenBtnProperty); }
            set { SetValue(AllowShowFullScreenBtnProperty, value); }
        }
        #endregion

        public HoopsBrowserView()
        {
            InitializeComponent();

            this.DataContext = _viewModel = HoopsBrowserViewModel.Create();
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _parentWnd = Window.GetWindow(this);
            _viewModel.ShowSettingBtn = AlloShowSettingBtn;
            _viewModel.ShowFullScreenBtn = AllowShowFullScreenBtn;
            _viewModel.IsShowPropertyMenu = AllowShowPropertyMenu;
            _viewModel.IsShowCostMenu = AllowShowCostMenu;
            _viewModel.IsShowDatumMenu = AllowShowDatumMenu;
            _viewModel.IsNeedProcessWorksegment = IsProcessWorksegment;
        }
        /// <summary>
        /// Operator 0 opens the toolbar and 1 closes it; any other value is ignored.
        /// </summary>
        public void OperateToolBar(HoopsViewShowToolbarWndMessage msg)
        {           
            switch (msg.Operator)
            {
                case 0:
                    OpenToolBar(msg);
                    break;
                case 1:
                    CloseToolBar();
                    break;
            }
        }
        public void OpenToolBar(HoopsViewShowToolbarWndMessage msg)
        {           
            if (toolBarWnd == null)
            {
                toolBarWnd = new HoopsBrowserToolBarWnd();
                toolBarWnd.DataContext = this.DataContext;
                toolBarWnd.SourceInitialized += (d, e) =>
                {
                    WindowInteropHelper windowInteropHelper = new WindowInteropHelper(toolBarWnd);
                    // Sets the native owner to the Hoops window handle so that the toolbar, as an
                    // owned window, stays in front of that window; this can only be done once the
                    // toolbar has a window handle.
                    windowInteropHelper.Owner = _viewModel.HoopsCtrl.GetMainHoopsWndHandle();
                };
            }
            else
            {
                // A reused window is rebound in case DataContext has changed since it was created.
                toolBarWnd.DataContext = this.DataContext;
            }

            // Handlers are added on every call, and CloseToolBar removes one registration of each.
            _parentWnd.LocationChanged += MainWindow_LocationChanged;
            _parentWnd.StateChanged += _parentWnd_StateChanged;
            // Positioned before Show so that the window does not first appear at a default
            // location.
            WindowPositionChange();
            toolBarWnd.Activate();
            toolBarWnd.Show();
        }
        public void CloseToolBar()
        {
            if (_parentWnd != null)
            {
                _parentWnd.LocationChanged -= MainWindow_LocationChanged;
                _parentWnd.StateChanged -= _parentWnd_StateChanged;
            }
            if (toolBarWnd != null)
            {
                toolBarWnd.Close();
                toolBarWnd = null;
            }
        }
        private void _parentWnd_StateChanged(object sender, EventArgs e)
        {
            if (toolBarWnd != null)
            {
                if (_parentWnd.WindowState == WindowState.Minimized)
                {
                    toolBarWnd.Visibility = Visibility.Hidden;
                }
                else if (!_hoopsHidden)
                {
                    toolBarWnd.Visibility = Visibility.Visible;
                }
            }           
        }
        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
            // Repositions only while the left button is down, as during a title-bar drag, so moves
            // made without the mouse leave the toolbar where it is.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                WindowPositionChange();              
            }           
        }
        private void WindowPositionChange()
        {
            float dpiXScale;
            float dpiYScale;
            // Reads the screen DPI, because PointToScreen returns device pixels while Left and Top
            // take units of 1/96 inch; for example, at 144 DPI the scale is 1.5, so a screen X of
            // 300 becomes a Left of 200.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiXScale = g.DpiX;
                dpiYScale = g.DpiY;
            }

            // Any exception is swallowed, for example when PointToScreen fails because the control
            // is not attached to a presentation source; ResizeHoops is then skipped for that call.
            try
            {
                _parentWnd = Window.GetWindow(this);

                System.Windows.Point ToolPoint = ToolBarPlace.PointToScreen(new System.Windows.Point(0, 0));

           
                if (toolBarWnd != null)
                {
                    toolBarWnd.Left = ToolPoint.X / (dpiXScale / 96);
                    toolBarWnd.Top = ToolPoint.Y / (dpiYScale / 96);

                    // ActualHeight and ActualWidth are already in device-independent units, so no
                    // DPI scaling is needed here.
                    toolBarWnd.Height = ToolBarPlace.ActualHeight;
                    toolBarWnd.Width = ToolBarPlace.ActualWidth;
                    toolBarWnd.ShowInTaskbar = false;
                }
               


                ((HoopsBaseViewModel)this.DataContext).ResizeHoops(LpHoopsContainer);

            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// 加载模型数据
        /// </summary>
        public void Load(int subProjectSeq, string modelDbFile, string businessDb, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            ((HoopsBaseViewModel)this.DataContext).Load(0, subProjectSeq, null, modelDbFile, businessDb, false, arg1, arg2, arg3);
        }

        /// <summary>
        /// 是否显示 hoops
        /// </summary>
        /// <param name="hidden"></param>
        public void ShowHoops(bool hidden)
        {
            // Stored before the toolbar changes so that _parentWnd_StateChanged respects it.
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
            ((HoopsBaseViewModel)this.DataContext).ShowHoops(hidden);
        }

        /// <summary>
        /// Closes the toolbar and the view model, but leaves the parent window handlers attached;
        /// they check for a null toolbar, so they do nothing afterwards.
        /// </summary>
        public void Close()
        {
            toolBarWnd?.Close();
            toolBarWnd = null;
            ((HoopsBaseViewModel)this.DataContext).Close();
                          
        }

        /// <summary>
        /// Unloading closes the toolbar and stops receiving toolbar messages until the next Loaded.
        /// </summary>
        private void ucHoopsBrowser_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_parentWnd != null)
            {
                _parentWnd.LocationChanged -= MainWindow_LocationChanged;
            }

            Messenger.Default.Unregister<HoopsViewShowToolbarWndMessage>(this, OperateToolBar);
            if (toolBarWnd != null)
            {
                toolBarWnd.Close();
                toolBarWnd = null;
            }
            
        }

        /// <summary>
        /// 获取 hoops 显示状态
        /// </summary>
        /// <returns>0:正常 1：空白 2：报错</returns>
        public int GetHoopsStatus()
        {
            return ((HoopsBaseViewModel)this.DataContext).GetHoopsStatus();
        }

        private void ucHoopsBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            _parentWnd = Window.GetWindow(this);
            // Registered on each load, as the Unloaded handler removes the registration.
            Messenger.Default.Register<HoopsViewShowToolbarWndMessage>(this, OperateToolBar);
            ((HoopsBrowserViewModel)_viewModel).LoadedView(this);

            // Each resize repositions the toolbar and resizes the Hoops container through
            // WindowPositionChange.
            this.SizeChanged += ucHoopsBrowser_SizeChanged;
        }

        private void ucHoopsBrowser_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skipped while the parent is minimized, when the toolbar is hidden anyway.
            if (_parentWnd != null && _parentWnd.WindowState == WindowState.Minimized)
                return;

            WindowPositionChange();
        }

        private void ucHoopsBrowser_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel.GetHoopsStatus() == 2)
            {
            }
        }
    }
}
