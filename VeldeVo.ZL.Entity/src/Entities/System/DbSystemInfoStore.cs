/*
 * Maps rows of the InfoStore table: named nodes with level and type numbers, a node id, a parent
 * id, an order, content text and a grid style.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    [Table("InfoStore")]
    public class DbSystemInfoStore : EntityBase<string>
    {
        #region Property
        /// <summary>
        /// 节点名称
        /// </summary>
        [MaxLength(50)]
        public string NodeName { get; set; }
        public short NLevel { get; set; }
        public short NType { get; set; }
        [Index("IX_InfoStore_NodeId")]
        public int NodeId { get; set; }
        /// <summary>
        /// ParentId has its own named index, separate from NodeId's, so queries that filter on a
        /// parent id can use it.
        /// </summary>
        [Index("IX_InfoStore_ParentId")]
        public int ParentId { get; set; }
        public int OrderId { get; set; }
        /// <summary>
        /// Content has no MaxLength, unlike NodeName's limit of 50.
        /// </summary>
        public string Content { get; set; }
        public short GridStyle { get; set; }
        #endregion
    }
}
