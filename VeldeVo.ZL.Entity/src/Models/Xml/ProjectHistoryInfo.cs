/*
 * XML-serializable history record of one project: its id, icon, path and a numeric status, plus
 * when and by whom the record was created. Each property is written by XmlSerializer as an element
 * of the same name, and ProjectHistoryList gathers these records under one root.
 */
using System;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    [Serializable]
    public class ProjectHistoryInfo:BaseSerializableInfo
    {
        private string m_ProjectId;
        /// <summary>
        /// 项目ID
        /// </summary>
        [XmlElement("ProjectId")]
        public string ProjectId
        {
            get { return m_ProjectId; }
            set { m_ProjectId = value; }
        }

        /// <summary>
        /// The icon is stored as a plain string and is not loaded or checked here.
        /// </summary>
        private string m_ProjectIcon;
        /// <summary>
        /// 项目图标
        /// </summary>
        [XmlElement("ProjectIcon")]
        public string ProjectIcon
        {
            get { return m_ProjectIcon; }
            set { m_ProjectIcon = value; }
        }

        private string m_ProjectPath;
        /// <summary>
        /// 项目路径
        /// </summary>
        [XmlElement("ProjectPath")]
        public string ProjectPath
        {
            get { return m_ProjectPath; }
            set { m_ProjectPath = value; }
        }

        /// <summary>
        /// Status is a bare int whose meanings are not defined here; a default instance has status
        /// 0.
        /// </summary>
        private int m_ProjectStatus;
        /// <summary>
        /// 项目状态
        /// </summary>
        [XmlElement("ProjectStatus")]
        public int ProjectStatus
        {
            get { return m_ProjectStatus; }
            set { m_ProjectStatus = value; }
        }

        /// <summary>
        /// An unset date is written as DateTime.MinValue, not omitted, since DateTime cannot be
        /// null.
        /// </summary>
        private DateTime m_CreateHistoryDate;
        /// <summary>
        /// 记录创建日期
        /// </summary>
        [XmlElement("CreateHistoryDate")]
        public DateTime CreateHistoryDate
        {
            get { return m_CreateHistoryDate; }
            set { m_CreateHistoryDate = value; }
        }

        private string m_CreateUser;
        /// <summary>
        /// 记录创建人员
        /// </summary>
        [XmlElement("CreateUser")]
        public string CreateUser
        {
            get { return m_CreateUser; }
            set { m_CreateUser = value; }
        }
    }
}
