/*
 * Exposes a PrintSetViewModel, held as the window's DataContext, through plain window properties,
 * so callers can set and read print settings without touching the view model. Each getter reads
 * from the view model, and each setter writes to it. When there is no view model, getters fall
 * back to null or Visible and setters do nothing. Print and the two visibility properties use a
 * hard cast, so their DataContext must be null or a PrintSetViewModel.
 */
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PrintSetView.xaml 的交互逻辑
    /// </summary>
    public partial class PrintSetView : BaseWindow
    {
        public PrintSetView()
        {
            this.InitializeComponent();
            // Filled once, after the XAML is loaded, from the shared default list of font sizes.
            FontSizeItemSource = FontSizesModalFactory.DefaultList;
            
        }

        public object FontSizeItemSource { get; set; }

        /// <summary>
        /// Uses a soft cast, so a DataContext of another type reads as null and ignores writes.
        /// </summary>
        public PrintSet PrintSet
        {
            get
            {
                PrintSetViewModel viewModel = this.DataContext as PrintSetViewModel;
                return viewModel?.PrintSet;
            }
            set
            {
                PrintSetViewModel viewModel = this.DataContext as PrintSetViewModel;
                if (viewModel != null)
                {
                    viewModel.PrintSet = value;
                }
            }
        }
        /// <summary>
        /// Delegates loading to the view model, and is skipped when none is attached.
        /// </summary>
        public void LoadPrintSet()
        {
            PrintSetViewModel viewModel = this.DataContext as PrintSetViewModel;
            if (viewModel != null)
            {
                viewModel.LoadPrintSet();
            }
        }

        public IPrint Print
        {
            get
            {
                // A hard cast, unlike PrintSet; a null DataContext still yields null through the
                // conditional access.
                var viewModel = (PrintSetViewModel)this.DataContext;
                return viewModel?.PrintObject;
            }
            set
            {
                if (this.DataContext != null)
                {
                    ((PrintSetViewModel)this.DataContext).PrintObject = value;
                }
            }
        }

        public System.Windows.Visibility OpenHeaderAndFooter
        {
            get
            {
                var viewModel = (PrintSetViewModel)this.DataContext;
                // Defaults to Visible when there is no view model, so the header and footer
                // section shows unless a view model hides it.
                return viewModel?.OpenHeaderAndFooter ?? System.Windows.Visibility.Visible;
            }
            set
            {
                if (this.DataContext != null)
                {
                    ((PrintSetViewModel)this.DataContext).OpenHeaderAndFooter = value;
                }

            }


        }

        public System.Windows.Visibility OpenPrintSheetSet
        {
            get
            {
                var viewModel = (PrintSetViewModel)this.DataContext;
                // Same fallback as OpenHeaderAndFooter: Visible without a view model.
                return viewModel?.OpenPrintSheetSet ?? System.Windows.Visibility.Visible;
            }
            set
            {
                if (this.DataContext != null)
                {
                    ((PrintSetViewModel)this.DataContext).OpenPrintSheetSet = value;
                }

            }


        }
    }
}
