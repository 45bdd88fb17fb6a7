/*
 * Records which data object belongs to which node, one pair per NodeMappe row, with an Int32 key
 * from EntityBase. NodeId and DataId are strings of at most 36 characters and each is indexed, so
 * mappings can be found from either side.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 节点跟对象的对应关系
    /// </summary>
    [Table("NodeMappe")]
    public class DbTemplateNodeMappe : EntityBase<Int32>
    {
        /// <summary>
        /// 節點ID
        /// </summary>
        [MaxLength(36)]
        [Index("IX_NodeMappe_NodeId")]
        public String NodeId { get; set; }        

        /// <summary>
        /// 数据ID
        /// </summary>
        [MaxLength(36)]
        [Index("IX_NodeMappe_DataId")]
        public String DataId { get; set; }

        /// <summary>
        /// 是否为默认对象
        /// </summary>
        public Boolean IsDefault { get; set; }

        /// <summary>
        /// The constructor is empty and takes no parameters, which Entity Framework needs to create
        /// entities from rows.
        /// </summary>
        public DbTemplateNodeMappe()
        {

        }
    }
}
