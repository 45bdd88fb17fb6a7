/*
 * Window that, while open, disables the application's main window and makes it ignore hit testing.
 * It restores both when it begins closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// FullScreenWnd.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenWnd : Window
    {
        public FullScreenWnd()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // This runs once the native window handle exists. The main window stays blocked until
            // OnClosing runs.
            Application.Current.MainWindow.IsEnabled = false;
            Application.Current.MainWindow.IsHitTestVisible = false;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Both are restored before base.OnClosing raises Closing, so they are restored even if
            // a Closing handler cancels the close.
            Application.Current.MainWindow.IsEnabled = true;
            Application.Current.MainWindow.IsHitTestVisible = true;
            base.OnClosing(e);
        }
    }
}
