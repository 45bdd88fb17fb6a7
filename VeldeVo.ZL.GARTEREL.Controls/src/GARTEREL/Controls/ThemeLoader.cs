/*
 * Creates and registers one DevExpress theme lazily, on first use, and applies it to the elements
 * it is given; BaseWindow calls SetTheme for every window it constructs.
 */
using DevExpress.Xpf.Core;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Controls
{
    /// <summary>
    ///子窗口外观定义
    /// </summary>
   public static class ThemeLoader
    {
        private static readonly object Lock = new object();
        private static Theme _theme;

        private static Theme GetTheme()
        {
            if (_theme == null)
            {
                // Double-checked locking: the second null check inside the lock keeps two threads
                // from both creating and registering the theme.
                lock (Lock)
                {
                    if (_theme == null)
                    {
                        _theme = new Theme("Office2010Blue", "DevExpress.Xpf.Themes.Office2010Blue.v17.1", "DevExpress.Xpf.Themes.Office2010Blue.v17.1", null, null) { AssemblyName = "DevExpress.Xpf.Themes.Office2010Blue.v17.1" };
                        Theme.RegisterTheme(_theme);
                    }
                }
            }
            return _theme;
        }

        public static void SetTheme(DependencyObject obj)
        {
            ThemeManager.SetTheme(obj, GetTheme());
        }


        public static void ApplyApplicationTheme()
        {
            // Called for its side effect of creating and registering the theme.
            GetTheme();
        }
    }
}
