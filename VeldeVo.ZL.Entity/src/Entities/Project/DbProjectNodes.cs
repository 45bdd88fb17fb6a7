/*
 * Maps one project tree node to the DbProjectNodes table with a string key, where ParentId links
 * each node to its parent. NodeId, TemplateId, ParentId and TypeId get non-unique indexes for
 * lookups. Stored columns carry the node's template, pack, project and section placement. The
 * NotMapped members below live only in memory, but some of them alias stored columns, so writing
 * them changes what gets saved.
 */
namespace VeldeVo.ZL.Entity.Entities.Project
{
    using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.ComponentModel.DataAnnotations;
    using global::System.ComponentModel.DataAnnotations.Schema;

    [Table("DbProjectNodes")]
    public class DbProjectNodes : EntityBase<string>
    {
        /// <summary>
        /// Gives a new node its defaults (not printed, not recycled, Source 1, CollectId 0), so
        /// these columns hold these values unless a caller overwrites them before saving.
        /// </summary>
        public DbProjectNodes()
        {
            this.Print = false;
            this.Recycle = false;
            this.Source = 1;
            this.CollectId = 0;
        }

        /// <summary>
        /// The index is non-unique, so several rows may share a NodeId and a lookup by it can
        /// return more than one row.
        /// </summary>
        [Index("IX_Nodes_NodeId", IsUnique=false), MaxLength(36)]
        public string NodeId { get; set; }

        [Index("IX_Nodes_TemplateId", IsUnique=false), MaxLength(36)]
        public string TemplateId { get; set; }

        /// <summary>
        /// Holds the parent node's id; the NotMapped ParentNodeId and PNodeId both read and write
        /// this same value.
        /// </summary>
        [Index("IX_Nodes_ParentId", IsUnique=false), MaxLength(36)]
        public string ParentId { get; set; }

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

        /// <summary>
        /// Allows up to 2000 characters, far wider than the 36-character id columns around it.
        /// </summary>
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

        #region 快速新建（ProjectOperation.QuickAddCell/QuickAddCellEx）使用的字段，不保存到数据库
        /// <summary>节点名称（同 NodeName）</summary>
        [NotMapped] public string Name { get => NodeName; set => NodeName = value; }
        /// <summary>父节点Id（同 ParentId）</summary>
        [NotMapped] public string ParentNodeId { get => ParentId; set => ParentId = value; }
        /// <summary>父节点Id（同 ParentId）</summary>
        [NotMapped] public string PNodeId { get => ParentId; set => ParentId = value; }
        /// <summary>模板包Guid（同 PackId）</summary>
        [NotMapped] public string TemplatePackGuid { get => PackId; set => PackId = value; }
        /// <summary>
        /// Unlike the aliases above, these members have their own storage that is never persisted,
        /// so on a row loaded from the database they start at their defaults.
        /// </summary>
        [NotMapped] public Guid NodeGuid { get; set; }
        /// <summary>
        /// Separate from ParentId and PNodeId; nothing here keeps this Guid in step with the stored
        /// string parent id.
        /// </summary>
        [NotMapped] public Guid PNodeGuid { get; set; }
        [NotMapped] public string XZDate { get; set; }
        [NotMapped] public string XGDate { get; set; }
        [NotMapped] public string OldId { get; set; }
        /// <summary>
        /// Independent of TemplatePackGuid, which maps to the stored PackId column.
        /// </summary>
        [NotMapped] public string PackGuid { get; set; }
        [NotMapped] public string PackName { get; set; }
        [NotMapped] public string PackFromPackGuid { get; set; }
        [NotMapped] public string PackFromPackId { get; set; }
        [NotMapped] public string ParentTotalStyleGuid { get; set; }
        [NotMapped] public string EngineeringCode { get; set; }
        [NotMapped] public string EngineeringName { get; set; }
        [NotMapped] public string Templates { get; set; }
        [NotMapped] public string TemplateName { get; set; }
        [NotMapped] public string Comment { get; set; }
        [NotMapped] public string Cells { get; set; }
        [NotMapped] public bool IsCheck { get; set; }
        [NotMapped] public bool IsFill { get; set; }
        [NotMapped] public bool IsLock { get; set; }
        [NotMapped] public bool IsReference { get; set; }
        [NotMapped] public bool IsLeaf { get; set; }
        [NotMapped] public bool IsSync { get; set; }
        [NotMapped] public bool IsAddLockPrivilege { get; set; }
        [NotMapped] public int SoftId { get; set; }
        [NotMapped] public int SpecId { get; set; }
        [NotMapped] public int AreaId { get; set; }
        #endregion
    }
}
