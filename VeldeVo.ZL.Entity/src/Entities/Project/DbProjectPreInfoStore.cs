/*
 * Maps one entry of a per-project node tree to the PreInfoStore table with a string key. Rows are
 * found through the indexed ProjectId, NodeId and ParentId, with OrderId as an int position.
 */
namespace VeldeVo.ZL.Entity.Entities.Project
{
    using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.ComponentModel.DataAnnotations;
    using global::System.ComponentModel.DataAnnotations.Schema;

    [Table("PreInfoStore")]
    public class DbProjectPreInfoStore : EntityBase<string>
    {
        [MaxLength(0xff)]
        public string NodeName { get; set; }

        public short NLevel { get; set; }

        public short NType { get; set; }

        [Index("IX_PreInfoSotre_ProjectId", IsUnique=false), MaxLength(36)]
        public string ProjectId { get; set; }

        [Index("IX_PreInfoSotre_NodeId", IsUnique=false), MaxLength(36)]
        public string NodeId { get; set; }

        [Index("IX_PreInfoSotre_ParentId", IsUnique=false), MaxLength(36)]
        public string ParentId { get; set; }

        public int OrderId { get; set; }

        /// <summary>
        /// 0x7d0 is 2000, so Content holds up to 2000 characters, while NodeName above allows 255.
        /// </summary>
        [MaxLength(0x7d0)]
        public string Content { get; set; }
    }
}
