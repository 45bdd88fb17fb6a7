/*
 * Carries two values for a split menu item in the authority control bar: whether it is enabled and
 * its content-control tag. Both are plain get/set properties with no checks or side effects.
 */
using VeldeVo.ZL.Service.Model;

namespace VeldeVo.ZL.Bussiness.Message
{
    /// <summary>
    /// 权限控制栏分割菜单项消息
    /// </summary>
    public class AuthorityBarSplitItemMessage
    {
        private bool _IsEnabled;
        /// <summary>
        /// 分割菜单项是否可用
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value; }
        }
        /// <summary>
        /// 菜单项的内容控制
        /// </summary>
        private ContentControlTag _Tag;
        /// <summary>
        /// 菜单项的内容控制
        /// </summary>
        public ContentControlTag Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
    }
}
