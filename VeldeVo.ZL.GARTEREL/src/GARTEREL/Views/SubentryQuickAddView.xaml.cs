/*
 * Quick-add window for subentry parts that opens companion windows beside itself: a
 * special-character picker, a position generator and a position matcher. Each companion's view
 * model raises an event with the chosen content, which is queued on this window's dispatcher.
 * There it is inserted into EdtParts at the caret or passed to ViewModel.AddCellCreatedContent.
 * Opening the generator or the matcher closes the other companions, and ViewModel.PView holds the
 * matcher until it closes. InitEvent must be called once ViewModel is set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SubentryQuickAddView.xaml 的交互逻辑
    /// </summary>
    public partial class SubentryQuickAddView : BaseWindow
    {
        /// <summary>
        /// Last opened companion of each kind, kept so that opening another kind can close it.
        /// </summary>
        private SpecialCharView _SView;
        private PositionGeneratorView _PGView;
        private PositionView _PView;

        /// <summary>
        /// SubentryQuickAddView
        /// </summary>
        public SubentryQuickAddView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置部件混合匹配事件响应
        /// </summary>
        private void OnOpenPView(object sender, System.EventArgs e)
        {
            OpenPositionView();
        }

        private void ButtonPosition_OnClick(object sender, RoutedEventArgs e)
        {
            OpenPositionView();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var view = SpecialCharView.Instance(this);
            view.Init();
            (view.DataContext as SpecialCharViewModel).DoSetSpecialChar += (specialchar) =>
            {
                // The caret is saved before the text is replaced and then moved one past the
                // insert. Example: "ABCD" with caret 2 and "#" gives "AB#CD" with caret 3.
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    var caretIndex = this.EdtParts.CaretIndex;
                    this.EdtParts.Text = this.EdtParts.Text.Insert(this.EdtParts.CaretIndex, specialchar);
                    this.EdtParts.Focus();
                    this.EdtParts.CaretIndex = caretIndex + 1;
                }),DispatcherPriority.Input);
            };
            view.Show();
            _SView = view;
            // Runs only while centred on the owner: this window shifts left by half the
            // companion's width and switches to Manual, so later openings don't shift it again.
            // Example: Left 500, width 400, companion 300 gives Left 350 and the companion at 750.
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= view.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
        }

        private void ButtonGenerator_OnClick(object sender, RoutedEventArgs e)
        {
            var view = PositionGeneratorView.Instance(this);
            view.Init();
            var vm = view.DataContext as PositionGeneratorViewModel;
            vm.DoSetPositionGeneratorContent += parts =>
            {
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // Content goes through the view model, not the text box. The caret then goes
                    // to text length plus one, or stays at its saved position when Text is null.
                    var caretIndex = this.EdtParts.CaretIndex;
                    this.ViewModel.AddCellCreatedContent(parts);
                    this.EdtParts.Focus();
                    this.EdtParts.CaretIndex = this.EdtParts.Text == null ? caretIndex : this.EdtParts.Text.Length + 1;
                 }),DispatcherPriority.Input);
               
            };
            // The view's tree list and prefix editors are handed to the view model before
            // LoadComponent is called.
            vm.TreeListControl = view.TlcComponentControl;
            vm.EdtFloorPre = view.EdtFloorPre;
            vm.EdtAxisPre = view.EdtAxisPre;
            vm.LoadComponent();
            if (_SView != null)
            {
                _SView.Close();
                _SView = null;
            }
            if (_PView != null)
            {
                _PView.Close();
                _PView = null;
            }
            _PGView = view;
            view.Show();
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= view.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
            (DataContext as SubentryQuickAddViewModel).PView = _PView;
        }

        /// <summary>
        /// 打开部件混合匹配视图
        /// </summary>
        private void OpenPositionView()
        {
            var view = PositionView.Instance(this);
            view.Init();
            var vm = view.DataContext as PositionViewModel;
            vm.DoSetPositionContent += parts =>
            {
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    var caretIndex = this.EdtParts.CaretIndex;
                    this.ViewModel.AddCellCreatedContent(parts);
                    this.EdtParts.Focus();
                    this.EdtParts.CaretIndex = this.EdtParts.Text == null ? caretIndex : this.EdtParts.Text.Length + 1;
                 }),DispatcherPriority.Input);
            };
            vm.TreeListControl = view.TlcPositionControl;
            vm.ListBoxEdit = view.EdtPositionPre;
            vm.LoadComponent();
            if (_SView != null)
            {
                _SView.Close();
                _SView = null;
            }
            if (_PGView != null)
            {
                _PGView.Close();
                _PGView = null;
            }
            _PView = view;
            // Removing before adding keeps one Closing handler even if Instance hands back a
            // window already subscribed.
            view.Closing -= OnPViewClosing;
            view.Closing += OnPViewClosing;
            view.Show();
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= view.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
            // OnPViewClosing clears this reference again when the matcher closes.
            ViewModel.PView = _PView;
        }

        private void OnPViewClosing(object sender, CancelEventArgs e)
        {
            if (null != ViewModel)
            {
                ViewModel.PView = null;
            }
        }

        public void InitEvent()
        {
            // Unsubscribing first means repeated calls leave a single OnOpenPView handler, so one
            // request opens the matcher once.
            ViewModel.OpenPView -= OnOpenPView;
            ViewModel.OpenPView += OnOpenPView;
        }
    }
}
