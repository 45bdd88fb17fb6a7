using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 资料部件节点表 
    /// </summary>
    [Table("ComponentNode")]
    public class DbSystemComponentNode: EntityBase<int>
	{
        /// <summary>
        /// 节点顺序
        /// </summary>		
        public int OrderId { get; set; }
        /// <summary>
        /// 节点名称
        /// </summary>		
        [MaxLength(100)]
        public string NodeName { get; set; }
        /// <summary>
        /// 类型ID
        /// </summary>		
        public int TypeId { get; set; }
        /// <summary>
        /// 部件类型ID
        /// </summary>		
        public int ComponentTypeId { get; set; }

	}
}
