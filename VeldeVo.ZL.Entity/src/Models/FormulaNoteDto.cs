/*
 * Carries one formula entry: a name, an optional count that is null when unset, a tag, a numeric
 * type id and a selection flag.
 */
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 算式
    /// </summary>
    public class FormulaNoteDto
    {
        public string Name { get; set; }

        public double? Count { get; set; }

        public string Tag { get; set; }
       public int TypeId { get; set; }
        /// <summary>
        /// 选中
        /// </summary>
        public bool IsSelect { get; set; }
    }
}
