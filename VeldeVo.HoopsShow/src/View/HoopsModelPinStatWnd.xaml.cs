/*
 * Window whose XAML binds to a HoopsBaseViewModel passed in with a user control; it keeps both
 * references but does nothing else with them.
 */
using VeldeVo.TORMEZO.HoopsShow.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// Interaction logic for HoopsModelPinStatWnd.xaml
    /// </summary>
    public partial class HoopsModelPinStatWnd : Window
    {
        private UserControl _view;
        private HoopsBaseViewModel _viemModel;
        public HoopsModelPinStatWnd()
        {
            InitializeComponent();
        }

        public HoopsModelPinStatWnd(UserControl view, HoopsBaseViewModel viemModel)
        {
            InitializeComponent();
            this._view = view;
            this._viemModel = viemModel;
            // Setting DataContext lets the window's XAML bindings resolve against the supplied
            // view model.
            this.DataContext = viemModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
