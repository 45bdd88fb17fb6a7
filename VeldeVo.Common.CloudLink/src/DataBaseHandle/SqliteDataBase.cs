namespace VeldeVo.Common.CloudLink.DataBaseHandle
{
    /// <summary>
    /// 一个SQLite数据库文件的服务基类
    /// </summary>
    public class SqliteDataBase
    {
        /// <summary>
        /// 连接串
        /// </summary>
        protected string ConnetStr { get; private set; }

        public SqliteDataBase(string dataSourceStr)
        {
            ConnetStr = "Data Source=" + dataSourceStr;
        }

        /// <summary>
        /// 删除表（不存在时不做什么）
        /// </summary>
        protected void DropTable(SQLiteHelper helper, string table)
        {
            helper.Select("DROP TABLE IF EXISTS " + table);
        }
    }
}
