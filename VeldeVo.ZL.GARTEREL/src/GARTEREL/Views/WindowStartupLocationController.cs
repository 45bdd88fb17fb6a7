/*
 * Provides an attached property whose change callback copies the new value into a Window's
 * WindowStartupLocation; values set on other objects are ignored.
 */
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Views
{
    public static class WindowStartupLocationController
    {
        public static readonly DependencyProperty WindowStartupLocationProperty =
            DependencyProperty.RegisterAttached("WindowStartupLocation",
                typeof (WindowStartupLocation),
                typeof (WindowStartupLocationController), 
                new PropertyMetadata(WindowStartupLocationChanged));


        private static void WindowStartupLocationChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (window != null)
            {
                window.WindowStartupLocation = (WindowStartupLocation)e.NewValue;
            }
        }

        /// <summary>
        /// The default is Manual, the enum's zero value, so setting Manual first raises no callback
        /// and copies nothing.
        /// </summary>
        public static void SetWindowStartupLocation(Window target, WindowStartupLocation value)
        {
            target.SetValue(WindowStartupLocationProperty, value);
        }
    }
}
