using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 发布服务包Dto
    /// </summary>
    public class ReleasePackDto
    {
        /// <summary>
        /// id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 包id
        /// </summary>
        public int PackId { get; set; }
        /// <summary>
        /// 使用者
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 发布版本
        /// </summary>
        public int PublishVersion { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime { get; set; }
        /// <summary>
        /// 发布信息
        /// </summary>
        public string PublishInfo { get; set; }
        
    }
}
