using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 模板的架构部件表实体
    /// </summary>
    [Table("ArchitectureParts")]
    public class DbTemplateArchitectureParts : EntityBase<string>
    {
        /// <summary>
        /// 架构ID
        /// </summary>
        public string ArchitectureId { get; set; }

        /// <summary>
        /// 部件名称
        /// </summary>
        public string PartName { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 部件承载量
        /// </summary>
        public string Capacity { get; set; }

        /// <summary>
        /// 部件承载量的备注
        /// </summary>
        public string CapacityNote { get; set; }
    }
}
