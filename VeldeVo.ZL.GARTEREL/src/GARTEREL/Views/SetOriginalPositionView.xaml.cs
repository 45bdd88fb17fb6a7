/*
 * Window code-behind derived from BaseWindow; the constructor only loads the XAML-defined content
 * and adds no behavior.
 */
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SetOriginalPositionView.xaml 的交互逻辑
    /// </summary>
    public partial class SetOriginalPositionView : BaseWindow
    {
        public SetOriginalPositionView()
        {
            InitializeComponent();
        }
    }
}
