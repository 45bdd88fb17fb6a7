/*
 * Hosts a cell editor that opens one of three side views next to itself: a special-character view,
 * a position-generator view or a position view. The view model's OpenPView event opens the
 * position view through the same path as its button. Each side view reports chosen content through
 * a view-model event, and the handler edits EdtParts later through the Dispatcher at Input
 * priority. The fields hold the open side views, and opening the generator or position view closes
 * the others. The position view is copied into ViewModel.PView and cleared there when it closes.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service;
using System.ComponentModel;

namespace VeldeVo.ZL.GARTEREL.Views
{
    public partial class NewCommCellView : BaseWindow
    {
        /// <summary>
        /// These hold the side views that are open now. Each is null if its view was never opened
        /// or was closed by opening another one.
        /// </summary>
        private SpecialCharView _SView;
        private PositionGeneratorView _PGView;
        private PositionView _PView;

        public NewCommCellView()
        {
            InitializeComponent();
            // Removing the handler before adding it keeps OnOpenPView attached only once.
            ViewModel.OpenPView -= OnOpenPView;
            ViewModel.OpenPView += OnOpenPView;
        }
        private void OnOpenPView(object sender, EventArgs e)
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
            ((SpecialCharViewModel)view.DataContext).DoSetSpecialChar += specialchar =>
            {
                // The edit is queued on this window's dispatcher at Input priority instead of
                // running inside the event raise.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    int caretIndex = EdtParts.CaretIndex;
                    EdtParts.Text = EdtParts.Text.Insert(EdtParts.CaretIndex, specialchar);
                    EdtParts.Focus();
                    // The caret goes one past its saved index, which lands after a one-character
                    // insert: with the caret at 3 and "x" inserted, the caret ends at 4.
                    EdtParts.CaretIndex = caretIndex + 1;
                }), System.Windows.Threading.DispatcherPriority.Input);
            };
            view.Show();
            _SView = view;
            // This runs only while the window is still centred on its owner. The window moves left
            // by half the side view's width, so a 400-wide view moves it 200 left. Setting Manual
            // makes later openings skip this shift.
            if (this.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= view.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            // The side view is placed against this window's right edge and lined up with its top.
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
        }

        private void ButtonGenerator_OnClick(object sender, RoutedEventArgs e)
        {
            int caretIndex;
            var view = PositionGeneratorView.Instance(this);
            view.Init();
            var model = (PositionGeneratorViewModel)view.DataContext;
            model.DoSetPositionGeneratorContent += parts =>
            {
                Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                       // caretIndex is read when the queued action runs. It is used only when
                       // EdtParts.Text is null; otherwise the caret position comes from the text
                       // length.
                       caretIndex = EdtParts.CaretIndex;
                       ViewModel.AddCellCreatedContent(parts);
                       EdtParts.Focus();
                       EdtParts.CaretIndex = EdtParts.Text == null ? caretIndex : EdtParts.Text.Length + 1;
                   }), System.Windows.Threading.DispatcherPriority.Input);
            };
            // The generator view model gets the view's controls before LoadComponent runs.
            model.TreeListControl = view.TlcComponentControl;
            model.EdtFloorPre = view.EdtFloorPre;
            model.EdtAxisPre = view.EdtAxisPre;
            model.ProjectPopupMenu = view.ComponentMenu;
            model.LoadComponent();
            // The generator replaces the special-character and position views, closing each one
            // and dropping its reference.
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
            if (this.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= view.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
            // _PView is always null here, because it was closed and cleared above or never set.
            // This line therefore clears the view model's position view reference.
            ViewModel.PView = _PView;
        }

        private void OpenPositionView()
        {
            int caretIndex;
            // SoftService.SensorsFuncCommand is called with a fixed pair of labels before the view
            // opens.
            SoftService.SensorsFuncCommand("工程设计", "设计机械平面端子位置");
            var view = PositionView.Instance(this);
            view.Init();
            var model = (PositionViewModel)view.DataContext;
            model.DoSetPositionContent += parts =>
            {
                Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                       caretIndex = EdtParts.CaretIndex;
                       ViewModel.AddCellCreatedContent(parts);
                       EdtParts.Focus();
                       EdtParts.CaretIndex = EdtParts.Text == null ? caretIndex : EdtParts.Text.Length + 1;
                   }), System.Windows.Threading.DispatcherPriority.Input);
            };
            model.TreeListControl = view.TlcPositionControl;
            model.ListBoxEdit = view.EdtPositionPre;
            model.LoadComponent();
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
            // Removing before adding keeps a single closing handler on the view.
            view.Closing -= OnPViewClosing;
            view.Closing += OnPViewClosing;
            view.Show();
            if (this.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= view.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
            ViewModel.PView = _PView;
        }
        /// <summary>
        /// Clears ViewModel.PView when the position view starts closing, so the view model stops
        /// pointing at that view.
        /// </summary>
        private void OnPViewClosing(object sender, CancelEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PView = null;
            }
        }
    }
}
