using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// CellImageDrawerView.xaml 的交互逻辑
    /// </summary>
    public partial class CellImageDrawerView : BaseWindow
    {
        public CellImageDrawerView()
        {
            InitializeComponent();
        }
    }
}
