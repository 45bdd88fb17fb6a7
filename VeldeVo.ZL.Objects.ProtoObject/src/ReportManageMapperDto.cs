using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 报表关系
    /// </summary>
    public class ReportManageMapperDto
    {
        /// <summary>
        /// id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 关系id
        /// </summary>
        public Guid NodeId { get; set; }
        /// <summary>
        /// 数据id
        /// </summary>
        public Guid DataId { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 报表方案id
        /// </summary>
        public Guid ReportId { get; set; }
    }

    /// <summary>
    /// 报表关系附属
    /// </summary>
    public class ReportManageMapperExtDto : ReportManageMapperDto
    {
        /// <summary>
        /// 关系名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// 数据名称
        /// </summary>
        public string DataName { get; set; }
    }



    /// <summary>
    /// 临时报表关系
    /// </summary>
    public class TempReportManageMapperExtDto :ReportManageMapperExtDto
    {
        /// <summary>
        /// 上级id
        /// </summary>
        public int ParentId { get; set; }
        /// <summary>
        /// 是否默认选中
        /// </summary>
        public int IsDefault { get; set; }
    }
}
