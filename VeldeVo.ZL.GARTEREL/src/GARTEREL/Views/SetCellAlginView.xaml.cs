using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SetCellAlginView.xaml 的交互逻辑
    /// </summary>
    public partial class SetCellAlginView
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public SetCellAlginView()
        {
            // Handlers are attached after InitializeComponent, when BtnOk and BtnCancel exist.
            InitializeComponent();

            BtnOk.Click += DoBtnOK;
            BtnCancel.Click += DoBtnCancel;

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="title"></param>
        /// <param name="label"></param>
        public SetCellAlginView(string title,string label)
            :this()
        {
            Title = title;
            LableName.Content = label;
            
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoBtnCancel(object sender, RoutedEventArgs e)
        {
            // Cancel and OK differ only in the DialogResult the caller reads after ShowDialog
            // returns.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoBtnOK(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
