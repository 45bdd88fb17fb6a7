/*
 * Code-behind that loads the view's XAML layout and hooks the cancel button up to close the view,
 * reporting false as its dialog result.
 */
using System.Windows;
using DevExpress.Xpf.Editors;

namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// UpdateItemView.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateItemView
    {
        public UpdateItemView()
        {
            InitializeComponent();

            BtnCancel.Click += BtnCancelClick;
        }

        /// <summary>
        /// 取消按钮关闭当前窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            // This is set before Close, so a caller that opened the view with ShowDialog reads
            // false, meaning cancelled.
            DialogResult = false;
            Close();
        }

    }
}
