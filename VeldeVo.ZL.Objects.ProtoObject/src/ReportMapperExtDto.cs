using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 报表和公式的关系
    /// </summary>
    public class ReportMapperExtDto
    {
        /// <summary>
        /// 编辑区编码
        /// </summary>
        public Guid NodeId { get; set; }

        /// <summary>
        /// 数据id
        /// </summary>
        public Guid DataId { get; set; }

        /// <summary>
        /// 数据名字
        /// </summary>
        public string DataName { get; set; }
    }
}
