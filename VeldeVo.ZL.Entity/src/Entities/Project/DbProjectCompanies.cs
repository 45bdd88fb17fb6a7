/*
 * Maps a participating-unit record onto the Companies table, with the string key type supplied by
 * EntityBase<string>. Each row holds a node Guid, name, type and sort order, plus up to 2000
 * characters of content. InfoStoreItemKey carries its own index so rows can be found by their data
 * sub-item.
 */
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 项目参与单位实体
    /// </summary>
    [Table("Companies")]
    public class DbProjectCompanies : EntityBase<string>
    {
        /// <summary>
        /// Empty constructor, so OrderId and TypeId start at 0 and every string field starts as
        /// null.
        /// </summary>
        public DbProjectCompanies()
        {
        }

        /// <summary>
        /// 排序Id
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 节点Guid
        /// </summary>
        [MaxLength(36)]
        public string NodeGuid { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [MaxLength(500)]
        public string NodeName { get; set; }

        /// <summary>
        /// 节点类型Id
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MaxLength(2000)]
        public string Content { get; set; }

        /// <summary>
        /// 资料子项ID
        /// </summary>
        [Index("IX_Companies_InfoStoreItemKey")]
        [MaxLength(36)]
        public string InfoStoreItemKey { get; set; }
    }
}
