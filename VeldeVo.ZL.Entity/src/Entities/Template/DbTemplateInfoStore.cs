/*
 * Maps each row of the InfoStore table to an entity with a string key inherited from EntityBase.
 * Each row holds a node's name, level, type, ordering number and introductory content. NodeId and
 * ParentId each get a named index, so rows can be looked up by either value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    [Table("InfoStore")]
    public class DbTemplateInfoStore : EntityBase<String>
    {
        /// <summary>
        /// 名称
        /// </summary>
        [MaxLength(50)]
        public String NodeName { get; set; }

        /// <summary>
        /// 所在级别
        /// </summary>
        public Int16 NLevel { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        public Int16 NType { get; set; }

        /// <summary>
        /// 节点 ID
        /// </summary>
        [Index("IX_InfoStore_NodeId")]
        public Int32 NodeId { get; set; }

        /// <summary>
        /// ParentId has its own index, separate from NodeId, so filtering rows by parent ID does
        /// not scan the table.
        /// </summary>
        [Index("IX_InfoStore_ParentId")]
        public Int32 ParentId { get; set; }

        public Int32 OrderId { get; set; }

        /// <summary>
        /// 节点简介
        /// </summary>
        public String Content { get; set; }

        /// <summary>
        /// The constructor is empty and takes no parameters, which lets Entity Framework create
        /// instances when it loads rows.
        /// </summary>
        public DbTemplateInfoStore()
        {

        }
    }
}
