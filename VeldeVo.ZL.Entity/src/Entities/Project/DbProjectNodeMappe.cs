using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 实体：工程节点数据映射表
    /// </summary>
    [Table("NodeMappe")]
    public class DbProjectNodeMappe : EntityFrameworkBase.Entity.EntityBase<string>
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        [MaxLength(36)]
        [Index("IX_NodeMappe_NodeId")]
        public string NodeId { get; set; }

        /// <summary>
        /// 数据类型Id
        /// </summary>
        [MaxLength(36)]
        [Index("IX_NodeMappe_DataId")]
        public string DataId { get; set; }

        /// <summary>
        /// 是否为默认数据
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
