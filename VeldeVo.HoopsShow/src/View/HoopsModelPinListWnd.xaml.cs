/*
 * Keeps a window laid exactly over a Border placeholder inside a host view, tracking the owner
 * window's moves and minimize state and the view's size, visibility and unload. Hooks on the view
 * and owner are attached in Window_Loaded through InitEvent and detached in Window_Unloaded
 * through ClearEvent; the public ChangeToolBarPos overload can later move the window to another
 * owner and placeholder. Expander toggles raise Expanded, a label click opens a modal statistics
 * window, and a label double-click raises ModelPinDoubleClicked with an ElementInfo built from the
 * label's pin data.
 */
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// HoopsModelPinListWnd.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsModelPinListWnd : Window
    {
        /// <summary>
        /// Bubbling routed event raised on both expand and collapse; handlers read IsExpanded for
        /// the new state.
        /// </summary>
        public static readonly RoutedEvent ExpandedEvent =
            EventManager.RegisterRoutedEvent("Expanded", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(HoopsModelPinListWnd));

        public event RoutedEventHandler Expanded
        {
            add { AddHandler(ExpandedEvent, value); }
            remove { RemoveHandler(ExpandedEvent, value); }
        }

        /// <summary>
        /// Bubbling routed event whose arguments carry the ElementInfo built in
        /// Label_MouseDoubleClick.
        /// </summary>
        public static readonly RoutedEvent ModelPinDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("ModelPinDoubleClicked", RoutingStrategy.Bubble,
                typeof(EventHandler<HoopsViewElementHittedEventArgs>), typeof(HoopsModelPinListWnd));

        public event EventHandler<HoopsViewElementHittedEventArgs> ModelPinDoubleClicked
        {
            add { AddHandler(ModelPinDoubleClickedEvent, value); }
            remove { RemoveHandler(ModelPinDoubleClickedEvent, value); }
        }

        UserControl _view = null;
        HoopsBaseViewModel _viewModel = null;

        Border _place = null;
        Window _ownerWnd = null;
        /// <summary>
        /// Set only when an owner minimize hid this window, so a restore does not show a window
        /// that was already hidden beforehand.
        /// </summary>
        bool _hiddenByMinimize = false;

        /// <summary>
        /// Copied from MyExpand.IsExpanded just before each Expanded event is raised.
        /// </summary>
        public bool IsExpanded { get; private set; }

        public HoopsModelPinListWnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view"></param>
        /// <param name="viemModel"></param>
        /// <param name="place">用于指定位置的空间</param>
        public HoopsModelPinListWnd(UserControl view, HoopsBaseViewModel viemModel, Border place)
        {
            InitializeComponent();

            _viewModel = viemModel;
            this.DataContext = _viewModel;

            _view = view;

            // Window.GetWindow returns null when the view is not yet hosted in a window; InitEvent
            // then skips the owner hooks.
            _ownerWnd = Window.GetWindow(_view);
            this.Owner = _ownerWnd;

            _place = place;
        }

        /// <summary>
        /// View控件的Unloaded事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _view_Unloaded(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// View大小改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _view_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangeToolBarPos(this);
        }

        /// <summary>
        /// View可见性改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _view_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_view.IsVisible)
            {
                this.Visibility = Visibility.Visible;
            }
            else
            {
                this.Visibility = Visibility.Hidden;
            }
        }

        #region 窗体事件

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Hooks are attached only once the window has loaded, and ClearEvent on unload removes
            // them again.
            InitEvent();

            ChangeToolBarPos(this);
        }
        void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            ClearEvent();
        }

        void _ownerWnd_LocationChanged(object sender, EventArgs e)
        {
            ChangeToolBarPos(this);
        }

        /// <summary>
        /// Hides on the owner's minimize when visible, and shows again on restore if it was hidden that way.
        /// </summary>
        void _ownerWnd_StateChanged(object sender, EventArgs e)
        {
            if (_ownerWnd.WindowState == WindowState.Minimized)
            {
                // When the window is already hidden, the flag stays false, so restoring the owner
                // leaves it hidden.
                if (!IsVisible)
                    return;
                _hiddenByMinimize = true;
                this.Hide();
            }
            else if (_hiddenByMinimize)
            {
                _hiddenByMinimize = false;
                this.Show();
            }
        }

        #endregion

        /// <summary>
        /// 设置工具条的相对位置,目标控件要管理自己的大小改变事件
        /// </summary>
        /// <param name="toolbarWnd">工具条的窗体</param>
        private void ChangeToolBarPos(Window toolbarWnd)
        {
            // PointToScreen gives device pixels while Left and Top are in 1/96-inch units, so the
            // desktop DPI read through GDI+ scales them; at 144 DPI a screen X of 300 becomes Left
            // = 300 / 1.5 = 200.
            float dpiX, dpiY;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }
            try
            {
                // A null _place or a placeholder not yet connected to a presentation source throws
                // here; the catch swallows it, leaving the window where it was.
                Point p = _place.PointToScreen(new Point(0, 0));

                if (toolbarWnd != null)
                {
                    toolbarWnd.Left = p.X / (dpiX / 96);
                    toolbarWnd.Top = p.Y / (dpiY / 96);
                    // ActualHeight and ActualWidth are already in device-independent units, so
                    // size needs no DPI scaling.
                    toolbarWnd.Height = _place.ActualHeight;
                    toolbarWnd.Width = _place.ActualWidth;
                    System.Console.WriteLine("x,y:" + p.X + "," + p.Y);
                }
            }
            catch (Exception)
            {
                //捕获异常，路基则忽略
            }
        }

        /// <summary>
        /// 设置工具条的相对位置
        /// 【注意：这里的窗体位置参数，指保持语汇运行的窗体】
        /// </summary>
        /// <param name="ownerwnd">父窗体</param>
        /// <param name="place">活动区域</param>
        public void ChangeToolBarPos(Window ownerwnd, Border place)
        {
            // The old owner's hooks are removed first so its moves and minimizes stop driving this
            // window.
            if (_ownerWnd != null)
            {
                _ownerWnd.LocationChanged -= _ownerWnd_LocationChanged;
                _ownerWnd.StateChanged -= _ownerWnd_StateChanged;
            }
            _ownerWnd = ownerwnd;
            this.Owner = ownerwnd;

            _ownerWnd.LocationChanged += _ownerWnd_LocationChanged;
            _ownerWnd.StateChanged += _ownerWnd_StateChanged;

            _place = place;
            // Repositions at once instead of waiting for the next move or size change.
            ChangeToolBarPos(this);
        }

        /// <summary>
        /// 展开Expander
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Reading the expander's state lets expand and collapse share the same event and the
            // same IsExpanded meaning.
            IsExpanded = MyExpand.IsExpanded;

            RoutedEventArgs ee = new RoutedEventArgs(ExpandedEvent, this);
            RaiseEvent(ee);
        }

        /// <summary>
        /// 折叠
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyExpand_Collapsed(object sender, RoutedEventArgs e)
        {
            IsExpanded = MyExpand.IsExpanded;

            RoutedEventArgs ee = new RoutedEventArgs(ExpandedEvent, this);
            RaiseEvent(ee);
        }

        /// <summary>
        /// 双击标签定位构件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Label_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var l = sender as Label;
            ModelPinInfo info = l.DataContext as ModelPinInfo;

            ElementInfo ei = new ElementInfo()
            {
                EntityType = ElementType.LabelEntity,
                ObjID = (info.PositionType == 1) ? _viewModel.GetObjIdByHandle(Convert.ToInt32(info.Comid), info.Handle) : 0,
                PinID = info.Pinid,
                PinType = info.ModelPinType
            };
            //触发位置定位事件
            HoopsViewElementHittedEventArgs ev = new HoopsViewElementHittedEventArgs();
            ev.RoutedEvent = ModelPinDoubleClickedEvent;
            ev.Source = this;
            // ParentWindow is the current owner, set in the constructor or by the public
            // ChangeToolBarPos overload.
            ev.ParentWindow = this.Owner;
            ev.EntityInfo = ei;
            this.RaiseEvent(ev);
        }

        /// <summary>
        /// 单击标签，出现统计页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The statistics window shares this window's view and view model; ShowDialog blocks
            // here until it closes.
            HoopsModelPinStatWnd statwnd = new HoopsModelPinStatWnd(_view, _viewModel);
            statwnd.Owner = Owner;
            statwnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            statwnd.SizeToContent = SizeToContent.Height;
            statwnd.ShowDialog();
        }

        #region 内部逻辑

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvent()
        {
            // Both guards let an instance built with the parameterless constructor load without
            // hooking anything.
            if (_view != null)
            {
                _view.IsVisibleChanged += _view_IsVisibleChanged;
                _view.SizeChanged += _view_SizeChanged;
                _view.Unloaded += _view_Unloaded;
            }

            if (_ownerWnd != null)
            {
                _ownerWnd.StateChanged += _ownerWnd_StateChanged;
                _ownerWnd.LocationChanged += _ownerWnd_LocationChanged;
            }
        }

        /// <summary>
        /// 清除所有事件
        /// </summary>
        private void ClearEvent()
        {
            if(_ownerWnd != null)
            {
                _ownerWnd.StateChanged -= _ownerWnd_StateChanged;
                _ownerWnd.LocationChanged -= _ownerWnd_LocationChanged;

                // Dropping the references after unhooking releases the owner and view; later
                // repositioning attempts then fail inside the swallowed exception path.
                _ownerWnd = null;
            }
            if(_view != null)
            {
                _view.IsVisibleChanged -= _view_IsVisibleChanged;
                _view.SizeChanged -= _view_SizeChanged;
                _view.Unloaded -= _view_Unloaded;

                _view = null;
            }
            if(_place != null)
            {

                _place = null;
            }
        }
        #endregion
    }
}
