/*
 * Lazily builds one shared download-list window owned by the main window and returns that same
 * instance on every call.
 */
using System.Windows;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Views;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    public class SingleTemplateDownloadViewWin
    {
        /// <summary>
        /// 仅保证一个下载对话框
        /// </summary>
        private static TemplateDownloadListView downloadListView;
        private static readonly object Lock = new object();

        /// <summary>
        /// 全局访问点
        /// </summary>
        public static TemplateDownloadListView GetInstance()
        {
            // The lock keeps simultaneous first calls from creating two windows.
            lock (Lock)
            {
                if (downloadListView == null)
                {
                    downloadListView = WindowsLoadManager.CreateWindow<TemplateDownloadListView>(Application.Current.MainWindow);
                    downloadListView.ShowInTaskbar = false;
                    // Left comes from the owner's width only, so an owner 1200 wide gives Left
                    // 750.
                    downloadListView.Left = downloadListView.Owner.Width - 450;
                    downloadListView.Top = 350;
                    downloadListView.ResizeMode = ResizeMode.NoResize;
                }
            }
            // Later calls return the stored window unchanged, with no repositioning.
            return downloadListView;
        }
    }
}
