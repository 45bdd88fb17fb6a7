/*
 * Lets the user edit a project's general fields. The window remembers the last TextBox that took
 * keyboard focus, so the special-character palette can insert at its caret. Each focus change also
 * sets whether the project file name input is enabled, based on the focused control's type. A
 * change handler rejects text longer than 120 characters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// ProjectGeneralEditorView.xaml 的交互逻辑
    /// </summary>
    public partial class ProjectGeneralEditorView : BaseWindow
    {
        public ProjectGeneralEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the TextBox that most recently received keyboard focus; it stays null until one
        /// does.
        /// </summary>
        private TextBox _editor;


        private void BtnSpecialChar_OnClick(object sender, RoutedEventArgs e)
        {
            if (_editor != null)
            {
                SpecialCharView specialCharView = SpecialCharView.Instance(this);
                specialCharView.Init();
                var specialViewModel = (ViewModels.SpecialCharViewModel)specialCharView.DataContext;
                int caretIndex = 0;
                // A handler is added on every click. Insertion is queued at Input priority and
                // restores the caret to its old index plus one. For example, with caret 3 in
                // "abcdef", inserting "°" gives "abc°def" with caret 4, right after a single
                // inserted character.
                specialViewModel.DoSetSpecialChar += specialchar => Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        caretIndex = _editor.CaretIndex;
                        _editor.Text = _editor.Text.Insert(_editor.CaretIndex, specialchar);
                        _editor.Focus();
                        _editor.CaretIndex = caretIndex + 1;
                    }), DispatcherPriority.Input, null);
                specialCharView.Show();
                // Runs only the first time, while the window is still centered: it shifts left by
                // half the palette's width, then switches to Manual so later clicks don't shift it
                // again.
                if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
                {
                    this.Left -= specialCharView.ActualWidth / 2;
                    WindowStartupLocation = WindowStartupLocation.Manual;
                }
                // Docks the palette against this window's right edge, with the tops aligned.
                specialCharView.Left = Left + ActualWidth;
                specialCharView.Top = Top;
            }
            else
            {
                // Shown when no TextBox has had focus yet, so there is no caret to insert at.
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请先选中需要输入特殊字符的位置");
            }
        }

        private void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

            // Focus moving to a non-TextBox keeps the previously remembered editor.
            if (e.NewFocus is TextBox textbox)
            {
                _editor = textbox;
            }

            if (sender is FileNameInputTextEdit fileNameInputTextEdit)
            {
                // A Tag of "NotProjectFileEnable" lets a file-name box opt out of enabling the
                // file name.
                ViewModel.IsProjectFileNameEnable = fileNameInputTextEdit.Tag?.ToString() != "NotProjectFileEnable";
            }
            else if (sender is RadioButton)
            {
                ViewModel.IsProjectFileNameEnable = false;
            }
            else if (sender is CheckEdit)
            {
                ViewModel.IsProjectFileNameEnable = false;
            }
            else if (sender is DateEdit)
            {
                ViewModel.IsProjectFileNameEnable = false;
            }
            else
            {
                ViewModel.IsProjectFileNameEnable = true;
            }
        }
        /// <summary>
        /// 输入文字长度最大只能为120个字符
        /// </summary>
        private void TextEdit_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            // Non-string values always pass. A 121-character string is cancelled, while 120
            // characters is accepted.
            if (e.NewValue is string strChar && strChar.Length > 120)
            {
                e.IsCancel = true;
            }
            // Marked handled for every change, whether it was accepted or cancelled.
            e.Handled = true;
        }
    }
}
