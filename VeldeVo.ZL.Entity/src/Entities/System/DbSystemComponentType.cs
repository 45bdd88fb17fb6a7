using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 资料部件分类表 
    /// </summary>
    [Table("ComponentType")]
    public class DbSystemComponentType: EntityBase<int>
	{
        /// <summary>
        /// 顺序
        /// </summary>		
        public int OrderId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>		
        [MaxLength(100)]
        public string NodeName { get; set; }
        /// <summary>
        /// 类型ID
        /// </summary>		
        public int TypeId { get; set; }

	}
}
