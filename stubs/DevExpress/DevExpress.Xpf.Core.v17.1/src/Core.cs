// Stand-in for DevExpress.Xpf.Core: windows, tab and content controls, themes and the splash screen, on plain WPF types.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window
    {
        public bool ShowIcon { get; set; } = true;

        /// <summary>Runs when the window closes.</summary>
        protected virtual void OnClose() { }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            OnClose();
        }
    }

    public class DXTabControl : TabControl { }

    public class DXTabItem : TabItem { }

    public class SimpleButton : Button { }

    public class DXContentControl : ContentControl { }

    public class WaitIndicator : ContentControl { }

    public class DialogService : ServiceBase, IDialogService { }

    public class DXSplashScreenService : ServiceBase, ISplashScreenService { }

    public interface ISplashScreen
    {
        void Progress(double value);
        void CloseSplashScreen();
        void SetProgressState(bool isIndeterminate);
    }

    public enum SplashScreenClosingMode { Default }

    /// <summary>
    /// One splash screen at a time, shown on a thread of its own; the calls below run on that
    /// thread and do nothing while no splash screen is shown.
    /// </summary>
    public static class DXSplashScreen
    {
        private static Dispatcher _dispatcher;
        private static Window _window;
        private static object _splash;

        public static bool IsActive { get; private set; }

        public static bool UseDefaultAltTabBehavior { get; set; }

        /// <summary>Shows a new T; a T that is no window is shown inside a plain borderless one.</summary>
        public static void Show<T>(WindowStartupLocation startupLocation, object owner, SplashScreenClosingMode closingMode)
        {
            if (IsActive) throw new InvalidOperationException("A splash screen is already shown.");
            using (var ready = new ManualResetEventSlim())
            {
                Exception error = null;
                var thread = new Thread(() =>
                {
                    try
                    {
                        _splash = Activator.CreateInstance(typeof(T));
                        _window = _splash as Window ?? new Window
                        {
                            Content = _splash, WindowStyle = WindowStyle.None, ResizeMode = ResizeMode.NoResize,
                            SizeToContent = SizeToContent.WidthAndHeight, ShowInTaskbar = false, Topmost = true
                        };
                        _window.WindowStartupLocation = startupLocation;
                        _dispatcher = Dispatcher.CurrentDispatcher;
                        _window.Show();
                    }
                    catch (Exception e)
                    {
                        error = e;
                        return;
                    }
                    finally
                    {
                        ready.Set();
                    }
                    Dispatcher.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.Wait();
                if (error != null) throw error;
            }
            IsActive = true;
        }

        public static void SetState(object state)
        {
            Invoke(() => { if (_splash is FrameworkElement e) e.DataContext = state; });
        }

        public static void Progress(double value, double maxValue = 100)
        {
            Invoke(() => (_splash as ISplashScreen)?.Progress(value));
        }

        public static void CallSplashScreenMethod<T>(Action<T> action)
        {
            Invoke(() => action((T)_splash));
        }

        public static void Close()
        {
            if (!IsActive) return;
            Invoke(() =>
            {
                if (_splash is ISplashScreen s) s.CloseSplashScreen(); else _window.Close();
                _dispatcher.InvokeShutdown();
            });
            IsActive = false;
            _splash = null;
            _window = null;
        }

        private static void Invoke(Action action)
        {
            if (IsActive) _dispatcher.Invoke(action);
        }
    }

    public class Theme
    {
        private static readonly List<Theme> Registered = new List<Theme>();

        public Theme(string name, string fullName, string category, Uri smallGlyph, Uri largeGlyph)
        {
            Name = name;
        }

        public string Name { get; }
        public string AssemblyName { get; set; }

        public static void RegisterTheme(Theme theme)
        {
            lock (Registered)
                if (!Registered.Contains(theme)) Registered.Add(theme);
        }
    }

    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty = DependencyProperty.RegisterAttached(
            "ThemeName", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetTheme(DependencyObject obj, Theme theme)
        {
            obj.SetValue(ThemeNameProperty, theme?.Name);
        }
    }
}
