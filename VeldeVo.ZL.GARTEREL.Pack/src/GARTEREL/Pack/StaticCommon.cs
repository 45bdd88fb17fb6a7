using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.GARTEREL.Pack
{
    /// <summary>
    /// 延迟加载节点：同一检验批（容器，节点的 InspectionLot）下同一模板的表格，按顺序号排列；
    /// 它们的编号和数据随容器中的表格一起变化。
    /// </summary>
    public static class StaticCommon
    {
        /// <summary>
        /// 批量处理时缓存的容器表格，键为 容器Id|模板Id
        /// </summary>
        private static readonly ConcurrentDictionary<string, DbProjectNodes[]> _dirBatchDelayed = new ConcurrentDictionary<string, DbProjectNodes[]>();

        /// <summary>
        /// 清空批量处理的缓存（批量处理开始时调用）
        /// </summary>
        public static void ReflashDirBatchDelayed()
        {
            _dirBatchDelayed.Clear();
        }

        /// <summary>
        /// 取节点所在容器中同一模板的全部表格（含节点自身，按顺序号）；检验批表格本身没有容器，不返回
        /// </summary>
        public static DbProjectNodes[] GetDelayedNodeList(IProjectMge projectMge, List<DbProjectNodes> nodes, bool isBatch)
        {
            var result = new List<DbProjectNodes>();
            foreach (var node in nodes.Where(n => n != null && !string.IsNullOrEmpty(n.InspectionLot)))
            {
                string key = node.InspectionLot + "|" + node.TemplateId;
                DbProjectNodes[] container;
                if (!isBatch || !_dirBatchDelayed.TryGetValue(key, out container))
                {
                    container = projectMge.NodesMge.Get(n => n.InspectionLot == node.InspectionLot && n.TemplateId == node.TemplateId)
                        .OrderBy(n => n.OrderId).ToArray();
                    if (isBatch)
                    {
                        _dirBatchDelayed[key] = container;
                    }
                }
                result.AddRange(container.Where(c => result.All(r => r.Id != c.Id)));
            }
            return result.ToArray();
        }

        /// <summary>
        /// 取节点及其下级节点的延迟加载节点（用于没有表格数据的节点，如模块、目录）
        /// </summary>
        public static DbProjectNodes[] GetDelayedNodeLists(IProjectMge projectMge, List<DbProjectNodes> nodes, List<DbProjectNodes> otherNodes = null)
        {
            var all = nodes.Concat(otherNodes ?? new List<DbProjectNodes>()).Where(n => n != null).ToArray();
            var withChildren = projectMge.NodesMge.GetAllCldNodesByNodeList(all) ?? all;
            return GetDelayedNodeList(projectMge, withChildren.ToList(), false);
        }

        /// <summary>
        /// 取节点所在的容器节点；不在容器中的节点返回自身
        /// </summary>
        public static DbProjectNodes GetNode(IProjectMge projectMge, DbProjectNodes node)
        {
            if (node == null || string.IsNullOrEmpty(node.InspectionLot))
            {
                return node;
            }
            return projectMge.NodesMge.Get(n => n.NodeId == node.InspectionLot).FirstOrDefault() ?? node;
        }
    }
}
