/*
 * XML root ProjectBackupList holding ProjectBackupInfo records, each written as a
 * ProjectBackupInfo element inside a ProjectBackupInfoList element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    [Serializable]
    [XmlRoot("ProjectBackupList")]
    public class ProjectBackupList: BaseSerializableInfo
    {
        /// <summary>
        /// Null until assigned; a new instance holds no list at all.
        /// </summary>
        private List<ProjectBackupInfo> m_ProjectBackupInfoList;
        /// <summary>
        /// 项目备份信息对象集合
        /// </summary>
        [XmlArray("ProjectBackupInfoList")]
        [XmlArrayItem("ProjectBackupInfo")]
        public List<ProjectBackupInfo> ProjectBackupInfoList
        {
            get { return m_ProjectBackupInfoList; }
            set { m_ProjectBackupInfoList = value; }
        }
    }
}
