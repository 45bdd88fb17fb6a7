/*
 * XML root ProjectHistoryList holding ProjectHistoryInfo records, each serialized as a
 * ProjectHistoryInfo element under a ProjectHistoryInfoList element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    [Serializable]
    [XmlRoot("ProjectHistoryList")]
    public class ProjectHistoryList: BaseSerializableInfo
    {
        /// <summary>
        /// Starts null; a caller must assign a list before adding records.
        /// </summary>
        private List<ProjectHistoryInfo> m_ProjectHistoryInfoList;
        /// <summary>
        /// 项目历史信息对象集合
        /// </summary>
        [XmlArray("ProjectHistoryInfoList")]
        [XmlArrayItem("ProjectHistoryInfo")]
        public List<ProjectHistoryInfo> ProjectHistoryInfoList
        {
            get { return m_ProjectHistoryInfoList; }
            set { m_ProjectHistoryInfoList = value; }
        }
    }
}
