using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 系统配置表 
    /// </summary>
    [Table("Config")]
    public class DbSystemConfig: EntityBase<string>
	{
        /// <summary>
        /// 值
        /// </summary>		
        [MaxLength(50)]
        public string Value { get; set; }

	}
}
