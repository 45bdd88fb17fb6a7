using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// BuildBasisView.xaml 的交互逻辑
    /// </summary>
    public partial class BuildBasisView : BaseWindow
    {
        public BuildBasisView()
        {
            InitializeComponent();
        }
    }
}
