using System.Collections.Generic;

namespace VeldeVo.ZL.Library.CommonParam
{
    /// <summary>
    /// 表格编号配置的类型
    /// </summary>
    public enum ConfigAttributeType
    {
        /// <summary>
        /// 用子分区、子分部、子分项的名称替换
        /// </summary>
        One = 1,
        /// <summary>
        /// 用子分区到子工序的名称替换
        /// </summary>
        Three = 3,
        /// <summary>
        /// 用子分区到子工序的编号及序号替换，再计算序列表达式
        /// </summary>
        Three_Number = 4,
        /// <summary>
        /// 文本，只计算序列表达式
        /// </summary>
        String = 5
    }

    /// <summary>
    /// 表格编号配置（CellDataExt.Value中的JSON）
    /// </summary>
    public class ConfigAttributeModel
    {
        public ConfigAttributeType type { get; set; }

        public string ConfigAttribute { get; set; }
    }

    /// <summary>
    /// 单元格扩展数据的类型（CellDataExt.TypeId）
    /// </summary>
    public enum CellDataExtType
    {
        Common = 0,
        Code = 1,
        Name = 2,
        ProjectPosition = 3
    }

    /// <summary>
    /// 预置项名称
    /// </summary>
    public static class ItemNameParams
    {
        /// <summary>
        /// 安全评分表的预置项
        /// </summary>
        public static List<string> GetSafeScoreItems()
        {
            return new List<string> { "安评实际得分", "安评评价总分", "评价项目总分" };
        }
    }
}
