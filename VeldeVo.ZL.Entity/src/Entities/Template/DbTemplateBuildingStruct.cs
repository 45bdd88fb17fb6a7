using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 模板的架构的建设内容表
    /// </summary>
    [Table("BuildingStruct")]
    public class DbTemplateBuildingStruct : EntityBase<string>
    {
        /// <summary>
        /// 节点名称
        /// </summary>
        [StringLength(50)]
        public string NodeName { get; set; }

        /// <summary>
        /// 节点的分类
        /// </summary>
        [Index("IX_BuildingStruct_TypeId")]
        public int TypeId { get; set; }

        /// <summary>
        /// 节点编号
        /// </summary>
        [Index("IX_BuildingStruct_NodeId")]
        public int NodeId { get; set; }

        /// <summary>
        /// 父节点编号
        /// </summary>
        [Index("IX_BuildingStruct_ParentId")]
        public int ParentId { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 节点内容
        /// </summary>
        [StringLength(5000)]
        public string Content { get; set; }
    }
}
