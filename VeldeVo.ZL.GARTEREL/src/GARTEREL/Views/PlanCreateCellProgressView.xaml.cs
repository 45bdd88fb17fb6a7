/*
 * Window code-behind derived from BaseWindow; the constructor only loads the XAML-defined content
 * and adds no behavior of its own.
 */
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PlanCreateCellProgressView.xaml 的交互逻辑
    /// </summary>
    public partial class PlanCreateCellProgressView : BaseWindow
    {
        public PlanCreateCellProgressView()
        {
            InitializeComponent();
        }
    }
}
