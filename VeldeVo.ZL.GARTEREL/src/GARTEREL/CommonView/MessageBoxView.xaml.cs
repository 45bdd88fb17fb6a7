/*
 * Code-behind of a window derived from BaseWindow; the constructor only builds the XAML-declared
 * content through InitializeComponent and adds no logic of its own.
 */
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.CommonViewModel;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.GARTEREL.CommonView
{
    /// <summary>
    /// MessageBoxView.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxView : BaseWindow
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBoxView()
        {
            InitializeComponent();
        }
    }
}
