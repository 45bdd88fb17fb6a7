using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.Service.Configuration;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// BarometerView.xaml 的交互逻辑：显示系统配置中的晴雨表地址
    /// </summary>
    public partial class BarometerView : BaseWindow
    {
        public BarometerView()
        {
            InitializeComponent();
            var url = ConfigurationManager.SoftInfomation.BarometerUrl;
            if (!string.IsNullOrEmpty(url))
            {
                Browser.Navigate(url);
            }
        }
    }
}
