/*
 * Shows a print-progress window in the bottom-right corner of the work area, subscribes to its
 * view model's finish event, and on that event closes itself and shows a success or failure
 * message box.
 */
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using System;
using System.Windows;
using System.Windows.Forms;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PrintProgressView.xaml 的交互逻辑
    /// </summary>
    public partial class PrintProgressView : BaseWindow
    {
        public PrintProgressView()
        {
            InitializeComponent();
            var dataContext = this.DataContext as PrintProgressViewModel;

            if(null != dataContext)
            {
                dataContext.PrintFinishEvent += PrintFinish;            
            }

            // Corner placement: with a work-area bottom of 1040 and a window height of 200, Top
            // becomes 840; Left is worked out the same way from the right edge.
            double heigth = SystemParameters.WorkArea.Bottom;
            double width = SystemParameters.WorkArea.Right;

            this.Top = heigth - this.Height;
            this.Left = width - this.Width;
        }

        private void PrintFinish(object sender, PrintFinishEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(this.Close));
            if (e.Result)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.AlertBox, "打印成功");
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.UnDoAlertBox, "打印失败");
            }
        }
    }
}
