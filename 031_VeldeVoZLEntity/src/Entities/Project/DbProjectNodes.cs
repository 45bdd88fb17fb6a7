namespace VeldeVo.ZL.Entity.Entities.Project
{
    using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.ComponentModel.DataAnnotations;
    using global::System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Non-unique indexes on NodeId, TemplateId, ParentId and TypeId allow several rows to share a
    /// value, so lookups by these columns can return more than one row.
    /// </summary>
    [Table("DbProjectNodes")]
    public class DbProjectNodes : EntityBase<string>
    {
        /// <summary>
        /// Print, Recycle and CollectId get their CLR defaults here anyway; Source is the one that
        /// differs, so new rows start with Source 1.
        /// </summary>
        public DbProjectNodes()
        {
            this.Print = false;
            this.Recycle = false;
            this.Source = 1;
            this.CollectId = 0;
        }

        [Index("IX_Nodes_NodeId", IsUnique=false), MaxLength(36)]
        public string NodeId { get; set; }

        [Index("IX_Nodes_TemplateId", IsUnique=false), MaxLength(36)]
        public string TemplateId { get; set; }

        [Index("IX_Nodes_ParentId", IsUnique=false), MaxLength(36)]
        public string ParentId { get; set; }

        /// <summary>
        /// The 36-character limit fits a hyphenated GUID string.
        /// </summary>
        [MaxLength(36)]
        public string PackId { get; set; }

        [MaxLength(500)]
        public string NodeName { get; set; }

        public int OrderId { get; set; }

        [Index("IX_Nodes_TypeId", IsUnique=false)]
        public int TypeId { get; set; }

        [MaxLength(36)]
        public string ProjectId { get; set; }

        [MaxLength(36)]
        public string Section { get; set; }

        [MaxLength(36)]
        public string SubSection { get; set; }

        [MaxLength(36)]
        public string Subentry { get; set; }

        [MaxLength(36)]
        public string InspectionLot { get; set; }

        [MaxLength(2000)]
        public string BindingNode { get; set; }

        [MaxLength(255)]
        public string InspectionLotNumber { get; set; }

        [MaxLength(255)]
        public string InsideName { get; set; }

        public bool Print { get; set; }

        public bool Recycle { get; set; }

        public short Source { get; set; }

        public int CollectId { get; set; }
    }
}
