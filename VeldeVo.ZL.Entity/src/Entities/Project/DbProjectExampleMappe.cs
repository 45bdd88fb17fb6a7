using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 实体：工程范例映射表
    /// </summary>
    [Table("ExampleMappe")]
    public class DbProjectExampleMappe : EntityFrameworkBase.Entity.EntityBase<int>
    {
        /// <summary>
        /// 工程范例ID
        /// </summary>
        [MaxLength(36)]
        public string ExampleId { get; set; }

        /// <summary>
        /// 工程节点ID
        /// </summary>
        [MaxLength(36)]
        [Index("IX_ExampleMappe_NodeId")]
        public string NodeId { get; set; }
    }
}
