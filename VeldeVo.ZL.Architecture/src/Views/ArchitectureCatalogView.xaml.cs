/*
 * Loads the XAML layout, passes the tree list control to the view model, wires cancel to close
 * with a false dialog result, and pairs the view model's Register and Unregister with load and
 * unload.
 */
using System.Windows;

namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// ArchitectureCatalogView.xaml 的交互逻辑
    /// </summary>
    internal partial class ArchitectureCatalogView
    {
        public ArchitectureCatalogView()
        {
            InitializeComponent();
            // This must follow InitializeComponent, since TlcGeneral is only assigned there; it
            // gives the view model direct access to the tree list control.
            ViewModel.TreeListControl = TlcGeneral;

            BtnCancel.Click += BtnCancelClick;

        }

        /// <summary>
        /// 取消按钮关闭当前窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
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
