/*
 * User configuration window whose code-behind only loads its XAML components; no view model is
 * assigned here.
 */
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// UserConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class UserConfigView : BaseWindow
    {
        public UserConfigView()
        {
            this.InitializeComponent();
        }
    }
}
