using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 工程目录表
    /// </summary>
    [Table("ArchitectureCatalog")]
    public class DbProjectArchitectureCatalog : EntityBase<string>
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [MaxLength(36)]
        [Index("IX_ArchitectureCatalog_NodeId")]
        public string NodeId { get; set; }

        /// <summary>
        /// 父项ID
        /// </summary>
        [MaxLength(36)]
        [Index("IX_ArchitectureCatalog_ParentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// 获取或设置 节点次序
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 获取或设置 名称
        /// </summary>
        [MaxLength(500)]
        public string NodeName { get; set; }

        /// <summary>
        /// 获取或设置 子项类型（继承类型）
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 获取或设置 结构构件类型，建筑,一般为0表示为建筑。
        /// </summary>
        [MaxLength(36)]
        public string StructId { get; set; }

        /// <summary>
        /// 获取或设置 模板节点主键
        /// </summary>
        [MaxLength(36)]
        public string TemplateNodeId { get; set; }

        /// <summary>
        /// 获取或设置 绑定节点主键，TemplateId是由模板添加上来的，BindingId是由文件添加上来的
        /// </summary>
        [MaxLength(36)]
        public string BindingNodeId { get; set; }

        /// <summary>
        /// 获取或设置 模板包主键
        /// </summary>
        [MaxLength(36)]
        public string TemplatePackId { get; set; }

        /// <summary>
        /// 获取或设置 工程主键
        /// </summary>
        [MaxLength(36)]
        [Index("IX_ArchitectureCatalog_ProjectId")]
        public string ProjectId { get; set; }
    }
}
