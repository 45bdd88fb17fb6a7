/*
 * Supplies a fixed set of selectable options for choosing a reference basis, each pairing an
 * integer TypeId with a display name.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 其他基准选择
    /// </summary>
    public class OthersPositionSelect
    {
        /// <summary>
        /// 类型Id
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 获取选择列表
        /// </summary>
        public static List<OthersPositionSelect> GetSelectList()
        {
            // Builds a new list on every call with TypeIds 0, 1 and 2 in that order, so a caller
            // may change its copy without affecting later calls, and each entry's index equals its
            // TypeId.
            return new List<OthersPositionSelect>()
            {
                new OthersPositionSelect(){ TypeId=0,Name="桩位编号" },
                new OthersPositionSelect(){ TypeId=1,Name="控制点距离" },
                new OthersPositionSelect(){ TypeId=2,Name="桩位顺序" }
            };
        }
    }
}
