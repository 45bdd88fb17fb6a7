/*
 * Data row for one detection-item attribute read from a summary cell, returned sorted by Id from
 * ReadCellData. Every property is a plain getter and setter over its backing field, with no
 * validation or conversion. Every value except Id stays a string exactly as it was set.
 */
namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 检测项属性单元格读取数据
    /// </summary>
    public class SummaryParSubentryModel
    {
        /// <summary>
        /// Id is the only numeric field and is the sort key used when lists of these rows are
        /// returned.
        /// </summary>
        private int id;
        private string insideName;
        private string capacity;
        private string region;
        private string inspect;
        private string result;

        /// <summary>
        /// 检测项属性Id
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 隧道内部名称
        /// </summary>
        public string InsideName
        {
            get { return insideName; }
            set { insideName = value; }
        }

        /// <summary>
        /// 通车里程
        /// </summary>
        public string Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }

        /// <summary>
        /// 评定区间
        /// </summary>
        public string Region
        {
            get { return region; }
            set { region = value; }
        }


        /// <summary>
        /// 检查隧道数量
        /// </summary>
        public string Inspect
        {
            // Inspect is a count stored as text, so any arithmetic or comparison needs parsing
            // first.
            get { return inspect; }
            set { inspect = value; }
        }

        /// <summary>
        /// 安全判断结果（基本完好，较好，较差...）
        /// </summary>
        public string Result
        {
            // The result is kept as its text label, not as a code or score.
            get { return result; }
            set { result = value; }
        }
    }
}
