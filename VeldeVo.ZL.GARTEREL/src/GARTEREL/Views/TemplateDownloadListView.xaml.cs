/*
 * Template download list window bound to a view model from TemplateDownloadListViewModel.Create,
 * which hides instead of closing.
 */
using System.ComponentModel;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// TemplateDownloadListView.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateDownloadListView : BaseWindow
    {
        /// <summary>
        /// TemplateDownloadListView
        /// </summary>
        public TemplateDownloadListView()
        {
            InitializeComponent();
            DataContext = TemplateDownloadListViewModel.Create();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Each close request is cancelled and the window hidden, so this instance and its view
            // model stay for a later Show.
            e.Cancel = true;
            Hide();
        }
    }
}
