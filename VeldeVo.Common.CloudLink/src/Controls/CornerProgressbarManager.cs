/*
 * Manages one shared corner progress window that runs on its own STA thread with its own
 * dispatcher, and forwards every change to it through that window's Dispatcher. Show builds the
 * window and thread on first use and blocks until it is shown. Later Show calls re-own it, update
 * the text and make it visible. Hide and SetInfo throw when no window exists. StartSync starts the
 * bar and relays its finish event once per start. Dispose closes the window, which ends its
 * thread, and clears the shared manager.
 */
using System;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows;

namespace VeldeVo.Common.CloudLink.Controls
{
    public class CornerProgressbarManager : IDisposable
    {
        public event Action<bool> OnSyncFinished;

        private static CornerProgressbarManager instance;

        public static CornerProgressbarManager Instance
        {
            // Created on first read; Dispose sets it back to null so the next read makes a fresh
            // manager, without the old OnSyncFinished subscribers.
            get { return instance ?? (instance = new CornerProgressbarManager()); }
            set { instance = value; }
        }

        public void Show(IntPtr parentWinHandle, string info = "初始化...")
        {
            if (CornerProgressbar.Instance == null)
            {
                // Show waits on this until the new thread has shown the window, so it returns only
                // once the window is up.
                ManualResetEvent done = new ManualResetEvent(false);
                Thread th = new Thread(new ParameterizedThreadStart((object tDone) =>
                {
                    CornerProgressbar cp = new CornerProgressbar(parentWinHandle, info);
                    // The thread's dispatcher ends when the window closes, so the thread ends too.
                    cp.Closed += (s, e) => cp.Dispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
                    cp.Show();
                    (tDone as ManualResetEvent).Set();
                    // Pumps this thread's messages for the window; it returns after the Closed
                    // handler shuts the dispatcher down.
                    System.Windows.Threading.Dispatcher.Run();
                }))
                {
                    // WPF windows need an STA thread; as a foreground thread it keeps the process
                    // alive until the window closes.
                    IsBackground = false,
                    ApartmentState = ApartmentState.STA
                };
                th.Start(done);
                done.WaitOne();
            }
            else
            {
                try
                {
                    // Sets the native owner to the new parent handle; any exception here is
                    // ignored and the window is still shown.
                    new WindowInteropHelper(CornerProgressbar.Instance).Owner = parentWinHandle;
                }
                catch{

                }
                SetInfo(info);
                CornerProgressbar.Instance.Dispatcher.Invoke(new Action(() =>
                {
                    CornerProgressbar.Instance.Visibility = Visibility.Visible;
                }));
            }
        }

        public void Hide()
        {
            if (CornerProgressbar.Instance != null)
                CornerProgressbar.Instance.Dispatcher.Invoke(new Action(() =>
            {
                CornerProgressbar.Instance.Visibility = Visibility.Collapsed;
            }));
            else
                throw new Exception("未调用方法Show");
        }

        public void SetInfo(string info)
        {
            if (CornerProgressbar.Instance != null)
            {
                // Info is assigned on the caller's thread, while the visibility change runs on the
                // window's thread.
                CornerProgressbar.Instance.Info = info;
                CornerProgressbar.Instance.Dispatcher.Invoke(new Action(() =>
                {
                    if (CornerProgressbar.Instance.Visibility != Visibility.Visible)
                        CornerProgressbar.Instance.Visibility = Visibility.Visible;
                }));
            }
            else
                throw new Exception("未调用方法Show");
        }

        public void SetFontColor(Color color)
        {
            // A frozen brush can be used from any thread, which lets a brush made on the caller's
            // thread be given to the window on its own thread.
            CornerProgressbar.Instance.FontColor = (SolidColorBrush)new SolidColorBrush(color).GetAsFrozen();
        }

        public void StartSync()
        {
            CornerProgressbar.Instance.Start();
            // Removing before adding keeps repeated StartSync calls from subscribing twice.
            CornerProgressbar.Instance.OnSyncFinished -= Instance_OnSyncFinished;
            CornerProgressbar.Instance.OnSyncFinished += Instance_OnSyncFinished;
        }

        private void Instance_OnSyncFinished(bool obj)
        {
            try
            {
                // Unsubscribes on the first notification, so each StartSync relays one result;
                // exceptions from subscribers are swallowed.
                CornerProgressbar.Instance.OnSyncFinished -= Instance_OnSyncFinished;
                if (OnSyncFinished != null)
                    OnSyncFinished(obj);
            }
            catch { }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            try
            {
                if (CornerProgressbar.Instance != null)
                {
                    CornerProgressbar.Instance.Dispatcher.Invoke(new Action(() =>
                    {
                        // Close raises Closed, which shuts down the window's dispatcher, so the
                        // window's thread ends.
                        CornerProgressbar.Instance.Close();
                        CornerProgressbar.Instance.Dispose();
                    }));

                    if (Instance != null)
                    {
                        Instance = null;
                        GC.Collect();
                    }
                }
            }
            catch
            {

            }
        }

        #endregion
    }
}
