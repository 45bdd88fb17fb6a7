/*
 * Message with a container width held as a string and display flags. The constructor turns on tree
 * display and the width change.
 */
using System;

namespace VeldeVo.ZL.Bussiness.Message
{
    /// <summary>
    /// 设置样例容器宽度
    /// </summary>
    public class SetExampleContainerWidthMessage
    {
        /// <summary>
        /// 样例容器的宽度
        /// </summary>
        public String Width { get; set; }

        /// <summary>
        ///  是否显示树形菜单
        /// </summary>
        public bool IsDisplayProjectTree { get; set; }
        /// <summary>
        /// 获取设置范例宽度属性
        /// </summary>
        public bool IsChangeExampleWidth { get; set; }
        /// <summary>
        /// The constructor does not set this flag, so it starts false.
        /// </summary>
        public bool IsHalfCellWidth { get; set; }
        public SetExampleContainerWidthMessage()
        {
            IsDisplayProjectTree = true;
            IsChangeExampleWidth = true;
        }
    }
}
