/*
 * Maps the PositionStore table, which holds ordered content strings, each with a PositionId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    [Table("PositionStore")]
    public class DbSystemPositionStore : EntityBase<int>
    {
        #region Property
        public int OrderId { get; set; }
        public int PositionId { get; set; }
        /// <summary>
        /// Content is limited to 255 characters here, while DbSystemInfoStore's Content has no
        /// limit.
        /// </summary>
        [MaxLength(255)]
        public string Content { get; set; }
        #endregion
    }
}
