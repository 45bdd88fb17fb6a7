/*
 * Window hosting a browser that navigates, when built, to the news address in the software
 * configuration; a null or empty address leaves the browser with no page.
 */
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.Service.Configuration;


namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// ShowNewsView.xaml 的交互逻辑
    /// </summary>
    public partial class ShowNewsView : BaseWindow
    {
        public ShowNewsView()
        {
            InitializeComponent();
            var url = ConfigurationManager.SoftInfomation.ShowNewsUrl;
            if (!string.IsNullOrEmpty(url))
            {
                Browser.Navigate(url);
            }
        }
    }
}
