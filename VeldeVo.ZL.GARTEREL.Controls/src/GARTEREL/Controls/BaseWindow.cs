/*
 * Base class for the application's DevExpress windows: every instance gets the shared icon and
 * theme, opens centered on its owner and closes on Escape.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Core;

namespace VeldeVo.ZL.GARTEREL.Controls
{
    public abstract class BaseWindow : DXWindow
    {
        protected BaseWindow()
        {
            Icon = new BitmapImage(new Uri("pack://application:,,,/Controls;component/Images/pellerix.ico"));
            ThemeLoader.SetTheme(this);
            WindowStartupLocation= WindowStartupLocation.CenterOwner;

            KeyDown -= ModifyPrice_KeyDown;
            KeyDown += ModifyPrice_KeyDown;
        }

        private void ModifyPrice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) Close();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Activating the main window afterwards returns focus to it once this window has
            // closed.
            Application.Current.MainWindow.Activate();
        }
    }
}
