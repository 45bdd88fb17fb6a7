/*
 * Maps the OriginalOption table, which holds three integer settings, with string as the EntityBase
 * type argument.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    [Table("OriginalOption")]
    public class DbSystemOriginalOption : EntityBase<string>
    {
        #region Property

        /// <summary>
        /// 检验项目显示
        /// </summary>
        public int CheckUpItemsShow { get; set; }

        /// <summary>
        /// MultipleAcceptItem and DataType are plain ints with no length or index attributes.
        /// </summary>
        public int MultipleAcceptItem { get; set; }
        public int DataType { get; set; }
        #endregion
    }
}
