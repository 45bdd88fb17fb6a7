using System.Data.SQLite;
using System.Linq;

namespace VeldeVo.ImportExport.Data.Data
{
    /// <summary>
    /// 数据表：表名、字段与新增的行；DoUpdataSql 把新增的行写入所连接的数据库
    /// </summary>
    public class CSQLDataSet : CPMDataSet_CellBase
    {
        protected CBimConnectOpr connectOpr;

        public string TableName { get; set; }

        public void SetConnectOpr(CBimConnectOpr opr)
        {
            connectOpr = opr;
        }

        /// <summary>
        /// 建表语句
        /// </summary>
        public string GetCreateSql()
        {
            var columns = fieldNames.Select((name, i) => name + " " + SqlType(fieldTypes[i]) + (i == pkFieldIndex ? " primary key" : ""));
            return "create table " + TableName + " (" + string.Join(", ", columns) + ")";
        }

        private static string SqlType(FieldType type)
        {
            switch (type)
            {
                case FieldType.eFT_Int: return "integer";
                case FieldType.eFT_Double: return "double";
                default: return "text";
            }
        }

        /// <summary>
        /// 新增的行一次写入（一个事务），写完后清空；全部写入返回 true
        /// </summary>
        public bool DoUpdataSql()
        {
            if (connectOpr == null || connectOpr.Connection == null)
            {
                return false;
            }
            string sql = "insert into " + TableName + " (" + string.Join(",", fieldNames) + ") values (" + string.Join(",", fieldNames.Select(f => "?")) + ")";
            using (SQLiteTransaction tran = connectOpr.Connection.BeginTransaction())
            {
                try
                {
                    foreach (object[] row in rows)
                    {
                        using (var cmd = new SQLiteCommand(sql, connectOpr.Connection, tran))
                        {
                            for (int i = 0; i < fieldNames.Count; i++)
                            {
                                cmd.Parameters.Add(new SQLiteParameter(fieldNames[i], row[i]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                }
                catch (SQLiteException)
                {
                    tran.Rollback();
                    return false;
                }
            }
            rows.Clear();
            return true;
        }
    }
}
