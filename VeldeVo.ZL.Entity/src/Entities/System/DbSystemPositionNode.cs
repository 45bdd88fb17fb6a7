/*
 * Maps the PositionNode table: ordered, named nodes that carry a TypeId and a PositionTypeId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    [Table("PositionNode")]
    public class DbSystemPositionNode : EntityBase<int>
    {
        #region Property
        public int OrderId { get; set; }
        /// <summary>
        /// NodeName is capped at 100 characters here, twice the limit on DbSystemInfoStore's
        /// NodeName.
        /// </summary>
        [MaxLength(100)]
        public string NodeName { get; set; }
        public int TypeId { get; set; }
        public int PositionTypeId { get; set; }
        #endregion
    }
}
