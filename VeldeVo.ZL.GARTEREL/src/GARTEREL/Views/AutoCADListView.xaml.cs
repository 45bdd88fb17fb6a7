using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// AutoCADListView.xaml 的交互逻辑
    /// </summary>
    public partial class AutoCADListView : BaseWindow
    {
        public AutoCADListView()
        {
            InitializeComponent();
        }
    }
}
