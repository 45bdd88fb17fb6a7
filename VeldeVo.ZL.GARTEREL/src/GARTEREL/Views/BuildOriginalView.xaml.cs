using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// BuildOriginalView.xaml 的交互逻辑
    /// </summary>
    public partial class BuildOriginalView : BaseWindow
    {
        public BuildOriginalView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化校验：不允许修改的检查项只可选择，不可编辑
        /// </summary>
        public void InitValidate()
        {
            OriginalGrid.BeginningEdit -= OnBeginningEdit;
            OriginalGrid.BeginningEdit += OnBeginningEdit;
        }

        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var dto = e.Row.Item as BuildOriginalViewDto;
            if (dto != null && !dto.IsAllowModify && !(e.Column is DataGridCheckBoxColumn))
            {
                e.Cancel = true;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DialogResultValue = true;
        }
    }
}
