/*
 * Maps the NodeType table, where each row pairs a TypeId with a ParentTypeId, a name and an icon,
 * and each of the two ids has its own named index.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.System
{
    /// <summary>
    /// The int type argument to EntityBase sets it apart from DbSystemInfoStore, which uses string.
    /// </summary>
    [Table("NodeType")]
    public class DbSystemNodeType : EntityBase<int>
    {
        #region Property
        /// <summary>
        /// 节点类型编号
        /// </summary>
        [Index("IX_NodeType_TypeId")]
        public int TypeId { get; set; }
        /// <summary>
        /// 父节点类型编号
        /// </summary>
        [Index("IX_NodeType_ParentTypeId")]
        public int ParentTypeId { get; set; }
        /// <summary>
        /// 节点类型名称
        /// </summary>
        public string NodeName { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string Ico { get; set; }
        #endregion
    }
}
