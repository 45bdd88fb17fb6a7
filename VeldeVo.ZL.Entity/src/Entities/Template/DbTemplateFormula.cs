using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// Maps to the "Formula" table; the MaxLength limits on the text fields apply to both the
    /// stored column size and validation, so longer values must be shortened before saving. The key
    /// type is string, taken from EntityBase.
    /// </summary>
    [Table("Formula")]
    public class DbTemplateFormula : EntityBase<string>
    {
        /// <summary>
        /// 公式分组
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// 公式名称
        /// </summary>
        [MaxLength(255)]
        public string FormulaName { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        [MaxLength(50)]
        public string Tag { get; set; }
        /// <summary>
        /// 公式
        /// </summary>
        [MaxLength(255)]
        public string Formula { get; set; }
        /// <summary>
        /// 判断标准
        /// </summary>
        [MaxLength(255)]
        public string Criterion { get; set; }
        /// <summary>
        /// 公式分类
        /// </summary>
        public int TypeId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId { get; set; }
    }
}
