using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Project
{
    /// <summary>
    /// 实体：工程数据采样类别
    /// </summary>
    [Table("DataSampType")]
    public class DbProjectDataSampType : EntityFrameworkBase.Entity.EntityBase<string>
    {
        /// <summary>
        /// 工程Id
        /// </summary>
        [MaxLength(36)]
        public string DataId { get; set; }

        /// <summary>
        /// 辅助配置Id
        /// </summary>
        public int AssConfigId { get; set; }

        /// <summary>
        /// 采样点数量
        /// </summary>
        public int PointCount { get; set; }

        /// <summary>
        /// 采样线数量
        /// </summary>
        public int LineCount { get; set; }

        /// <summary>
        /// 采样网数量
        /// </summary>
        public int AreaCount { get; set; }
    }
}
