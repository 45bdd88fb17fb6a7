using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 建筑结构实体
    /// </summary>
    [Table("BuildingStruct")]
    public class DbProjectBuildingStruct : EntityBase<string>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbProjectBuildingStruct()
        {
            // New nodes start with component state 0. Entity Framework builds loaded rows through
            // this constructor and then assigns the stored columns, so this value only lasts for
            // nodes created in code. Anything that relies on a particular state for a new node
            // must set StatesTypeId after construction.
            this.StatesTypeId = 0;
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        [MaxLength(500)]
        public string NodeName { get; set; }

        /// <summary>
        /// 节点类型（0文件夹，1项目目录，2建筑结构）
        /// </summary>
        [Index("IX_BuildingStruct_TypeId")]
        public int TypeId { get; set; }

        /// <summary>
        /// 节点GUID
        /// </summary>
        [MaxLength(36)]
        public string NodeId { get; set; }

        /// <summary>
        /// 父节点GUID
        /// </summary>
        [MaxLength(36)]
        public string ParentId { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 模板ID
        /// </summary>
        [MaxLength(36)]
        public string TemplateId { get; set; }

        /// <summary>
        /// 构件包ID
        /// </summary>
        [MaxLength(36)]
        public string PackGuid { get; set; }

        /// <summary>
        /// 构建源数据
        /// </summary>
        [StringLength(5000)]
        public string Content { get; set; }

        /// <summary>
        /// 构件状态值
        /// </summary>
        public int StatesTypeId { get; set; }
    }
}
