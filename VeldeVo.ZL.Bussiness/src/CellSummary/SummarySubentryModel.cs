/*
 * Data row for one tunnel's distribution summary, returned sorted by Id from
 * ReadCellData.GetSubentryModelList. Properties are plain accessors over backing fields, with no
 * validation or conversion.
 */
namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 隧道数据分布单元格读取数据——单个节点
    /// </summary>
    public class SummarySubentryModel
    {
        /// <summary>
        /// Id drives the ordering of returned lists, and rows with the same Id keep the order the
        /// reader produced.
        /// </summary>
        private int id;
        private string subSectionName;
        private string subentryName;
        /// <summary>
        /// parSubentryCount and inspect are counts held as strings, so callers must parse them
        /// before comparing or adding them.
        /// </summary>
        private string parSubentryCount;
        private string inspect;
        private string result;

        /// <summary>
        /// 隧道分布数据Id
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 亚段名称
        /// </summary>
        public string SubSectionName
        {
            get { return subSectionName; }
            set { subSectionName = value; }
        }


        /// <summary>
        /// 隧道名称
        /// </summary>
        public string SubentryName
        {
            get { return subentryName; }
            set { subentryName = value; }
        }

        /// <summary>
        /// 检测项属性数量
        /// </summary>
        public string ParSubentryCount
        {
            get { return parSubentryCount; }
            set { parSubentryCount = value; }
        }

        /// <summary>
        /// 应检数量
        /// </summary>
        public string Inspect
        {
            get { return inspect; }
            set { inspect = value; }
        }

        /// <summary>
        /// 安全判断结果（基本完好，较好，较差...）
        /// </summary>
        public string Result
        {
            // The safety judgement is stored as its text label, not as a code or numeric grade.
            get { return result; }
            set { result = value; }
        }
    }
}
