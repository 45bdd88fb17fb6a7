using System;
using System.Data.SQLite;

namespace VeldeVo.ImportExport.Data.Data
{
    /// <summary>
    /// 一条 SQL：查询用 UpdateRecord 执行后逐行 TableNextRow 读取；增删改先按 ? 的次序 Bind 参数，再 Update 执行
    /// </summary>
    public class CSQLTableCtrl : IDisposable
    {
        private readonly SQLiteCommand command;
        private SQLiteDataReader reader;

        internal CSQLTableCtrl(SQLiteConnection connection, string sql)
        {
            command = new SQLiteCommand(sql, connection);
        }

        public void BindAsInterger(string fieldName, int value) { command.Parameters.Add(new SQLiteParameter(fieldName, value)); }
        public void BindAsDouble(string fieldName, double value) { command.Parameters.Add(new SQLiteParameter(fieldName, value)); }
        public void BindAsString(string fieldName, string value) { command.Parameters.Add(new SQLiteParameter(fieldName, value)); }

        /// <summary>
        /// 执行增删改，成功返回 true
        /// </summary>
        public bool Update()
        {
            try
            {
                command.ExecuteNonQuery();
                return true;
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// 执行查询，游标停在第一行之前
        /// </summary>
        public bool UpdateRecord()
        {
            if (reader != null)
            {
                reader.Dispose();
            }
            reader = command.ExecuteReader();
            return true;
        }

        public bool TableNextRow()
        {
            return reader != null && reader.Read();
        }

        /// <summary>
        /// 当前行的字段值；没有该字段或值为空时保持 value 不变并返回 false
        /// </summary>
        private bool TryGet(string fieldName, out object value)
        {
            value = null;
            int ordinal;
            try
            {
                ordinal = reader.GetOrdinal(fieldName);
            }
            catch (IndexOutOfRangeException)
            {
                return false;
            }
            if (ordinal < 0 || reader.IsDBNull(ordinal))
            {
                return false;
            }
            value = reader.GetValue(ordinal);
            return true;
        }

        public bool GetAsString(string fieldName, ref string value)
        {
            object v;
            if (!TryGet(fieldName, out v)) return false;
            value = Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        public bool GetAsInteger(string fieldName, ref int value)
        {
            object v;
            if (!TryGet(fieldName, out v)) return false;
            value = Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        public bool GetAsFloat(string fieldName, ref double value)
        {
            object v;
            if (!TryGet(fieldName, out v)) return false;
            value = Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
            command.Dispose();
        }
    }
}
