/*
 * Login window code-behind that loads its XAML layout and then sets its data context to the view
 * model returned by LoginViewModel.Create().
 */
using DevExpress.Xpf.Core;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// LoginView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginView : BaseWindow
    {

        public LoginView()
        {
            InitializeComponent();
            this.DataContext = LoginViewModel.Create();
        }
    }
}
