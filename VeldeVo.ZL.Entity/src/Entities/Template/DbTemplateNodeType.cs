/*
 * Holds node type descriptions in the NodeType table under an Int32 key from EntityBase. TypeId is
 * a separate indexed column, so types can be looked up by it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 节点类型
    /// </summary>
    [Table("NodeType")]
    public class DbTemplateNodeType : EntityBase<Int32>
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        [Index("IX_NodeType_TypeId")]
        public Int32 TypeId { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// The constructor is empty and takes no parameters, so Entity Framework can create
        /// instances.
        /// </summary>
        public DbTemplateNodeType()
        {

        }
    }
}
