/*
 * Holds one tree node's identifiers and display name as plain auto-properties that raise no change
 * notifications.
 */
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.Architecture.Model
{
    /// <summary>
    /// 建筑模型树
    /// </summary>
    public class ArchitectureItem
    {
        public string Id { get; set; }

        public string NodeId { get; set; }

        public string NodeName { get; set; }
    }
}
