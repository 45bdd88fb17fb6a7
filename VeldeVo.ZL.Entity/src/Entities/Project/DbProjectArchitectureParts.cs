using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 项目架构分部实体
    /// </summary>
    [Table("ArchitectureParts")]
    public class DbProjectArchitectureParts : EntityBase<string>
    {
        /// <summary>
        /// 架构Id
        /// </summary>
        [MaxLength(36)]
        public string ArchitectureId { get; set; }

        /// <summary>
        /// 分部名称
        /// </summary>
        [MaxLength(500)]
        public string PartName { get; set; }

        /// <summary>
        /// 排序Id
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 分部容量
        /// </summary>
        [MaxLength(2000)]
        public string Capacity { get; set; }

        /// <summary>
        /// 容量文本
        /// </summary>
        [MaxLength(2000)]
        public string CapacityNote { get; set; }
    }
}
