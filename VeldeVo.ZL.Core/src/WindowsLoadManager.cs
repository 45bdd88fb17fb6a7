/*
 * Creates WPF windows of a given type by reflection from that type's assembly, sets their owner
 * (the application's main window when none is given), and records the newest one in CurrentWindow.
 * The dialog methods then show the window modally and return its dialog result.
 */
using System.Windows;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Core
{
    public static class WindowsLoadManager
    {
        /// <summary>
        /// Holds the window most recently created or shown by this class; it is not cleared when
        /// that window closes.
        /// </summary>
        public static Window CurrentWindow { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? CreateWindowAndShowDialog<T>() where T:Window
        {
            // Application.Current.MainWindow must already be set, or the new window gets no owner.
            return CreateWindowAndShowDialog<T>(Application.Current.MainWindow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? CreateWindowAndShowDialog<T>(object[] parameters) where T : Window
        {
            return CreateWindowAndShowDialog<T>(Application.Current.MainWindow, parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? CreateWindowAndShowDialog<T>(Window owner) where T : Window
        {
            var win = CreateWindow<T>(owner);
            // A window that could not be created gives false, the same value as a dialog closed
            // with a false result.
            if (win == null)
                return false;
            CurrentWindow = win;
            return win.ShowDialog();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? CreateWindowAndShowDialog<T>(Window owner, object[] parameters) where T : Window
        {
            var win = CreateWindow<T>(owner, parameters);
            if (win == null)
                return false;
            CurrentWindow = win;
            return win.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateWindow<T>() where T : Window
        {
            return CreateWindow<T>(Application.Current.MainWindow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateWindow<T>(object[] parameters) where T : Window
        {
            return CreateWindow<T>(Application.Current.MainWindow, parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateWindow<T>(Window owner) where T : Window
        {
            // Created by full type name through its public parameterless constructor; the as cast
            // yields null if the created object is not a Window.
            var win = typeof (T).Assembly.CreateInstance(typeof (T).FullName) as Window;
            if (win != null)
            {
                win.Owner = owner;
                CurrentWindow = win;
                return win as T;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateWindow<T>(Window owner, object[] parameters) where T : Window
        {
            // The parameters are passed as constructor arguments, so a constructor must exist
            // whose parameters fit their count and types.
            var win = typeof(T).Assembly.CreateInstance(typeof(T).FullName, false, BindingFlags.Default, null, parameters, null, null) as Window;
            if (win != null)
            {
                // Setting Owner keeps the new window above its owner and closes it when the owner
                // closes.
                win.Owner = owner;
                CurrentWindow = win;
                return win as T;
            }
            return null;
        }
    }
}
