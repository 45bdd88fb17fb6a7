/*
 * Code-behind for a BaseWindow whose layout comes entirely from XAML; the constructor loads that
 * markup and adds no logic of its own.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PrintPageView.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPageView : BaseWindow
    {
        public PrintPageView()
        {
            InitializeComponent();
        }
    }
}
