/*
 * A window with no behaviour of its own beyond its markup, built on the shared BaseWindow type.
 */
using VeldeVo.ZL.GARTEREL.Controls;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PositionAddView.xaml 的交互逻辑
    /// </summary>
    public partial class PositionAddView : BaseWindow
    {
        public PositionAddView()
        {
            InitializeComponent();
        }
    }
}
