using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 数据关联信息
    /// </summary>
    [Table("DataAttach")]
    public class DbProjectDataAttach : EntityBase<string>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbProjectDataAttach()
        {
        }

        /// <summary>
        /// 资料Id
        /// </summary>
        [MaxLength(36)]
        public string DataId { get; set; }

        /// <summary>
        /// 关联类型
        /// </summary>
        public int AttachType { get; set; }

        /// <summary>
        /// 变更时间
        /// </summary>
        [MaxLength(255)]
        public string UpdateDate { get; set; }
    }
}
