/*
 * A plain WPF window, not a BaseWindow. Its constructor loads the XAML and then places an
 * auto-sizing white Windows Forms Panel inside ImageFormsHost.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Forms;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// LoadAutoCADMaskView.xaml 的交互逻辑
    /// </summary>
    public partial class LoadAutoCADMaskView : Window
    {
        public LoadAutoCADMaskView()
        {
            InitializeComponent();
            System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel() { AutoSize = true, BackColor = System.Drawing.Color.White };
            // The panel becomes the host's only child and replaces anything set there before.
            ImageFormsHost.Child = panel;   //添加容器
        }
    }
}
