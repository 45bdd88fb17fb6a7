using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 实体：工程数据信息展示
    /// </summary>
    [Table("InfoStore")]
    public class DbProjectInfoStore : EntityFrameworkBase.Entity.EntityBase<string>
    {
        /// <summary>
        /// 节点名称
        /// </summary>
        [MaxLength(255)]
        public string NodeName { get; set; }

        /// <summary>
        /// 结构层级
        /// </summary>
        public short NLevel { get; set; }

        /// <summary>
        /// 节点标识
        /// </summary>
        public short NType { get; set; }

        /// <summary>
        /// 数据项标识
        /// </summary>
        [MaxLength(36)]
        [Index("IX_InfoSotre_ItemName")]
        public string ItemName { get; set; }

        /// <summary>
        /// 工程标识
        /// </summary>
        [MaxLength(36)]
        [Index("IX_InfoSotre_ProjectId")]
        public string ProjectId { get; set; }

        /// <summary>
        /// 节点标识
        /// </summary>
        [MaxLength(36)]
        [Index("IX_InfoSotre_NodeId")]
        public string NodeId { get; set; }

        /// <summary>
        /// 父节点标识
        /// </summary>
        [MaxLength(36)]
        [Index("IX_InfoSotre_ParentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// 节点排序号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 节点内容
        /// </summary>
        [MaxLength(2000)]
        public string Content { get; set; }

        /// <summary>
        /// Because this is a non-nullable short, Entity Framework maps it to a required smallint
        /// column. A row saved without setting it stores 0, as NLevel and NType do.
        /// </summary>
        public short GridStyle { get; set; }
    }
}
