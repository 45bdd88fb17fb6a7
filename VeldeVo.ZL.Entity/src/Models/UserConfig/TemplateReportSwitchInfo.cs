/*
 * Plain model naming one table report within a template pack by pack id, report id and display
 * name; it carries no serialization attributes and no logic.
 */
namespace VeldeVo.ZL.Entity.Models.UserConfig
{
    public class TemplateReportSwitchInfo
    {
        private string m_PackGuid;
        /// <summary>
        /// 表格模板包Id
        /// </summary>
        public string PackGuid
        {
            get { return m_PackGuid; }
            set { m_PackGuid = value; }
        }

        /// <summary>
        /// The report id is paired with PackGuid only by being on the same object; nothing here
        /// checks that the report belongs to that pack.
        /// </summary>
        private string m_ReportId;
        /// <summary>
        /// 表格Id
        /// </summary>
        public string ReportId
        {
            get { return m_ReportId; }
            set { m_ReportId = value; }
        }

        private string m_ReportName;
        /// <summary>
        /// 表格名称
        /// </summary>
        public string ReportName
        {
            get { return m_ReportName; }
            set { m_ReportName = value; }
        }
    }
}
