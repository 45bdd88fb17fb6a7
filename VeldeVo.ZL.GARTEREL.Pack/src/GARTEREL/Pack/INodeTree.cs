using System.Collections.Generic;
using DevExpress.Xpf.Grid;
namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// 树节点访问
    /// </summary>
    /// <param name="node">节点，id唯一</param>
    /// <returns>
    /// 节点访问返回值：等于零没有找到，等于1找到节点，大于1节点下的子节点数量，小于0终止访问
    /// </returns>
    public delegate int NodeHandle(TreeListNode node);
    /// <summary>
    /// T is the cached payload stored on each node; it is read back with GetNodeInfo and replaced
    /// by ReflashNode.
    /// </summary>
    public interface INodeTree<T>
    {
        /// <summary>
        /// treelist的父类
        /// </summary>
        TreeListControl TreeList
        {
            // Every operation works against this control, so it must be set before any node is
            // added or searched.
            get;
            set;
        }
        /// <summary>
        /// 添加一个树节点
        /// </summary>
        /// <param name="parentNode">要添加结点的父亲结点</param>
        /// <param name="nodeInfo">节点信息</param> 
        TreeListNode AddNode(TreeListNode parentNode, T nodeInfo);

        /// <summary>
        /// Removes only the children of parentNode and keeps the parent node itself.
        /// </summary>
        void CleanCldNodes(TreeListNode parentNode);
        void ClearSelection();
        /// <summary>
        /// 删除所有的树节点
        /// </summary>
        void DeleteAllNode();

        /// <summary>
        /// 删除一个树节点
        /// </summary>
        /// <param name="node">要删除的节点</param>
        void DeleteNode(TreeListNode node);

        /// <summary>
        /// 画树，清空重画
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="nodes">要画的节点集合</param>
        /// <param name="exAll">展开所有节点</param>
        int DrawTree(TreeListNode parentNode, List<T> nodes, bool exAll = false);

        /// <summary>
        /// 选中树节点
        /// </summary>
        /// <param name="node">被选中的节点</param>
        /// <param name="needScrollIntoView">是否需要执行 ScrollIntoView</param>
        void FocusNode(TreeListNode node, bool needScrollIntoView = true);
        
        /// <summary>
        /// 设置当节前点选中的节点
        /// </summary>
       void SetSelectItemByFocusedNode();

        /// <summary>
        /// 访问节点
        /// </summary>
        /// <param name="visit">访问函数</param>
        /// <param name="parentNode">父节点</param>
        void ForEachNode(NodeHandle visit, TreeListNode parentNode, bool recursion=true);

        /// <summary>
        /// 获得跟节点
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>根结点</returns>
        TreeListNode GetRootNode(TreeListNode node);

        /// <summary>
        /// 查询是否我跟节点
        /// </summary>
        /// <param name="node">要确认的节点</param>
        /// <returns>否代表为根节点</returns>
        bool IsRootNode(TreeListNode node);

        /// <summary>
        /// 移动树节点
        /// </summary>
        /// <param name="type">移动类注释——1：1为上移 2.下移 3.缩进</param>
        void MoveNode(List<TreeListNode> snodes, TreeListNode dnode,MoveType type);

        /// <summary>
        /// 更新名称和缓存信息
        /// </summary>
        /// <param name="node">要刷新的节点</param>
        /// <param name="nodeinfo">需要重置的缓冲数据</param>
        void ReflashNode(TreeListNode node, T nodeinfo);

        /// <summary>
        /// 树节点重命名
        /// </summary>
        /// <param name="node">树节点</param>
        /// <param name="value">新名字</param>
        void RenameNode(TreeListNode node, string value);

        /// <summary>
        /// 选中树节点
        /// </summary>
        void SetNodeSelection();

        /// <summary>
        /// 查询树节点是否被展开
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>结果值，True表示展开，false表示收起</returns>
        bool IsNodeExpended(TreeListNode node);
        /// <summary>
        /// 查询是否有子节点
        /// </summary>
        bool HasChildren(TreeListNode node);

        /// <summary>
        /// 设置是否有子节点
        /// </summary>
        void SetHasChildren(TreeListNode node, bool hasChildren);

        /// <summary>
        /// 查询节点是否允许展开
        /// </summary>
        void SetAllowExpand(TreeListNode node, bool allow);
        /// <summary>
        /// Returns the top-level nodes; an empty tree gives an empty list.
        /// </summary>
        List<TreeListNode> GetRoots();

        /// <summary>
        /// 查询上次保存的节点值
        /// </summary>
        T GetNodeInfo(TreeListNode node);

        /// <summary>
        /// 当前节点
        /// </summary>
        TreeListNode CurNode { get; }
        /// <summary>
        /// Fills node with cldNodeList and returns false if nothing was loaded.
        /// </summary>
        bool LoadTree(TreeListNode node, List<T> cldNodeList);
        /// <summary>
        /// Expands every ancestor of node so that node becomes visible; node's own expanded state
        /// stays as it was.
        /// </summary>
        void ExpandedAllParentNode(TreeListNode node);
    }
}
