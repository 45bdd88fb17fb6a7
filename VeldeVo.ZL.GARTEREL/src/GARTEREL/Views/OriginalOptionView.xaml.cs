/*
 * Code-behind for the original-option window, which keeps its view model in a field.
 */
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// OriginalOptionView.xaml 的交互逻辑
    /// </summary>
    public partial class OriginalOptionView : BaseWindow
    {
        private readonly OriginalOptionViewModel _dataContext;

        public OriginalOptionView()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the field gets whatever ViewModel holds once
            // the XAML is loaded.
            _dataContext = ViewModel;
        }
    }
}
