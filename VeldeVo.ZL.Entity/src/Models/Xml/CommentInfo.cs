using System;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    /// <summary>
    /// 注释信息实体类
    /// </summary>
    [Serializable]
    public class CommentInfo : BaseSerializableInfo
    {
        /// <summary>
        /// ID 数据库使用
        /// </summary>
        [XmlElement("Id")]
        public int Id { get; set; }
        /// <summary>
        /// 注释唯一标识
        /// </summary>
        [XmlElement("CommentId")]
        public string CommentId { get; set; }
        /// <summary>
        /// 注释内容
        /// </summary>
        [XmlElement("Comment")]
        public string Comment { get; set; }
        /// <summary>
        /// 是否是默认注释
        /// </summary>
        [XmlElement("IsDefult")]
        public bool IsDefult { get; set; }
        /// <summary>
        /// 是否要删除标志
        /// </summary>
        [XmlElement("IsDelete")]
        public bool IsDelete { get; set; }
    }
}
