/*
 * Enumerates the operation that triggered a node: adding, editing, or neither.
 */
namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 触发节点的操作类型，用于处理相关的逻辑操作
    /// </summary>
    public enum NodeState
    {
        Add,
        Edit,
        Default
    }
}
