/*
 * Pairs a tree node with a DocumentEditMode so both travel together as one object; the values sit
 * in plain fields, raise no change notification, and start as null and the enum's zero value.
 */
using System.Runtime.CompilerServices;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Service.Model
{
    /// <summary> Word内容控件标记定义 </summary>
    public class ContentControlTag
    {
        private TreeListOper.TreeNode _node;
        /// <summary> 树节点对象 </summary>
        public TreeListOper.TreeNode Node
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _node; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _node = value; }
        }

        private DocumentEditMode _mode;
        /// <summary> 编辑模式 </summary>
        public DocumentEditMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _mode = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContentControlTag()
        {

        }
    }
}
