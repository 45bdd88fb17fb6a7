using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 节点
    /// </summary>
    [Table("Nodes")]
    public class DbTemplateNodes : EntityBase<String>
    {
        /// <summary>
        /// 节点ID
        /// </summary>
        [Index("IX_Nodes_NodeId")]
        public Int32 NodeId { get; set; }

        /// <summary>
        /// 父节点ID
        /// </summary>
        [Index("IX_Nodes_ParentId")]
        public Int32 ParentId { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        public String NodeName { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public Int32 OrderId { get; set; }

        /// <summary>
        /// 节点类型:柱子；文件...
        /// </summary>
        [Index("IX_Nodes_TypeId")]
        public Int32 TypeId { get; set; }

        /// <summary>
        /// 段
        /// </summary>
        [MaxLength(36)]
        public String Section { get; set; }

        /// <summary>
        /// 分段（左幅...）
        /// </summary>
        [MaxLength(36)]
        public String SubSection { get; set; }

        /// <summary>
        /// 子项（第1小段）
        /// </summary>
        [MaxLength(36)]
        public String Subentry { get; set; }

        /// <summary>
        /// 检验批
        /// </summary>
        [MaxLength(36)]
        public String InspectionLot { get; set; }

        /// <summary>
        /// 绑定节点
        /// </summary>
        public String BindingNode { get; set; }

        /// <summary>
        /// 检验批号
        /// </summary>
        public String InspectionLotNumber { get; set; }

        /// <summary>
        /// 内部名
        /// </summary>
        public String InsideName { get; set; }

        /// <summary>
        /// 测点ID
        /// </summary>
        public Int32 CollectId { get; set; }

        /// <summary>
        /// Keyed by a string, while NodeId, ParentId and TypeId are Int32, so unset ids read 0.
        /// Their indexes are named IX_ExampleMappe_* and are not unique. Renaming them renames the
        /// database indexes. Section, SubSection, Subentry and InspectionLot are capped at 36
        /// characters; the other strings have no length limit.
        /// </summary>
        public DbTemplateNodes()
        {

        }
    }
}
