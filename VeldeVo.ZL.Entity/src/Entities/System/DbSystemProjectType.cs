using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 工程类型表
    /// </summary>
    [Table("ProjectTypes")]
    public class DbSystemProjectType : EntityBase<Int32>
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public Int16 TypeId { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public String TypeName { get; set; }
    }
}
