/*
 * Name-entry dialog: the overloaded constructor sets the title, the label and optional starting
 * text, and a button opens a special-character window beside this one that inserts each chosen
 * character at the caret.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SetName.xaml 的交互逻辑
    /// </summary>
    public partial class SetName : BaseWindow
    {
        /// <summary>
        /// 构造
        /// </summary>
        public SetName()
        {
            InitializeComponent();

        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="textContent">内容</param>
        /// <param name="title">标题</param>
        /// <param name="name">名称</param>
        public SetName(string textContent, string title, string name)
            : this()
        {
            Title = title;

            SetLable.Content = name;

            // Null or empty content leaves the text box as the XAML defines it.
            if (!string.IsNullOrEmpty(textContent))
            {
                TextContext.Text = textContent;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var specialCharView = SpecialCharView.Instance(this);

            specialCharView.Init();

            var specialChar = (SpecialCharViewModel)specialCharView.DataContext;

            var caretIndex = 0;

            specialChar.DoSetSpecialChar += (specialchar) =>
            {
                // Queued at Input priority, so the insertion runs after the special-character
                // window's callback has returned.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    caretIndex = TextContext.CaretIndex;
                    // For example, caret 3 in "abcd" with "#" gives "abc#d", with the caret moved
                    // to 4.
                    TextContext.Text = TextContext.DisplayText.Insert(TextContext.CaretIndex, specialchar);
                    TextContext.Focus();
                    TextContext.CaretIndex = (caretIndex + 1);

                }), DispatcherPriority.Input);
            };
            specialCharView.Show();

            // On first use, shifts this window left by half the special window's width; switching
            // to Manual stops later clicks from shifting it again.
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                Left -= specialCharView.ActualWidth / 2;
                WindowStartupLocation = WindowStartupLocation.Manual;
            }

            // Places the special-character window against this window's right edge, aligned to its
            // top.
            specialCharView.Left = Left + ActualWidth;
            specialCharView.Top = Top;
        }
    }
}
