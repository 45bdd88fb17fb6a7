/*
 * XML-serializable record of one project backup: which project, where the project and its backup
 * live, the backup name, when it was made and whether the system created it automatically. Each
 * property is written by XmlSerializer as an element of the same name, and ProjectBackupList
 * gathers these records under one root.
 */
using System;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    [Serializable]
    public class ProjectBackupInfo:BaseSerializableInfo
    {
        private string m_ProjectId;
        /// <summary>
        /// 项目Id
        /// </summary>
        [XmlElement("ProjectId")]
        public string ProjectId
        {
            get { return m_ProjectId; }
            set { m_ProjectId = value; }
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
        /// ProjectBackupPath and ProjectPath are independent strings; nothing here checks or
        /// combines them.
        /// </summary>
        private string m_ProjectBackupPath;
        /// <summary>
        /// 备份路径
        /// </summary>
        [XmlElement("ProjectBackupPath")]
        public string ProjectBackupPath
        {
            get { return m_ProjectBackupPath; }
            set { m_ProjectBackupPath = value; }
        }

        private string m_ProjectBackupName;
        /// <summary>
        /// 项目备份名称
        /// </summary>
        [XmlElement("ProjectBackupName")]
        public string ProjectBackupName
        {
            get { return m_ProjectBackupName; }
            set { m_ProjectBackupName = value; }
        }

        /// <summary>
        /// DateTime cannot be null, so an unset CreateDate is still written, as DateTime.MinValue,
        /// instead of being omitted.
        /// </summary>
        private DateTime m_CreateDate;
        /// <summary>
        /// 项目备份时间
        /// </summary>
        [XmlElement("CreateDate")]
        public DateTime CreateDate
        {
            get { return m_CreateDate; }
            set { m_CreateDate = value; }
        }

        /// <summary>
        /// Defaults to false, so a backup counts as not system-created unless this is set.
        /// </summary>
        private bool m_IsSystemAutoCreate;
        /// <summary>
        /// 是否是系统自动创建
        /// </summary>
        [XmlElement("IsSystemAutoCreate")]
        public bool IsSystemAutoCreate
        {
            get { return m_IsSystemAutoCreate; }
            set { m_IsSystemAutoCreate = value; }
        }
    }
}
