using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// BatchPrintView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchPrintView : BaseWindow
    {
        public BatchPrintView()
        {
            InitializeComponent();
        }
    }
}
