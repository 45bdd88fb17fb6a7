/*
 * Maps the PositionType table: rows with an OrderId, a name of up to 100 characters and a TypeId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    [Table("PositionType")]
    public class DbSystemPositionType : EntityBase<int>
    {
        #region Property
        /// <summary>
        /// OrderId, NodeName and TypeId repeat the fields of DbSystemPositionNode, which adds
        /// PositionTypeId.
        /// </summary>
        public int OrderId { get; set; }
        [MaxLength(100)]
        public string NodeName { get; set; }
        public int TypeId { get; set; }
        #endregion
    }
}
