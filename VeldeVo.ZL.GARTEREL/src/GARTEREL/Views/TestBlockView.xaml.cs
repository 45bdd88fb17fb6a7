/*
 * Window with no code-behind logic beyond loading its XAML-defined components.
 */
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// TestBlockView.xaml 的交互逻辑
    /// </summary>
    public partial class TestBlockView : BaseWindow
    {
        public TestBlockView()
        {
            this.InitializeComponent();
        }

    }
}
