/*
 * Code-behind for the PDF export progress window. The constructor only loads the XAML, so its
 * behaviour comes from the markup and from BaseWindow.
 */
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// ExportPDFProgressView.xaml 的交互逻辑
    /// </summary>
    public partial class ExportPDFProgressView : BaseWindow
    {
        public ExportPDFProgressView()
        {
            InitializeComponent();  
        }
      
    }
}
