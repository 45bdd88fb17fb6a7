/*
 * The constructor only loads the view's XAML layout; this code-behind adds no behaviour of its
 * own.
 */
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Architecture.ViewModels;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace VeldeVo.ZL.Architecture.Views
{
    /// <summary>
    /// PlanCreateCellView.xaml 的交互逻辑
    /// </summary>
    public partial class PlanCreateCellView
    {
        public PlanCreateCellView()
        {
            InitializeComponent();

        }

    }
}
