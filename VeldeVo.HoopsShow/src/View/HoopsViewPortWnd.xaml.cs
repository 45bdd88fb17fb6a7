/*
 * A WPF window that sits over a Border placeholder inside a host view, matching its screen
 * position and size, with buttons that pass named view directions to a HoopsControl. The
 * constructor stores the view, control, view model and placeholder, and makes the view's window
 * its owner. On load it subscribes to the view's visibility, size and unload events and to the
 * owner's location and state events. Each of these handlers either moves the window back over the
 * placeholder or shows or hides it. ClearEvent detaches these handlers and drops the references
 * when the view unloads or the window unloads or closes.
 */
using VeldeVo.TORMEZO.Data.LocalDB.Model;
using VeldeVo.TORMEZO.HoopsShow.Commands;
using VeldeVo.TORMEZO.HoopsShow.Events.HoopsMouseEvents;
using VeldeVo.TORMEZO.HoopsShow.Framework;
using VeldeVo.TORMEZO.HoopsShow.Messages;
using VeldeVo.TORMEZO.HoopsShow.Messages.Measurement;
using VeldeVo.TORMEZO.HoopsShow.Messages.NavCubeMsg;
using VeldeVo.TORMEZO.HoopsShow.ModelService;
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// HoopsViewPortWnd.xaml 交互逻辑
    /// </summary>
    public partial class HoopsViewPortWnd : Window
    {
        #region 私有成员|Private Members

        private Window _ownerWnd = null;
        int index = 0;
        HoopsBaseViewModel _viewModel = null;
        HoopsControl _hoopsCtrl = null;
        UserControl _view = null;
        Border _place = null;

        #region 用于工具条窗口
        /// <summary>
        /// The control that receives the direction buttons' commands; assigning it redirects those
        /// buttons to another control.
        /// </summary>
        public HoopsControl HoopsCtrl
        {
            get { return _hoopsCtrl; }
            set { _hoopsCtrl = value; }
        }
        #endregion
        #endregion
        public HoopsViewPortWnd(UserControl view, HoopsControl hoopsCtrl, HoopsBaseViewModel viemModel, Border place)
        {
            this.InitializeComponent();
            _viewModel = viemModel;
            this.DataContext = _viewModel;
            index = new Random().Next(100);
            _view = view;
            // GetWindow returns null while the view is not inside a window; the window then starts
            // with no owner, and InitEvent skips the owner subscriptions.
            _ownerWnd = Window.GetWindow(_view);
            this.Owner = _ownerWnd;
            _place = place;
            _hoopsCtrl = hoopsCtrl;
        }

        #region 私有方法|Private Members

        // 主窗口大小或者位置的改变带动了工具栏的改变
        private void _ownerWnd_LocationChanged(object sender, EventArgs e)
        {
            this.ChangeToolBarPos(this);
        }

        /// <summary>
        /// Closing the window also raises Window_Closed, which calls ClearEvent again. That second
        /// call does nothing, because the first one already set the fields to null.
        /// </summary>
        private void _view_Unloaded(object sender, RoutedEventArgs e)
        {
            this.ClearEvent();
            this.Close();
        }

        private void _view_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ChangeToolBarPos(this);
        }

        private void _view_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Returns early when both are already visible or both hidden, so Visibility is only
            // set when it actually changes.
            if (_view.IsVisible == this.IsVisible)
            {
                return;
            }
            try
            {
                if (_view.IsVisible)
                {
                    this.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void _hoopsHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangeToolBarPos(this);
        }

        /// <summary>
        /// Follows the owner's minimize state: the window hides while the owner is minimized and
        /// shows otherwise. It does nothing while the view is hidden, or while a HoopsBrowserView
        /// has its pin list expanded.
        /// </summary>
        private void _ownerWnd_StateChanged(object sender, EventArgs e)
        {
            if (_view == null || _view.IsVisible == false)
            {
                return;
            }
            //如果选择树被打开则不显示模型树
            if (this._view is HoopsBrowserView && (this._view as HoopsBrowserView).IsExpendPinList == true)
            {
                return;
            }
            if (_ownerWnd.WindowState == System.Windows.WindowState.Minimized)
            {
                this.Hide();
            }
            else
            {
                this.Show();
            }
        }



        private void OwnerWnd_LocationChanged(object sender, EventArgs e)
        {
            ChangeToolBarPos(this);
        }      

        /// <summary>
        /// PointToScreen gives device pixels, while Left and Top are in 96-DPI units. Dividing by
        /// dpi/96 converts them: at 144 DPI, a screen x of 300 gives Left = 300 / 1.5 = 200.
        /// ActualWidth and ActualHeight are already in those units and are copied unchanged.
        /// </summary>
        private void ChangeToolBarPos(Window toolbarWnd)
        {
            float dpiX, dpiY;
            // Reads the desktop's system DPI through a screen Graphics object.
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }

            // Any exception is swallowed, for example from PointToScreen when the placeholder is
            // not connected to a visible window, or from _place being null after ClearEvent.
            try
            {
                Point pt = this._place.PointToScreen(new Point(0, 0));
                if (toolbarWnd != null)
                {
                    toolbarWnd.Left = pt.X / (dpiX / 96);
                    toolbarWnd.Top = pt.Y / (dpiY / 96); ;
                    toolbarWnd.Height = _place.ActualHeight;
                    toolbarWnd.Width = _place.ActualWidth;
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Subscriptions wait until the window has loaded; it is then placed over the placeholder
        /// right away.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.InitEvent();
            ChangeToolBarPos(this);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            this.ClearEvent();
        }
        #endregion

        #region 公共方法|Public Members

        /// <summary>
        /// Moves the window to a new owner and placeholder. Handlers come off the old owner first
        /// so it stops repositioning this window. ownerwnd must not be null, since its events are
        /// subscribed without a check.
        /// </summary>
        public void ChangeToolBarPos(Window ownerwnd, Border place)
        {
            //之前
            if (_ownerWnd != null)
            {
                _ownerWnd.LocationChanged -= _ownerWnd_LocationChanged;
                _ownerWnd.StateChanged -= _ownerWnd_StateChanged;
            }

            //之后
            _ownerWnd = ownerwnd;
            this.Owner = ownerwnd;
            _ownerWnd.LocationChanged += _ownerWnd_LocationChanged;
            _ownerWnd.StateChanged += _ownerWnd_StateChanged;

            _place = place;
            ChangeToolBarPos(this);
        }
        #endregion

        private void _ownerWnd_Closing(object sender, CancelEventArgs e)
        {
        }

        private void InitEvent()
        {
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
        /// Can run several times (view unload, window unload, close); the null checks make each
        /// repeat call do nothing.
        /// </summary>
        private void ClearEvent()
        {
            if (_ownerWnd != null)
            {
                _ownerWnd.StateChanged -= _ownerWnd_StateChanged;
                _ownerWnd.LocationChanged -= _ownerWnd_LocationChanged;
                _ownerWnd = null;
            }

            if (_view != null)
            {
                _view.IsVisibleChanged -= _view_IsVisibleChanged;
                _view.SizeChanged -= _view_SizeChanged;
                _view.Unloaded -= _view_Unloaded;
                _view = null;
            }

            if (_place != null)
            {
                _place = null;
            }
        }


        /// <summary>
        /// Toggles the panel: Hidden becomes Visible, and any other state, Collapsed included,
        /// becomes Hidden.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (panel.Visibility == System.Windows.Visibility.Hidden)
            {
                panel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                panel.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.ClearEvent();
        }

        /// <summary>
        /// Each direction button sends a fixed string to ControlViewPort; HoopsControl decides what
        /// each string does.
        /// </summary>
        private void default_Click(object sender, RoutedEventArgs e)
        {
            _hoopsCtrl.ControlViewPort("default");
        }

        private void top_Click(object sender, RoutedEventArgs e)
        {
            _hoopsCtrl.ControlViewPort("top");
        }

        private void west_Click(object sender, RoutedEventArgs e)
        {
            _hoopsCtrl.ControlViewPort("west");
        }

        private void south_Click(object sender, RoutedEventArgs e)
        {
            _hoopsCtrl.ControlViewPort("south");
        }

        private void east_Click(object sender, RoutedEventArgs e)
        {
            _hoopsCtrl.ControlViewPort("east");
        }

        private void north_Click(object sender, RoutedEventArgs e)
        {
            _hoopsCtrl.ControlViewPort("north");
        }
    }
}
