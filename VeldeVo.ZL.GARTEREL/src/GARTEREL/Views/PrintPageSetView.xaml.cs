/*
 * Code-behind that only loads its XAML-defined content. It adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PrintPageSetView.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPageSetView
    {
        public PrintPageSetView()
        {
            InitializeComponent();
        }
    }
}
