/*
 * Maps a node type row in the NodeType table, keyed by an int through EntityBase, with a TypeId
 * that has a non-unique index.
 */
namespace VeldeVo.ZL.Entity.Entities.Project
{
    using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.ComponentModel.DataAnnotations;
    using global::System.ComponentModel.DataAnnotations.Schema;

    [Table("NodeType")]
    public class DbProjectNodeType : EntityBase<int>
    {
        [Index("IX_NodeType_TypeId", IsUnique=false)]
        public int TypeId { get; set; }

        /// <summary>
        /// 0xff is 255, so Description holds at most 255 characters.
        /// </summary>
        [MaxLength(0xff)]
        public string Description { get; set; }

        public DbProjectNodeType()
        {
        }
    }
}
