/*
 * Code-behind for a message box view that only loads its XAML layout.
 */
namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// MessageBoxView.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxView
    {
        public MessageBoxView()
        {
            InitializeComponent();
        }
    }
}
