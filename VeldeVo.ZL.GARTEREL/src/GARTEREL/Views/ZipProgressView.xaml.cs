/*
 * Progress window for a zip operation, pinned to the bottom-right corner of the work area, that
 * refuses to close while the public IsInProgress flag is true. The flag starts false, so the
 * window closes normally until code outside this class sets it; the view model is taken from
 * whatever DataContext the XAML supplies.
 */
using System.ComponentModel;
using System.Windows;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using System.Windows.Controls;
using System.Timers;
using VeldeVo.ZL.Objects;
using System.Windows.Media.Animation;
using VeldeVo.ZL.GARTEREL.Bussiness;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.Library;
using System.Windows.Forms;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// ZipProgressView.xaml 的交互逻辑
    /// </summary>
    public partial class ZipProgressView : BaseWindow
    {
        public bool IsInProgress = false;
        private readonly ProgressViewModel _dataContext;

        public ZipProgressView()
        {
            this.InitializeComponent();
            _dataContext = this.DataContext as ProgressViewModel;

            double heigth = SystemParameters.WorkArea.Bottom;
            double width = SystemParameters.WorkArea.Right;

            this.Top = heigth - this.Height;
            this.Left = width - this.Width;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if(IsInProgress)
            {
                e.Cancel = true;
            }
        }
    }
}
