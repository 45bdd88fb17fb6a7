/*
 * Shows a link in a text box inside a window owned by a native window handle. Any button closes
 * it, and the copy button also puts the text on the clipboard and shows a confirmation box
 * parented to the same handle. Pressing the mouse on the grid drags the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Threading;
using VeldeVo.Common.CloudLink.Controls;

namespace VeldeVo.Common.CloudLink
{
    /// <summary> 
    /// 复制云平台模块时弹出的用以复制链接地址的窗口
    /// </summary>
    public partial class CopyQRCodeWindow : Window
    {
        /// <summary>
        /// 获取父窗体句柄
        /// </summary>
        private IntPtr baseWindow;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="url"></param>
        /// <param name="window"></param>
        public CopyQRCodeWindow(string url, IntPtr window)
        {
            // Kept so that the confirmation box shown after this window closes can still be
            // parented to the caller's window.
            baseWindow = window;
            InitializeComponent();
            txt.Text = url;
            // The owner is a native handle rather than a WPF Window, so it is attached through
            // WindowInteropHelper, which keeps this window above it.
            new WindowInteropHelper(this).Owner = window;
        }

        #region 鼠标点击事件
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The window closes before the sender is tested, so every button closes it and only
            // btnCopy also copies.
            this.Close();
            if (sender == btnCopy)
            {
                Clipboard.Clear();
                Clipboard.SetText(txt.Text);
                PMMessageBox MessageBoxWindow = new PMMessageBox("复制成功！",baseWindow,3);
                MessageBoxWindow.ShowDialog();
            }
        }
        #endregion

        #region 窗口拖动
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is not the one pressed, for example on a
                // right click, so that case is swallowed.
                DragMove();
            }
            catch { }
        }
        #endregion
    }
}
