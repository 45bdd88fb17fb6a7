/*
 * Maps string-keyed PreInfoStore rows to tree nodes that are linked to each other through NodeId
 * and ParentId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.Template
{
    [Table("PreInfoStore")]
    public class DbTemplatePreInfoStore: EntityBase<string>
    {
        public string NodeName { get; set; }
        public short NLevel { get; set; }
        public short NType { get; set; }
        /// <summary>
        /// NodeId and ParentId each get their own named database index, so queries that filter on
        /// either column can use one.
        /// </summary>
        [Index("IX_PreInfoSotre_NodeId")]
        public int NodeId { get; set; }
        [Index("IX_PreInfoSotre_ParentId")]
        public int ParentId { get; set; }
        public int OrderId { get; set; }
        public string Content { get; set; }
    }
}
