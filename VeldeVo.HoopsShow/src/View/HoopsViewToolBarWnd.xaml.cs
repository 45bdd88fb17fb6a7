/*
 * Floating toolbar window laid over a Border inside a user control, so its filter controls appear
 * to sit in that control while living in a separate window. It follows the owner window's moves
 * and state and the view's size, visibility and unloading, and on moves and resizes it copies the
 * Border's screen rectangle onto itself. Filter changes are forwarded to the shared view model.
 * The public overload moves the toolbar onto a new owner and Border.
 */
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// Interaction logic for HoopsViewToolBarWnd.xaml
    /// </summary>
    public partial class HoopsViewToolBarWnd : Window
    {
        Window _ownerWnd;
        UserControl _view;
        HoopsBaseViewModel _viewModel;
        Border _place;

        public HoopsViewToolBarWnd(UserControl view, HoopsBaseViewModel viewModel, Border place)
        {
            InitializeComponent();
            _viewModel = viewModel;
            this.DataContext = _viewModel;
            _view = view;
            this._place = place;
            // The view must already be inside a window here, since the handlers below attach to
            // the window that Window.GetWindow returns.
            _ownerWnd = Window.GetWindow(view);

            // As an owned window, the toolbar stays above the window that hosts the view.
            this.Owner = _ownerWnd;
            _ownerWnd.LocationChanged += this._ownerWnd_LocationChanged;
            _ownerWnd.StateChanged += this._ownerWnd_StateChanged;
            _view.IsVisibleChanged += this._view_IsVisibleChanged;
            _view.Unloaded += this._view_Unloaded;
            _view.SizeChanged += this._view_SizeChanged;

            // The filters call the view model when the user changes them, as HoopsVerCompView's
            // toolbar does.
            tcbShowDateModes.NodeSelectChanged += (s, e) => _viewModel.ChangedShowDateMode();
            tcbMajors.NodeSelectChanged += (s, e) => _viewModel.ChangedMajor();
            tcbFloors.NodeCheckStateChanged += (s, e) => _viewModel.FilterHoopsEntShow();
            tcbComTypes.NodeCheckStateChanged += (s, e) => _viewModel.FilterHoopsEntShow();
            tcbWorksegments.NodeCheckStateChanged += (s, e) => _viewModel.FilterHoopsEntShow();
        }

        private void _view_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangeToolBarPos(this);
        }

        private void _ownerWnd_StateChanged(object sender, EventArgs e)
        {
            // A toolbar whose view is hidden stays hidden when the owner is restored.
            if (!_view.IsVisible) return;
            if (_ownerWnd.WindowState == WindowState.Minimized)
            {
                this.Hide();
            }
            else
            {
                this.Show();
            }
        }

        void _ownerWnd_LocationChanged(object sender, EventArgs e)
        {
            ChangeToolBarPos(this);
        }

        void _view_Unloaded(object sender, RoutedEventArgs e)
        {
            // Closing here ties the toolbar's lifetime to the view's.
            this.Close();
        }

        private void _view_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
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

        private void wndToolBar_Closed(object sender, EventArgs e)
        {
            // Detaching handlers lets the owner window and view stop calling into this closed
            // toolbar; fields are nulled so repeated cleanup finds nothing to detach.
            if (_ownerWnd != null)
            {
                _ownerWnd.StateChanged -= this._ownerWnd_StateChanged;
                _ownerWnd.LocationChanged -= this._ownerWnd_LocationChanged;
                _ownerWnd = null;
            }
            if (_view != null)
            {
                _view.IsVisibleChanged -= this._view_IsVisibleChanged;
                _view.SizeChanged -= this._view_SizeChanged;
                _view = null;
            }
            if (_place != null)
            {
                _place = null;
            }
        }

        private void wndToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeToolBarPos(this);
        }




        private void ChangeToolBarPos(Window toolbarWnd)
        {
            float dpiX, dpiY;
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }
            // PointToScreen throws when _place is not connected to a presentation source, for
            // example before it is shown; such failures are swallowed and the toolbar keeps its
            // last placement.
            try
            {
                // PointToScreen returns device pixels, so dividing by DPI/96 turns them into WPF
                // units: at 144 DPI, a point at x 300 becomes Left 200.
                System.Windows.Point p = _place.PointToScreen(new System.Windows.Point(0, 0));
                if (toolbarWnd != null)
                {
                    toolbarWnd.Left = p.X / (dpiX / 96);
                    toolbarWnd.Top = p.Y / (dpiY / 96);
                    // ActualHeight and ActualWidth are already in WPF units, so the size is copied
                    // unchanged.
                    toolbarWnd.Height = _place.ActualHeight;
                    toolbarWnd.Width = _place.ActualWidth;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 调整地址
        /// </summary>
        public void ChangeToolBarPos(Window owerWnd, Border place)
        {

            // Handlers on the previous owner are removed first so that its moves no longer
            // reposition this toolbar.
            if (_ownerWnd != null)
            {
                _ownerWnd.LocationChanged -= this._ownerWnd_LocationChanged;
                _ownerWnd.StateChanged -= this._ownerWnd_StateChanged;
            }
            _ownerWnd = owerWnd;
            this.Owner = owerWnd;
            _place = place;
            _ownerWnd.LocationChanged += this._ownerWnd_LocationChanged;
            _ownerWnd.StateChanged += this._ownerWnd_StateChanged;
            // Repositions at once over the new Border instead of waiting for the next move or
            // resize.
            ChangeToolBarPos(this);
        }
    }
}
