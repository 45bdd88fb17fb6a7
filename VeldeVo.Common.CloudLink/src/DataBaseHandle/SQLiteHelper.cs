using System.Data;
using System.Data.SQLite;

namespace VeldeVo.Common.CloudLink.DataBaseHandle
{
    /// <summary>
    /// 在调用方打开的连接上执行语句（用调用方给的命令对象，事务也由调用方管理）
    /// </summary>
    public class SQLiteHelper
    {
        private readonly SQLiteCommand command;

        public SQLiteHelper(SQLiteCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// 把另一个数据库文件以alias附加到当前连接
        /// </summary>
        public void AttachDatabase(string dataSource, string alias)
        {
            command.CommandText = "ATTACH DATABASE @file AS " + alias;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@file", dataSource);
            command.ExecuteNonQuery();
            command.Parameters.Clear();
        }

        /// <summary>
        /// 执行语句并返回结果行（不返回行的语句得到空表）
        /// </summary>
        public DataTable Select(string sql)
        {
            command.CommandText = sql;
            DataTable table = new DataTable();
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
            {
                adapter.Fill(table);
            }
            return table;
        }
    }
}
