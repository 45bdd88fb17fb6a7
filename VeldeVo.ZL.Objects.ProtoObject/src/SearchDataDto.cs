using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 搜索数据对象
    /// </summary>
    public class SearchDataDto
    {
        /// <summary>
        /// 数据名称
        /// </summary>
        public string DataName { get; set; }
        /// <summary>
        /// 创建者
        /// </summary>
        public string CreateName { get; set; }

        /// <summary>
        /// 更新者
        /// </summary>
        public string ModifyName { get; set; }

        /// <summary>
        /// 创建开始时间
        /// </summary>
        public DateTime? CreateStartTime { get; set; }
        /// <summary>
        /// 创建结束时间
        /// </summary>
        public DateTime? CreateEndDateTime { get; set; }

        /// <summary>
        /// 修改开始时间
        /// </summary>
        public DateTime? ModifyStartTime { get; set; }

        /// <summary>
        /// 修改结束时间
        /// </summary>
        public DateTime? ModifyEndTime { get; set; }
    }
}
