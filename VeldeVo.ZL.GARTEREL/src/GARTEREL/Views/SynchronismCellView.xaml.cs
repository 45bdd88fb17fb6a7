/*
 * Window whose code only loads its XAML layout; anything it does comes from the markup or
 * BaseWindow.
 */
using System.Windows;
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SynchronismCellView.xaml 的交互逻辑
    /// </summary>
    public partial class SynchronismCellView : BaseWindow
    {
        /// <summary>
        /// SynchronismCellView
        /// </summary>
        public SynchronismCellView()
        {
            InitializeComponent();
        }
    }
}
