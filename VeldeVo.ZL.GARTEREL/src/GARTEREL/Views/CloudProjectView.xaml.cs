using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// CloudProjectView.xaml 的交互逻辑
    /// </summary>
    public partial class CloudProjectView : BaseWindow
    {
        public CloudProjectView()
        {
            InitializeComponent();
            DataContext = CloudProjectViewModel.Create();
        }
    }
}
