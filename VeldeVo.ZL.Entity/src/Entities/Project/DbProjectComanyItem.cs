using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 项目单位分项实体
    /// </summary>
    [Table("ComanyItem")]
    public class DbProjectComanyItem : EntityBase<string>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbProjectComanyItem()
        {
        }

        /// <summary>
        /// 名称
        /// </summary>
        [MaxLength(255)]
        public string Name { get; set; }

        /// <summary>
        /// 单位Id
        /// </summary>
        [MaxLength(36)]
        public string CompanyId { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        [MaxLength(2000)]
        public string Content { get; set; }

        /// <summary>
        /// 引用Id
        /// </summary>
        [MaxLength(36)]
        public string RefrenceId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId { get; set; }
    }
}
