/*
 * Shows a summary window whose Cancel button is wired in the constructor to end the dialog with a
 * false result.
 */
using System.Windows;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.Core;

namespace VeldeVo.ZL.GARTEREL.Views {
    /// <summary>
    /// SummaryView.xaml 的交互逻辑
    /// </summary>
    public partial class SummaryView : BaseWindow {
        public SummaryView() {
            InitializeComponent();
            BtnCancel.Click += BtnCancelClick;
        }

        void BtnCancelClick(object sender, RoutedEventArgs e) {
            // Setting DialogResult requires the window to have been opened with ShowDialog.
            this.DialogResult = false;
            this.Close();
        }
    }
}
