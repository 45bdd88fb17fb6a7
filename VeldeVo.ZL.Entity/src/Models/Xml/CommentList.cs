using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    /// <summary>
    /// 注释集合实体类
    /// </summary>
    [Serializable]
    [XmlRoot("CommentList")]
    public class CommentList : BaseSerializableInfo
    {
        /// <summary>
        /// 注释信息集合
        /// </summary>
        [XmlArray("CommentInfoList")]
        [XmlArrayItem("CommentInfo")]
        public List<CommentInfo> CommentInfoList { get; set; }
    }
}
