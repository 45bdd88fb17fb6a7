/*
 * Loads the view's XAML layout and ties the view model's registration to the window's lifetime:
 * Register runs when it loads and Unregister when it unloads.
 */
using System.Windows;

namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// AddPartView.xaml 的交互逻辑
    /// </summary>
    public partial class AddPartView
    {
        public AddPartView()
        {
            InitializeComponent();

        }

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Register();
        }

        private void BaseWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Unregister();
        }
    }
}
