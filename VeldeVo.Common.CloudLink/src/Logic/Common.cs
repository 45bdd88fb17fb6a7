using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 打开着的云同步窗口（每个标题一个）
    /// </summary>
    public class windowsData
    {
        public string title { get; set; }
        public Window form { get; set; }
    }

    public static class Common
    {
        public static List<windowsData> windowsData = new List<windowsData>();

        /// <summary>
        /// 弹出提示前把登记的窗口最小化
        /// </summary>
        public static void MinimizeWindow()
        {
            windowsData.ForEach(p => p.form.WindowState = WindowState.Minimized);
        }

        /// <summary>
        /// 提示关闭后还原登记的窗口
        /// </summary>
        public static void MaximizeWindow()
        {
            windowsData.ForEach(p => p.form.WindowState = WindowState.Normal);
        }
    }
}
