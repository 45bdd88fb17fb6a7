using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 模板的架构目录表实体
    /// </summary>
    [Table("ArchitectureCatalog")]
    public class DbTemplateArchitectureCatalog : EntityBase<string>
    {
        /// <summary>
        /// 节点编号（GUID）
        /// </summary>
        public string NodeId { get; set; }

        /// <summary>
        /// 父节点编号
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// 类型编号
        /// </summary>
        public short TypeId { get; set; }

        /// <summary>
        /// 结构编号
        /// </summary>
        public string StructId { get; set; }

        /// <summary>
        /// 绑定节点编号
        /// </summary>
        public string BindingNodeId { get; set; }

        /// <summary>
        /// 所属模板包编号
        /// </summary>
        public string TemplatePackId { get; set; }
    }
}
