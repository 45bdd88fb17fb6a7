using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// OperationDataDialog.xaml 的交互逻辑
    /// </summary>
    public partial class OperationDataDialog : BaseWindow
    {
        public OperationDataDialog()
        {
            InitializeComponent();
        }
    }
}
