/*
 * Entity Framework row for the ReportManageMapper table that links a node id, a report data id and
 * a report id under a string primary key inherited from EntityBase.
 */
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// The table name is fixed here, so renaming the class leaves the mapped table unchanged.
    /// </summary>
    [Table("ReportManageMapper")]
    public class DbTemplateReportManageMapper:EntityBase<string>
    {
        private string m_NodeId;
        /// <summary>
        /// 节点Id
        /// </summary>
        public string NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        private string m_DataId;
        /// <summary>
        /// 报表数据送Id
        /// </summary>
        public string DataId
        {
            get { return m_DataId; }
            set { m_DataId = value; }
        }

        private string m_ReportId;
        public string ReportId
        {
            get { return m_ReportId; }
            set { m_ReportId = value; }
        }
    }
}
