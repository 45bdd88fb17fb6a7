using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 行政区域表
    /// </summary>
    [Table("Area")]
    public class DbSystemArea : EntityBase<int>
    {
        /// <summary>
        /// 代码
        /// </summary>
        public int AreaCode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string AreaName { get; set; }
    }
}
