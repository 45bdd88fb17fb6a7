/*
 * Lazily creates, under a lock, the single ExampleList window owned by the main window, and
 * returns that same instance on every later call.
 */
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Views;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    public static class SingleExampleListWin
    {
        private static ExampleList exampleList;
        private static readonly object Lock = new object();
        public static ExampleList GetInstance()
        {
            lock (Lock)
            {
                if (exampleList == null)
                {
                    // The main window becomes the owner. This reads Application.Current.MainWindow
                    // and creates a window, so it has to run on the UI thread.
                    exampleList = WindowsLoadManager.CreateWindow<ExampleList>(Application.Current.MainWindow);

                    Window userControl = exampleList.Owner;
                    exampleList.IsCloseWindow = false;
                    exampleList.ShowInTaskbar = false;
                    // Left is computed from the owner's width alone and measured from the screen's
                    // left edge, e.g. a 1600-wide main window gives Left 1150.
                    exampleList.Left = exampleList.Owner.Width - 450;
                    exampleList.Top = 80;
                    exampleList.ResizeMode = ResizeMode.NoResize;
                    if (exampleList.ViewModel != null)
                    {
                        // The tree list control is handed to the view model only when a view model
                        // exists at creation.
                        exampleList.ViewModel.Control = exampleList.TlcTreeList;
                    }
                }
            }
            return exampleList;

        }
    }
}
