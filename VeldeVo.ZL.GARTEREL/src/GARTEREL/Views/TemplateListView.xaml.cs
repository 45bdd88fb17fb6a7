/*
 * Code-behind for a template picker window whose view model comes from
 * TemplateListViewModel.Create. Changing the area or speciality combo box reloads the template
 * list through BindTemplateData, pairing the newly picked value with the view model's current
 * value of the other filter, and the cancel button closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// TemplateListView.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateListView : BaseWindow
    {
        public TemplateListView()
        {
            this.InitializeComponent();
            this.DataContext = TemplateListViewModel.Create();
        }

        /// <summary>
        /// 变更地域
        /// </summary>
        private void CbbArea_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            TemplateListViewModel viewModel = (TemplateListViewModel)this.DataContext;
            // The picked item is read from the ComboBoxEdit that raised the event; EditValue must
            // be a non-null AreaInfo for the cast and the areaCode read to succeed.
            var area = (AreaInfo)(((ComboBoxEdit)e.OriginalSource).EditValue);
            viewModel.BindTemplateData(area.areaCode,viewModel.CurrentSpec.spceCode);
        }

        /// <summary>
        /// 变更专科
        /// </summary>
        private void CbbSpec_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            TemplateListViewModel viewModel = (TemplateListViewModel)this.DataContext;
            // Same pattern as the area handler, but here the current area is kept and the
            // speciality is replaced.
            var speec = (SpecialityInfo)(((ComboBoxEdit)e.OriginalSource).EditValue);
            viewModel.BindTemplateData(viewModel.CurrentArea.areaCode, speec.spceCode);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void TemplateListView_OnUnloaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (TemplateListViewModel)this.DataContext;
            viewModel.Register();
        }

        private void TemplateListView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (TemplateListViewModel)this.DataContext;
            viewModel.Register();
        }
    }
}
