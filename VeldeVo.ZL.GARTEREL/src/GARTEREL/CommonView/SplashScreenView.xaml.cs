/*
 * Shows the splash screen's image and a welcome line with the software name and version.
 */
using System.Windows.Controls;
using System.IO;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.Configuration;

namespace VeldeVo.ZL.GARTEREL.CommonView
{
    /// <summary>
    /// SplashScreen.xaml 的交互逻辑
    /// </summary>
    public partial class SplashScreenView : UserControl
    {
        public SplashScreenView()
        {
            InitializeComponent();
            string path = FileHelper.GetAppPath() + @"Project\System\StartImage.png";
            // If StartImage.png is missing under the app path, ImgSplash keeps whatever source the
            // XAML gives it.
            if (File.Exists(path))
            {
                ImgSplash.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(path));
            }


            SoftName.Text = string.Format("欢迎使用【{0}】软件,版本：{1}"
                , ConfigurationManager.SoftInfomation.SoftName
                , ConfigurationManager.SoftInfomation.SoftVersion);
        }
    }
}
