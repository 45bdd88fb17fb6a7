using System;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// 结构类型表
    /// </summary>
    [Table("StructTypes")]
    public class DbSystemStructType : EntityBase<Int32>
    {
        /// <summary>
        /// ProjectTypeId
        /// </summary>
        [Index("IX_StructTypes_ProjectTypeId")]
        public Int16 ProjectTypeId { get; set; }

        /// <summary>
        /// StructId
        /// </summary>
        public Int16 StructId { get; set; }

        /// <summary>
        /// StructName
        /// </summary>
        public String StructName { get; set; }
    }
}
