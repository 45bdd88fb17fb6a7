using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    /// <summary>
    /// 其他树（架构目录、部位等）的聚焦与选中操作
    /// </summary>
    public class OtherTree : TreeBase
    {
        public OtherTree(TreeListControl treelist)
        {
            _control = treelist;
        }

        /// <summary>
        /// 聚焦节点
        /// </summary>
        public void FocusNode(TreeListNode node, bool needScrollIntoView = true)
        {
            this.DoFocusedNode(node, needScrollIntoView);
        }

        /// <summary>
        /// 选中当前聚焦节点
        /// </summary>
        public void DoSelectItemByFocusedNode()
        {
            this.DoSelectItemByFocusedNode(_control?.View.FocusedNode);
        }
    }
}
