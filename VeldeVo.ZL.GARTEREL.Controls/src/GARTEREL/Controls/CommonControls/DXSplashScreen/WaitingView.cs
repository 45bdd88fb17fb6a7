/*
 * Opens and closes a single DevExpress splash screen that shows WaitSplashView, and passes status
 * text to it through its state.
 */
namespace VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen
{
    using DevExpress.Xpf.Core;
    using DXSplashScreen = DevExpress.Xpf.Core.DXSplashScreen;
    using System.Windows;

    public static class WaitingView
    {
        public static void Close()
        {
            if (DXSplashScreen.IsActive)
            {
                DXSplashScreen.Close();
            }
        }

        public static void Show(string content)
        {
            // Repeated Show calls reuse the open splash and only update its text with SetState.
            if (!DXSplashScreen.IsActive)
            {
                DXSplashScreen.Show<WaitSplashView>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
            }
            DXSplashScreen.SetState(content);
        }
    }
}
