/*
 * Code-behind for the open-project window: it gets its view model from OpenProjectViewModel.Create
 * and numbers the grid's unbound Code column.
 */
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;


namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// OpenProjectView.xaml 的交互逻辑
    /// </summary>
    public partial class OpenProjectView : BaseWindow
    {
        public OpenProjectView()
        {
            InitializeComponent();
            this.DataContext = OpenProjectViewModel.Create();
        }

        private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.Column.FieldName == "Code")
            {
                // ListSourceRowIndex counts from zero, so source row 0 shows "1" and row 9 shows
                // "10".
                e.Value = (e.ListSourceRowIndex + 1).ToString();
            }
        }
    }
}
