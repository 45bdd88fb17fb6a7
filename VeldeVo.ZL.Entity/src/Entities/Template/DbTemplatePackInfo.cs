using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// No property is indexed or length-limited, so PackGuid is free text and lookups by it or by
    /// TypeId scan the table.
    /// </summary>
    [Table("PackBaseInfo")]
    public class DbTemplatePackInfo : EntityBase<Int32>
    {
        /// <summary>
        /// 名称
        /// </summary>
        public String PackName { get; set; }

        /// <summary>
        /// 类型 ID
        /// </summary>
        public Int32 TypeId { get; set; }

        /// <summary>
        /// GUID
        /// </summary>
        public String PackGuid { get; set; }

        /// <summary>
        /// 规范 ID
        /// </summary>
        public Int32 SpecId { get; set; }

        /// <summary>
        /// 分类 ID
        /// </summary>
        public Int32 AreaId { get; set; }

        /// <summary>
        /// 软件 ID
        /// </summary>
        public Int32 SoftId { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public Int32 PackVersion { get; set; }

        /// <summary>
        /// 代号
        /// </summary>
        public String NumberCode { get; set; }

        /// <summary>
        /// Entity Framework uses this constructor when loading rows. Ids and PackVersion start at
        /// 0, and strings start at null.
        /// </summary>
        public DbTemplatePackInfo()
        {

        }
    }
}
