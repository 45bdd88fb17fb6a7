using System.Collections.Generic;
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 弹出窗口调用前参数
    /// </summary>
    public class BeforeAddTemplateEventArgs : System.EventArgs
    {
        /// <summary>
        /// 是否有详细权限
        /// </summary>
        public bool Allow { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 选择的参数
        /// </summary>
        public List<AuthoritativePackModel> SelectedPacks { get; set; }
    }
}
