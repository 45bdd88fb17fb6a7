/*
 * When the axis or work-segment checkbox in the control becomes checked, the matching per-row flag
 * is cleared in every visible row of GridSetting. This keeps the global choice and the per-row
 * choices from being checked together. Unchecking a checkbox leaves the rows as they are.
 */
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Message;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views {
    /// <summary>
    /// Interaction logic for HoopsDisplaySetting.xaml
    /// </summary>
    public partial class HoopsDisplaySetting : UserControl {

        /// <summary>
        /// 初始化显示设置界面
        /// </summary>
        public HoopsDisplaySetting() {
            InitializeComponent();
        }

        /// <summary>
        /// 坐标系勾选事件
        /// </summary>
        private void CheckAxis_Checked(object sender, RoutedEventArgs e) {

            // IsChecked is a nullable bool, so comparing with true also skips the indeterminate
            // (null) state.
            if (CheckAxis.IsChecked == true) {

                // Rows are walked by visible index, so rows not counted in VisibleRowCount keep
                // their current flag.
                for (int i = 0; i < GridSetting.VisibleRowCount; i++) {
                    var handle = GridSetting.GetRowHandleByVisibleIndex(i);
                    // The column is addressed by field name as a string, so it must match the grid
                    // column's field name exactly.
                    GridSetting.SetCellValue(handle, "IsAxisChecked", false);
                }
            }
        }

        /// <summary>
        /// 工作面显示勾选事件
        /// </summary>
        private void CheckWorksegment_Checked(object sender, RoutedEventArgs e) {

            if (CheckWorksegment.IsChecked == true) {

                for (int i = 0; i < GridSetting.VisibleRowCount; i++) {
                    var handle = GridSetting.GetRowHandleByVisibleIndex(i);
                    GridSetting.SetCellValue(handle, "IsWorksegChecked", false);
                }
            }
        }
    }
}
