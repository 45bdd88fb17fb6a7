using System.Collections.Generic;
using System.Windows;

namespace VeldeVo.ZL.Library.CommonParam
{
    /// <summary>
    /// 构件架构中部件改名消息
    /// </summary>
    public class ArchitetureModifyMessage
    {
        public string PartId { get; set; }

        public string PartName { get; set; }
    }

    /// <summary>
    /// 打开部位库消息；FocusNodeId/FocusParentId为-1时不定位节点
    /// </summary>
    public class ArchPositionLibarayMessage
    {
        /// <summary>
        /// 发起消息的窗口，部位窗口停靠在它右侧
        /// </summary>
        public Window curWimdows { get; set; }

        public int FocusNodeId { get; set; } = -1;

        public int FocusParentId { get; set; } = -1;
    }

    /// <summary>
    /// 打开部位生成器消息
    /// </summary>
    public class ArchPositionGeneratorMessage
    {
        public Window curWimdows { get; set; }
    }

    /// <summary>
    /// 把部位保存到部位库的消息
    /// </summary>
    public class SaveArchPositionGeneratorMessage
    {
        public Window curWimdows { get; set; }

        public List<string> Parts { get; set; }
    }

    /// <summary>
    /// 向添加部件窗口传入部位的消息
    /// </summary>
    public class ArchPositionInfoMessage
    {
        public List<string> ListParts { get; set; }
    }

    /// <summary>
    /// 按计划批量创建表格的消息
    /// </summary>
    public class PlanCreateCellMessage
    {
        /// <summary>
        /// List&lt;PlanCreateCellInfo&gt;的JSON文本
        /// </summary>
        public string planCreateCellMessage { get; set; }

        public string ProjectId { get; set; }

        /// <summary>
        /// 排除相同的部位
        /// </summary>
        public bool ExcludeSameIsCheck { get; set; }

        /// <summary>
        /// 同时创建施工审核表格
        /// </summary>
        public bool CreatedPSAuditIsCheck { get; set; }
    }

    /// <summary>
    /// 计划创建的一个部位
    /// </summary>
    public class PlanCreateCellInfo
    {
        public string PartTemplateId { get; set; }

        public string TemplatePackId { get; set; }

        public string PartName { get; set; }

        public string CapacityJson { get; set; }

        public string Capacity { get; set; }
    }
}
