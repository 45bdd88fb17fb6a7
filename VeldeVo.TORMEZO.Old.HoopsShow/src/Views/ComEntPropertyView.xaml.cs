using System.Windows;
using System.Windows.Controls;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// 构件属性对话框，DataContext为ComEntPropertyViewModel
    /// </summary>
    public partial class ComEntPropertyView : UserControl
    {
        public ComEntPropertyView()
        {
            InitializeComponent();
        }

        private void ComEntPropertyView_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ComEntPropertyViewModel)?.Load();
        }
    }
}
