using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views {
    /// <summary>
    /// LoadingWnd.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingWnd : Window {
        /// <summary>
        /// Holds only a WaitIndicator, whose text SetProcess sets.
        /// </summary>
        public LoadingWnd() {
            InitializeComponent();
        }

        public void Show(Window owner) {
            Owner = owner;
            Show();
        }

        public void SetProcess(string processName, string processValue) {
            waitIndicator.Content = processName + " " + processValue;
        }
    }
}
