/*
 * Returns the single SearchView window owned by the main window, creating and positioning it under
 * a lock on the first call.
 */
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Views;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    public static class SingleSearchViewWin
    {
        private static SearchView searchView;
        private static readonly object Lock = new object();
        public static SearchView GetInstance()
        {
            lock (Lock)
            {
                if (searchView == null)
                {

                    searchView = WindowsLoadManager.CreateWindow<SearchView>(Application.Current.MainWindow);

                    Window ownerWindow = searchView.Owner;
                    searchView.ShowInTaskbar = false;
                    // As in the example list, Left is the owner's width minus 450 in screen
                    // coordinates, and Top is fixed at 80.
                    searchView.Left = searchView.Owner.Width - 450;
                    searchView.Top = 80;
                    searchView.ResizeMode = ResizeMode.NoResize;
                }
                // The location and search-next buttons are re-enabled on every call, not only on
                // creation, so a reused window always starts with them active.
                searchView.BtnLocation.IsEnabled = true;
                searchView.BtnSearchNext.IsEnabled = true;
            }
            return searchView;
        }
    }
}
