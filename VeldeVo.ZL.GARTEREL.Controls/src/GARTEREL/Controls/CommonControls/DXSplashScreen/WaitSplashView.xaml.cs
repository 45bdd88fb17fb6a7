/*
 * Splash view that loads its XAML and then passes itself to ThemeLoader.SetTheme, once its
 * components exist.
 */
namespace VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen
{
    using System.Windows.Controls;

    public partial class WaitSplashView : UserControl
    {
        public WaitSplashView()
        {
            this.InitializeComponent();
            ThemeLoader.SetTheme(this);
        }
    }
}
