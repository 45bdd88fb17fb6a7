using System.Data.SQLite;
using System.IO;

namespace VeldeVo.ImportExport.Data.Data
{
    /// <summary>
    /// 模型数据库（pbim，SQLite）的连接
    /// </summary>
    public class CBimConnectOpr
    {
        public SQLiteConnection Connection { get; private set; }

        /// <summary>
        /// 连接已有的模型文件，bWrite 为假时只读；再次连接时先关闭前一个。文件不存在或打不开时返回 false
        /// </summary>
        public bool ConnectDb(bool bWrite, string sPath)
        {
            Close();
            if (string.IsNullOrEmpty(sPath) || !File.Exists(sPath))
            {
                return false;
            }
            var builder = new SQLiteConnectionStringBuilder { DataSource = sPath, ReadOnly = !bWrite };
            var connection = new SQLiteConnection(builder.ConnectionString);
            try
            {
                connection.Open();
                using (var cmd = new SQLiteCommand("select count(*) from sqlite_master", connection))
                {
                    cmd.ExecuteScalar();
                }
            }
            catch (SQLiteException)
            {
                connection.Dispose();
                return false;
            }
            Connection = connection;
            return true;
        }

        /// <summary>
        /// 新建（清空）模型文件并连接
        /// </summary>
        public bool CreateDb(string sPath)
        {
            Close();
            if (File.Exists(sPath))
            {
                File.Delete(sPath);
            }
            SQLiteConnection.CreateFile(sPath);
            return ConnectDb(true, sPath);
        }

        public void Close()
        {
            if (Connection != null)
            {
                Connection.Dispose();
                Connection = null;
            }
        }

        public bool IsTableExsit(string sTableName)
        {
            if (Connection == null)
            {
                return false;
            }
            using (var cmd = new SQLiteCommand("select count(*) from sqlite_master where type='table' and name=?", Connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("name", sTableName));
                return System.Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        public bool DoCreateSQLTable(CSQLDataSet dataSet)
        {
            if (Connection == null)
            {
                return false;
            }
            try
            {
                using (var cmd = new SQLiteCommand(dataSet.GetCreateSql(), Connection))
                {
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 为这条 SQL 建立操作对象；没有连接或语句不成立（如表不存在）时给 null
        /// </summary>
        public bool GetSQLTableCtrl(string sSql, ref CSQLTableCtrl tableCtrl)
        {
            tableCtrl = null;
            if (Connection == null)
            {
                return false;
            }
            try
            {
                // explain compiles the statement without running it; its ? placeholders get empty values
                using (var check = new SQLiteCommand("explain " + sSql, Connection))
                {
                    for (int i = sSql.Split('?').Length - 1; i > 0; i--)
                    {
                        check.Parameters.Add(new SQLiteParameter());
                    }
                    using (check.ExecuteReader())
                    {
                    }
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
            tableCtrl = new CSQLTableCtrl(Connection, sSql);
            return true;
        }
    }
}
