using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// AuthorityWarningView.xaml 的交互逻辑
    /// </summary>
    public partial class AuthorityWarningView : BaseWindow
    {
        public AuthorityWarningView()
        {
            InitializeComponent();
        }
    }
}
