/*
 * Code-behind that loads the view's XAML layout and wires its cancel button so that clicking it
 * closes the view with a false dialog result.
 */
using System.Windows;
using DevExpress.Xpf.Editors;

namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// AddItemView.xaml 的交互逻辑
    /// </summary>
    public partial class AddItemView
    {
        public AddItemView()
        {
            InitializeComponent();
            // This is subscribed after InitializeComponent because the BtnCancel field is only
            // assigned once the XAML has loaded.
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

    }
}
