using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 案例数据与模板的映射表的数据实体对象。
    /// </summary>
    [Table("ExampleMappe")]
    public class DbTemplateExampleMappe
        : EntityBase<int>
    {
        /// <summary>
        /// 案例数据的ID编号。
        /// </summary>
        [MaxLength(36)]
        public string ExampleId { get; set; }

        /// <summary>
        /// 模板节点的编号。
        /// </summary>
        [MaxLength(36)]
        [Index("IX_ExampleMappe_NodeId")]
        public string NodeId { get; set; }
    }
}
