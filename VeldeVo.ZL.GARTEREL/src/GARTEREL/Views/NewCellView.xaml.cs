/*
 * Window code-behind that passes template lists and tree requests to its view model and opens
 * helper windows beside itself: special characters, position generator and positions. Each helper
 * writes its result into the first TextEdit found in InputContainer. It does this through
 * Dispatcher callbacks at Input priority, which restore focus and the caret. Before a helper
 * opens, the others that this window tracks are closed. The view model gets a reference to the
 * position window through its PView property and loses it when that window closes. Opening a
 * helper from a window centred on its owner moves this window left once and switches it to manual
 * placement.
 */
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    public partial class NewCellView : BaseWindow
    {

        /// <summary>
        /// Set when the special character window opens, and closed and cleared when the generator
        /// or position window opens.
        /// </summary>
        private SpecialCharView _SView;

        /// <summary>
        /// Generator and position windows being tracked. Opening one of them closes and clears the
        /// other.
        /// </summary>
        private PositionGeneratorView _PGView;
        private PositionView _PView;


        #region constructor

        public NewCellView()
        {
            InitializeComponent();

            // Hands the XAML tree control to the view model, so this must run after
            // InitializeComponent has created TemplateTree.
            ViewModel.TreeListControl = TemplateTree;
            // Removing the handler before adding it keeps exactly one subscription to OpenPView.
            ViewModel.OpenPView -= OnOpenPView;
            ViewModel.OpenPView += OnOpenPView;
        }

        /// <summary>
        /// Lets the view model ask for the position window through the same path as the position
        /// button.
        /// </summary>
        private void OnOpenPView(object sender, EventArgs e)
        {
            OpenPositionView();
        }

        #endregion

        #region public method

        public void LoadTemplates(List<string> templates)
        {
            ViewModel.LoadPacks(templates);
        }

        public void LoadTemplateTree(string template, string templateId)
        {
            ViewModel.LoadPacksTree(template, templateId, null);
        }

        public void LoadTemplateTree(string template, string templateId, List<string> templateIds)
        {
            ViewModel.LoadPacksTree(template, templateId, templateIds);
        }

        public void SetTemplateTreeVisible(GridLength width)
        {
            // Only the first column is resized, and the splitter is hidden whatever width is
            // passed.
            NewCellGrid.ColumnDefinitions[0].Width = width;
            GridSplitter.Visibility = Visibility.Hidden;
        }
        #endregion
        #region 新建构件界面上特殊字符、流水号、构件位置和信息打包设置按钮


        public void SetPartVisible(GridLength height)
        {
            RowDefinitionPart.Height = height;
        }

        public void SetInputContainerEnable(Visibility visibility)
        {
            InputContainer.Visibility = visibility;
        }

        /// <summary>
        /// 打开特殊字符窗口
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Only the first TextEdit inside InputContainer is targeted. With none, no window
            // opens.
            var editor =
                Functions.FindVisualChild<TextEdit>(InputContainer);
            if (editor == null)
            {
                return;
            }
            var sview = SpecialCharView.Instance(this);
            sview.Init();
            ((SpecialCharViewModel)sview.DataContext).DoSetSpecialChar += (specialchar) =>
            {
                // The insert is queued at Input priority, not run inside the event. The text is
                // rebuilt from DisplayText with the character at the caret, and the caret moves
                // one place right; for example, caret 3 becomes 4.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    int caretIndex = editor.CaretIndex;
                    editor.Text = editor.DisplayText.Insert(editor.CaretIndex, specialchar);
                    editor.Focus();
                    editor.CaretIndex = caretIndex + 1;
                }), System.Windows.Threading.DispatcherPriority.Input);
            };
            sview.Show();
            _SView = sview;
            // The first helper opened from a window centred on its owner moves this window left by
            // half the helper's width. It then switches to Manual so later openings do not shift
            // it again.
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= sview.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            // The helper is docked against the right edge of this window, with its top aligned.
            sview.Left = Left + ActualWidth;
            sview.Top = Top;
        }

        private void ButtonGenerator_OnClick(object sender, RoutedEventArgs e)
        {
            var editor =
                Functions.FindVisualChild<TextEdit>(InputContainer);
            if (editor == null)
            {
                return;
            }
            var gview = PositionGeneratorView.Instance(this);
            gview.Init();
            var gmodel = (PositionGeneratorViewModel)gview.DataContext;
            // Generated parts are added through the view model rather than typed into the editor.
            // Afterwards the caret goes after the text, or keeps its old index when Text is null,
            // and the box scrolls to its end.
            gmodel.DoSetPositionGeneratorContent += (parts) =>
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    int caretIndex = editor.CaretIndex;
                    ViewModel.AddCellCreatedContent(parts);
                    editor.Focus();
                    editor.CaretIndex = (editor.Text == null ? caretIndex : editor.Text.Length + 1);
                    (editor.EditCore as System.Windows.Controls.TextBox).ScrollToEnd();
                }), System.Windows.Threading.DispatcherPriority.Input);
            };
            // The generator view model is given the generator window's tree, floor and axis
            // editors and menu, then LoadComponent is called.
            gmodel.TreeListControl = gview.TlcComponentControl;
            gmodel.EdtFloorPre = gview.EdtFloorPre;
            gmodel.EdtAxisPre = gview.EdtAxisPre;
            gmodel.ProjectPopupMenu = gview.ComponentMenu;
            gmodel.LoadComponent();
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
            _PGView = gview;
            gview.Show();
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= gview.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            gview.Left = Left + ActualWidth;
            gview.Top = Top;
            // _PView was cleared just above, so this sets the view model's position window
            // reference to null.
            ViewModel.PView = _PView;
        }

        private void ButtonPosition_OnClick(object sender, RoutedEventArgs e)
        {
            OpenPositionView();
        }

        private void OpenPositionView()
        {
            var editor = Functions.FindVisualChild<TextEdit>(InputContainer);
            if (editor == null)
            {
                return;
            }
            var pview = PositionView.Instance(this);
            pview.Init();
            var pmodel = (PositionViewModel)pview.DataContext;
            // Position parts reach the editor the same way as generator parts: through
            // AddCellCreatedContent, then the caret moves to the end and the box scrolls.
            pmodel.DoSetPositionContent += (parts) =>
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    int caretIndex = editor.CaretIndex;
                    ViewModel.AddCellCreatedContent(parts);
                    editor.Focus();
                    editor.CaretIndex = (editor.Text == null ? caretIndex : editor.Text.Length + 1);
                    (editor.EditCore as System.Windows.Controls.TextBox).ScrollToEnd();
                }), System.Windows.Threading.DispatcherPriority.Input);
            };
            pmodel.TreeListControl = pview.TlcPositionControl;
            pmodel.ListBoxEdit = pview.EdtPositionPre;
            pmodel.LoadComponent();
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
            _PView = pview;
            // The Closing handler is removed and re-added, so an instance returned again by
            // Instance does not get it twice.
            pview.Closing -= OnPViewClosing;
            pview.Closing += OnPViewClosing;
            pview.Show();
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                this.Left -= pview.ActualWidth / 2;
                this.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            pview.Left = Left + ActualWidth;
            pview.Top = Top;
            // While the position window is open, the view model holds it in PView. OnPViewClosing
            // clears this.
            ViewModel.PView = _PView;
        }

        private void OnPViewClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears the view model's reference as the position window closes, skipping the step
            // when there is no view model.
            if (ViewModel != null)
            {
                ViewModel.PView = null;
            }
        }

        #endregion
    }
}
