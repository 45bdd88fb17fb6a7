/*
 * Code-behind for a node-attribute window whose close button ends it with a true dialog result.
 */
using VeldeVo.ZL.GARTEREL.Controls;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// NodeAttributeView.xaml 的交互逻辑
    /// </summary>
    public partial class NodeAttributeView : BaseWindow
    {
        public NodeAttributeView()
        {
            InitializeComponent();
            BtnClose.Click += Close;
        }

        private void Close(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            // This parameterless call resolves to Window.Close, not the two-argument handler
            // above, so it does not recurse.
            Close();
        }
    }
}
