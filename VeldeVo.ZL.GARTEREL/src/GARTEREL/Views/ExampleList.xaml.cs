/*
 * Code-behind for the example list window. Closing never destroys this window. OnClosing cancels
 * the close, hides the window so it can be shown again, sets IsCloseWindow and raises
 * CloseExampleOrExplainHandler with "True". The view model is registered on load and unregistered
 * on unload. Each change of focused row in the tree list asks the view model to load the examples
 * for that node.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Bussiness;
namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// ExampleList.xaml 的交互逻辑
    /// </summary>
    public partial class ExampleList : BaseWindow
    {

        public delegate void EventHandler(string sender);
        public event EventHandler CloseExampleOrExplainHandler;
        /// <summary>
        /// Set to true by both OnClosing and OnClose; nothing in this class sets it back to false.
        /// </summary>
        public bool IsCloseWindow = false;/*是否关闭窗口*/

        public ExampleList()
        {
            InitializeComponent();
        }
     

        #region 重载事件

        protected override void OnClosing(CancelEventArgs e)
        {
             Hide();//窗口在tab空间中可以多次运行
             // Cancelling keeps the window instance alive, so a later Show reuses it.
             e.Cancel = true;
             IsCloseWindow = true;
             if (CloseExampleOrExplainHandler != null)
             {
                 // The argument is bool's string form, "True".
                 CloseExampleOrExplainHandler(true.ToString());
             }
        }
       

        protected override void OnClose()
        {
            IsCloseWindow = true;
            base.OnClose();
        }
        #endregion

        #region 窗口视图事件
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExampleList_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Register();

        }

        /// <summary>
        /// 回收页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExampleList_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Unregister();
        }
        /// <summary>
        /// 焦点改变的时候加载文件信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TlvTreeList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Passes the newly focused node, which may be null when no row has focus.
            ViewModel.LoadExampleByNode(TlvTreeList.FocusedNode);
        }
        #endregion
    }
}
