using System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 专业表
    /// </summary>
    [Table("Spec")]
    public class DbSystemSpec : EntityBase<Int32>
    {
        /// <summary>
        /// SpecCode
        /// </summary>
        public Int32 SpecCode { get; set; }

        /// <summary>
        /// SpecName
        /// </summary>
        public String SpecName { get; set; }
    }
}
