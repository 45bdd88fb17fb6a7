/*
 * Dialog that shows a caller-supplied formula list in a grid and reports the choice through
 * DialogResult: OK sets true and Cancel sets false, and both close the window.
 */
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model;
using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Views
{
    /// <summary>
    /// CapacitySelectView.xaml 的交互逻辑
    /// </summary>
    public partial class CapacitySelectView : BaseWindow
    {
        public CapacitySelectView()
        {
            InitializeComponent();
            BtnOK.Click += BtnOkClick;
            BtnCancel.Click += BtnCancelClick;
        }

        /// <summary>
        /// GridControl_Loaded copies this list into the grid's ItemsSource, so it must be set
        /// before that handler runs; later reassignments are not picked up.
        /// </summary>
        public List<AssFormulaListModel> FormulaList { get; set; }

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

        private void GridControl_Loaded(object sender, RoutedEventArgs e)
        {
            GridControl.ItemsSource = FormulaList;
        }
    }

}
