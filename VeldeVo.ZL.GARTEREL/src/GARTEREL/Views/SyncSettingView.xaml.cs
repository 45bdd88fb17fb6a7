/*
 * Settings window whose code only loads its XAML layout; its behaviour comes from the markup and
 * BaseWindow.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SyncSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class SyncSettingView : BaseWindow
    {
        /// <summary>
        /// SyncSettingView
        /// </summary>
        public SyncSettingView()
        {
            InitializeComponent();
        }
    }
}
