using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    ///aeration类型表 
    /// </summary>
    [Table("AerationType")]
    public class DBSystemAerationType: EntityBase<int>
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public int TypeId { get; set; }
        /// <summary>
        /// n值开始
        /// </summary>
        public int NValue { get; set; }
        /// <summary>
        /// dql开始
        /// </summary>
        public int DQLValue { get; set; }
        /// <summary>
        /// ret值开始
        /// </summary>
        public int RetValue { get; set; }
    }
}
