using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 报表编辑Dto
    /// </summary>
    public class ReportEditDto
    {
        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }
        /// <summary>
        /// 报表管理
        /// </summary>
        public ReportManagementDto Programme { get; set; }
        /// <summary>
        /// 报表关系
        /// </summary>
        public List<ReportManageMapperDto> Datas { get; set; }
    }
}
