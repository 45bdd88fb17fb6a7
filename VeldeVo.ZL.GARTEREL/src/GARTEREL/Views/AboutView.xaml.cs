using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// AboutView.xaml 的交互逻辑
    /// </summary>
    public partial class AboutView : BaseWindow
    {
        public AboutView()
        {
            InitializeComponent();
            DataContext = AboutViewModel.Create();
        }
    }
}
