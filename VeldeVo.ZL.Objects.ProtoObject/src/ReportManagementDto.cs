using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// Report listing entry; Name combines report name, number and version, and OrderId gives
    /// display order among reports of one PackGuid.
    /// </summary>
    public class ReportManagementDto
    {
        /// <summary>
        /// 报表id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 报表名称（报表名称+编号+版本号）
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 报表的所属包
        /// </summary>
        public Guid PackGuid { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 是否默认报表
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
