/*
 * A plain loading window with no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// LoadingNoProgressWnd.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingNoProgressWnd : Window
    {
        public LoadingNoProgressWnd()
        {
            InitializeComponent();
        }
    }
}
