using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 实体：工程数据创建范例
    /// </summary>
    [Table("Example")]
    public class DbProjectExample : EntityFrameworkBase.Entity.EntityBase<string>
    {
        /// <summary>
        /// 工程Id
        /// </summary>
        [MaxLength(36)]
        [Index("IX_Example_DataId")]
        public string DataId { get; set; }

        /// <summary>
        /// 范例文件路径
        /// </summary>
        [MaxLength(500)]
        public string ExamplePath { get; set; }

        /// <summary>
        /// 排序Id
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 类型Id
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        [MaxLength(255)]
        public string CreateUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 修改用户
        /// </summary>
        [MaxLength(255)]
        public string ModifyUser { get; set; }

        /// <summary>
        /// 最后更改时间
        /// </summary>
        public DateTime? LastModifyTime { get; set; }
    }
}
