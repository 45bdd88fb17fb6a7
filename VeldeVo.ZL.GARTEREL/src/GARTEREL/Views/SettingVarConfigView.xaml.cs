/*
 * Modal settings dialog whose code only wires OK and Cancel to set DialogResult to true or false
 * and close, so the caller must open it with ShowDialog to read the choice.
 */
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using DevExpress.Xpf.Core;


namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// SettingVarConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class SettingVarConfigView
    {
        public SettingVarConfigView()
        {
            InitializeComponent();
            BtnOK.Click += BtnOkClick;
            BtnCancel.Click += BtnCancelClick;
        }

        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
