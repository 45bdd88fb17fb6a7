/*
 * Code-behind for the project-creation window. On load it registers the view model and its
 * step-one view model, and unregisters both on unload. Keyboard focus changes inside the window do
 * two things: the most recent TextBox is remembered, and the step-two IsProjectFileNameEnable flag
 * is set from the kind of control that got focus. The special-character button uses that
 * remembered TextBox to insert a character chosen in a separate window, which is placed against
 * this window's right edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// CreateProjectView.xaml 的交互逻辑
    /// </summary>
    public partial class CreateProjectView : BaseWindow
    {
        /// <summary>
        /// Holds the last TextBox that took keyboard focus. While it is null, the special-character
        /// button shows an error box instead of opening the picker.
        /// </summary>
        private TextBox _editor; 
        public CreateProjectView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选择的新文件
        /// </summary>
        public string ProjectFile => ViewModel.ProjectFile;

        /// <summary>
        /// 页面加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateProjectView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Mirrored by the Unregister calls in the unloaded handler, so registration lasts
            // exactly as long as the window is loaded.
            ViewModel.Register();
            ViewModel.StepOneViewModel.Register();
        }

        /// <summary>
        /// 页面关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateProjectView_OnUnloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Unregister();
            ViewModel.StepOneViewModel.Unregister();
        }


        /// <summary>
        /// 点击特殊字符按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSpecialChar_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_editor != null)
            {
                var specialChar = SpecialCharView.Instance(this);
                specialChar.Init();
                (specialChar.DataContext as SpecialCharViewModel).DoSetSpecialChar += specialchar =>
                {
                    var caretIndex = 0;
                    // The insert is queued on the dispatcher at Input priority rather than done
                    // inside the callback.
                    Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                    {
                        caretIndex = _editor.CaretIndex;
                        _editor.Text = _editor.Text.Insert(_editor.CaretIndex, specialchar);
                        _editor.Focus();
                        // Moves the caret past the insert. For example, with "abcd" and the caret
                        // at 3, inserting one character gives "abc?d" with the caret at 4.
                        _editor.CaretIndex = caretIndex + 1;
                    }));
                };
                specialChar.Show();
                // This shift happens only once. Switching to Manual afterwards stops later clicks
                // from moving the window again. For example, a 200-wide picker moves this window
                // 100 to the left.
                if (this.WindowStartupLocation == WindowStartupLocation.CenterOwner)
                {
                    //用户设置了窗口的启动位置与父窗口左侧平齐,现在就需要再向左，向右边与子窗口平齐
                    this.Left -= specialChar.ActualWidth/2;
                    this.WindowStartupLocation = WindowStartupLocation.Manual;
                }
                // Puts the picker flush against this window's right edge, aligned to its top.
                specialChar.Left = this.Left + this.ActualWidth;
                specialChar.Top = this.Top;
            }
            else
            {
                PmShowBox.ShowConfirmBox(Entity.Enum.MessageBoxType.Error, "请点击需要插入特殊字符的文本框");
            }
        }

        /// <summary>
        /// 编辑器获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UIElement_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            //保存输入框
            if (e.NewFocus is TextBox)
            {
                _editor = e.NewFocus as TextBox;
            }

            //只有文件名称输入界面的时候才显示特殊字符按钮
            if (sender is FileNameInputTextEdit)
            {
                // A FileNameInputTextEdit enables the flag unless its Tag reads "OpenFile".
                ViewModel.StepTwoViewModel.IsProjectFileNameEnable = (sender as FileNameInputTextEdit).Tag?.ToString()!="OpenFile";
            }
            else if (sender is RadioButton)
            {
                ViewModel.StepTwoViewModel.IsProjectFileNameEnable = false;
            }
            else if (sender is CheckEdit)
            {
                ViewModel.StepTwoViewModel.IsProjectFileNameEnable = false;
            }
            else if (sender is DateEdit)
            {
                ViewModel.StepTwoViewModel.IsProjectFileNameEnable = false;
            }
            else
            {
                // Any sender that is not one of the types listed above turns the flag back on.
                ViewModel.StepTwoViewModel.IsProjectFileNameEnable = true;
            }
        }
    }
}
