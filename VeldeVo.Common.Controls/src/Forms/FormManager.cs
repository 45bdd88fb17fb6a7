using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.Common.Controls.Forms
{
    /// <summary>
    /// 插件打开的非模态窗口：登记后可一起关闭（如再次打开同一功能之前）
    /// </summary>
    public class FormManager
    {
        private static readonly FormManager instance = new FormManager();
        // WPF 窗口按 object 保存：关闭时才按其类型调用 Close
        private readonly List<object> windows = new List<object>();

        public static FormManager GetInstance()
        {
            return instance;
        }

        public void RegisterWindow(System.Windows.Window window)
        {
            windows.Add(window);
        }

        /// <summary>
        /// 关闭并忘掉登记的全部窗口
        /// </summary>
        public void CloseAllForm()
        {
            foreach (object w in windows.ToList())
            {
                w.GetType().GetMethod("Close", new System.Type[0]).Invoke(w, null);
            }
            windows.Clear();
        }
    }
}
