using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Dynamic;
using System.Text;


namespace VeldeVo.TORMEZO.Data
{
    public abstract class DaoBasic
    {
        #region 字段
        /// <summary>
        /// DbHelper对象.
        /// </summary>
        protected DbHelper _dbHelper;

        /// <summary>
        /// DbTransaction对象.
        /// </summary>
        protected DbTransaction _dbTrans;

        /// <summary>
        /// DbConnection对象.
        /// </summary>
        protected DbConnection _dbConn;

        /// <summary>
        /// 表名
        /// </summary>
        protected string _tableName;
        /// <summary>
        /// 表主键
        /// </summary>
        protected string _primaryKey;
        /// <summary>
        /// 是否开启事物.
        /// </summary>
        protected bool _isTransaction = false;

        /// <summary>
        /// 是否共享连接
        /// </summary>
        protected bool _isShareConnection = false;
        #endregion

        #region 属性
        /// <summary>
        /// 获取_DbTrans 属性设置.
        /// </summary>
        public DbTransaction DbTrans
        {
            get { return _dbTrans; }
            // Assigning a transaction also raises _isTransaction. The Execute methods check that
            // flag before the shared connection, so a set transaction takes precedence; nothing in
            // this class lowers the flag again.
            set { _dbTrans = value; _isTransaction = true; }
        }

        /// <summary>
        /// 获取_DbConn 属性设置.
        /// </summary>
        public DbConnection DbConnection
        {
            get { return _dbConn; }
            // Raises _isShareConnection so later calls run on this connection rather than one the
            // helper opens itself, unless a transaction is also set.
            set { _dbConn = value; _isShareConnection = true; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 组合条件SQL语句
        /// </summary>
        /// <param name="conditions">添加条件值</param>
        /// <param name="myParam">DbParameter可添加项</param>
        protected string ComposeCondition(Dictionary<string, object> conditions, List<DbParameter> myParam)
        {
            StringBuilder result = new StringBuilder();
            // Starting with the tautology lets callers append the result straight after "where"
            // even when conditions is empty, and gives every key the same " and" prefix; for
            // {FloorID: 3, ComType: 1} the result is " 1=1 and FloorID=@FloorID and
            // ComType=@ComType".
            result.Append(" 1=1");
            foreach (KeyValuePair<string, object> item in conditions)
            {
                result.Append(string.Format(
                " and {0}=@{1}"
                , item.Key, item.Key));
                // Each key gets a parameter named "@" plus the key, appended to the caller's list,
                // so the SQL text and the parameter list stay in step.
                myParam.Add(_dbHelper.GetParam2(string.Format("@{0}", item.Key), item.Value));
            }
            return result.ToString();
        }

        protected string ComposeValue(Dictionary<string, object> conditions, List<DbParameter> myParam)
        {
            StringBuilder result = new StringBuilder();
            foreach (KeyValuePair<string, object> item in conditions)
            {
                result.Append(string.Format(" {0}=@{1},", item.Key, item.Key));
                myParam.Add(_dbHelper.GetParam2(string.Format("@{0}", item.Key), item.Value));
            }
            string strwhere = result.ToString();
            // Drops the trailing comma, so {ParmName, ParmValue} gives " ParmName=@ParmName,
            // ParmValue=@ParmValue". An empty dictionary leaves an empty string, and Substring
            // with length -1 throws ArgumentOutOfRangeException, so at least one value is
            // required.
            return strwhere.Substring(0, strwhere.Length - 1);
        }

        /// <summary>
        /// 生成排序语句
        /// </summary>
        /// <param name="sortFields">排序字段集合</param>
        protected string ComposeSort(List<string> sortFields)
        {
            // Fields are joined as given, so each entry may carry its own direction; ["FloorID",
            // "ComType desc"] gives " order by FloorID, ComType desc".
            return " order by " + string.Join(", ", sortFields.ToArray());
        }

        /// <summary>
        /// 判断结果集中是否存在某列
        /// </summary>
        /// <param name="dr">结果集</param>
        /// <param name="columnName">指定列名</param>
        protected bool IsExistColumn(DbDataReader dr, string columnName)
        {
            int fieldCount = dr.FieldCount;
            for (int i = 0; i < fieldCount; i++)
            {
                string tmpStr = dr.GetName(i);
                // Both names are lowercased, so the match ignores case; the scan returns at the
                // first matching column.
                if (tmpStr.ToLower().Equals(columnName.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 搜索
        /// </summary>
        public DataSet ExecuteDataSet(string cmdText, params DbParameter[] commandParameters)
        {
            // Picks the execution context in a fixed order: the assigned transaction, then the
            // shared connection, then a connection the helper manages. ExecuteDataReader,
            // ExecuteNonQuery and ExecuteScalar use the same order.
            if (_isTransaction)
            {
                return _dbHelper.ExecuteDataSet(_dbTrans, CommandType.Text, cmdText, commandParameters);
            }
            else if (_isShareConnection)
            {
                return _dbHelper.ExecuteDataSet(_dbConn, CommandType.Text, cmdText, commandParameters);
            }
            else
            {
                return _dbHelper.ExecuteDataSet(CommandType.Text, cmdText, commandParameters);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        public DbDataReader ExecuteDataReader(string cmdText, params DbParameter[] commandParameters)
        {
            if (_isTransaction)
            {
                return _dbHelper.ExecuteReader(_dbTrans, CommandType.Text, cmdText, commandParameters);
            }
            else if (_isShareConnection)
            {
                return _dbHelper.ExecuteReader(_dbConn, CommandType.Text, cmdText, commandParameters);
            }
            else
            {
                return _dbHelper.ExecuteReader(CommandType.Text, cmdText, commandParameters);
            }
        }

        /// <summary>
        /// 执行
        /// </summary>
        public int ExecuteNonQuery(string cmdText, params DbParameter[] commandParameters)
        {
            if (_isTransaction)
            {
                return _dbHelper.ExecuteNonQuery(_dbTrans, CommandType.Text, cmdText, commandParameters);
            }
            else if (_isShareConnection)
            {
                return _dbHelper.ExecuteNonQuery(_dbConn, CommandType.Text, cmdText, commandParameters);
            }
            else
            {
                return _dbHelper.ExecuteNonQuery(CommandType.Text, cmdText, null, commandParameters);
            }
        }

        /// <summary>
        /// 返回首行首列
        /// </summary>
        public object ExecuteScalar(string cmdText, params DbParameter[] commandParameters)
        {
            if (_isTransaction)
            {
                return _dbHelper.ExecuteScalar(_dbTrans, CommandType.Text, cmdText, commandParameters);
            }
            else if (_isShareConnection)
            {
                return _dbHelper.ExecuteScalar(_dbConn, CommandType.Text, cmdText, commandParameters);
            }
            else
            {
                return _dbHelper.ExecuteScalar(CommandType.Text, cmdText, commandParameters);
            }
        }

        /// <summary>
        /// 返回值(Int32)
        /// </summary>
        public int ExecuteIntScalar(string cmdText, params DbParameter[] commandParameters)
        {
            // Goes through ExecuteScalar, so the same transaction or shared-connection routing
            // applies; an empty result or a NULL cell yields 0 instead of a conversion error.
            object result = ExecuteScalar(cmdText, commandParameters);
            if (result == null || (result is System.DBNull))
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// 返回值(String类型)
        /// </summary>
        public String ExecuteStringScalar(string cmdText, params DbParameter[] commandParameters)
        {
            // Null and DBNull both become string.Empty, so callers cannot tell a NULL cell from an
            // empty result set.
            object result = ExecuteScalar(cmdText, commandParameters);
            if (result == null || (result is System.DBNull))
            {
                return string.Empty;
            }
            else
            {
                return Convert.ToString(result);
            }
        }
        /// <summary>
        /// 生成表主键
        /// </summary>
        public string GetTablePrimaryKey()
        {
            // Multiplies one plus each of the 16 bytes of a new Guid into i; adding one keeps a
            // zero byte from turning the whole product into 0.
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
            {
                i *= (b + 1);
            }
            // The current tick count is subtracted and the difference is formatted as lowercase
            // hexadecimal, so the key text depends on both the Guid and the clock.
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }
        /// <summary>
        /// 获取最大值
        /// </summary>
        public int GetMaxNum(string filedName, string tableName)
        {
            // Field and table names go into the SQL text itself rather than into parameters. An
            // empty table makes max return NULL, which is returned as 0.
            string sqlInfo = string.Format("select max({0}) from {1}",filedName,tableName);
            object result = ExecuteScalar(sqlInfo);
            if (result == null || (result is System.DBNull))
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(result);
            }
        }
        /// <summary>
        /// 清空数据
        /// </summary>
        public void EmptyData()
        {
            // Deletes every row of the table named in _tableName, with no WHERE clause, through
            // the usual transaction or connection routing.
            string sqlInfo = string.Format("Delete  From '{0}'", _tableName);
            ExecuteNonQuery(sqlInfo);
        }
        /// <summary>
        /// 获取当前字段最大值，从0开始的
        /// </summary>
        public int GetMaxNum(string fieldName)
        {
            string sqlInfo = string.Format("select max({0}) from {1}", fieldName, _tableName);
            // Works like the two-argument overload but on _tableName and through ExecuteIntScalar,
            // so an empty table or an all-NULL column gives 0.
            return ExecuteIntScalar(sqlInfo, null);
        }

        /// <summary>
        /// 将DataTable 对象填充为 动态ExpandoObject 集合
        /// </summary>
        protected List<dynamic> ToDynamicEntity(DataSet ds)
        {
            List<dynamic> list = new List<dynamic>();
            // Only the first table of the DataSet is read; an empty DataSet or an empty table
            // yields an empty list.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dynamic obj = new ExpandoObject();
                        // The IDictionary view of the ExpandoObject lets members be added by
                        // column name at run time, so row.FloorID later resolves to the value
                        // stored under "FloorID".
                        var temp = obj as IDictionary<string, object>;

                        foreach (DataColumn item in dt.Columns)
                        {
                            string colType = item.DataType.Name;
                            SetFieldValue(colType, item.ColumnName, dr[item.ColumnName], temp);
                        }
                        list.Add(obj);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 将IDataReader 对象填充为 动态ExpandoObject 集合
        /// </summary>
        protected List<dynamic> ToDynamicEntity(DbDataReader dr)
        {
            List<dynamic> list = new List<dynamic>();
            // A null reader, or one with no rows, gives an empty list; the reader is read to the
            // end and left for the caller to dispose.
            if (dr != null && dr.HasRows)
            {
                while (dr.Read())
                {
                    dynamic obj = new ExpandoObject();
                    var temp = obj as IDictionary<string, object>;

                    for (int j = 0; j < dr.FieldCount; j++)
                    {
                        // GetFieldType may return null; the null-conditional then leaves colType
                        // null, and SetFieldValue falls to its default branch.
                        string colType = dr.GetFieldType(j)?.Name;
                        string colName = dr.GetName(j);
                        // The value is fetched by name. If a result has two columns with the same
                        // name, adding the second to the ExpandoObject throws ArgumentException
                        // because the key already exists.
                        SetFieldValue(colType, colName, dr[colName], temp);
                    }
                    list.Add(obj);
                }
            }
            return list;
        }

        /// <summary>
        /// 设置动态ExpandoObject中的字段值
        /// </summary>
        private static void SetFieldValue(string colType, string colName, object colValue, IDictionary<string, object> dicMembers)
        {
            // Chooses a substitute for DBNull from the CLR type name of the column. Non-null
            // values pass through unchanged, except Decimal and Double, which are converted.
            switch (colType)
            {
                case "Int32":
                case "Int64":
                case "Int16":
                case "Byte":
                    // Non-null integers keep their boxed type, but NULL becomes a boxed Int32 0,
                    // so an Int64 column can yield members of two different types.
                    dicMembers.Add(colName, (colValue == DBNull.Value) ? 0 : colValue);
                    break;
                case "Decimal":
                    // Convert.ToDecimal accepts any numeric value the provider returns; NULL
                    // becomes 0m.
                    Decimal iDecimal = (colValue == DBNull.Value) ? 0 : Convert.ToDecimal(colValue);
                    dicMembers.Add(colName, iDecimal);
                    break;
                case "Double":
                    Double iDouble = (colValue == DBNull.Value) ? 0 : Convert.ToDouble(colValue);
                    dicMembers.Add(colName, iDouble);
                    break;
                case "String":
                    // NULL text becomes string.Empty, so empty and missing strings look the same
                    // to callers.
                    dicMembers.Add(colName, (colValue == DBNull.Value) ? string.Empty : colValue);
                    break;
                case "Boolean":
                    dicMembers.Add(colName, (colValue == DBNull.Value) ? false : colValue);
                    break;
                default:
                    // All other types, such as DateTime or byte arrays, keep null for NULL.
                    dicMembers.Add(colName, (colValue == DBNull.Value) ? null : colValue);
                    break;
            }
        }
        #endregion

        #region SQLITE 优化设置
        /// <summary>
        /// OFF，关闭磁盘同步并增大工作速度。
        /// 如果计算机突然断电或崩溃，数据库文件会发生损坏。
        /// </summary>
        public void SetSynchronous(DBSynchronous dbSynchronous)
        {
            string sqlInfo = string.Format("PRAGMA synchronous =  {0}", dbSynchronous);
            ExecuteScalar(sqlInfo);
        }
        /// <summary>
        /// 后台控制着数据库内容页面的大小此缓存是持久的，只要数据库在开启状态
        /// 自动调整数目：标准情况为默认2000（512字节页数）
        /// 页大小1024  默认10000
        /// </summary>
        public void SetCacheSize(DBCacheSize dbCacheSize)
        {
            // The enum is cast to int, so its numeric value rather than its name becomes the cache
            // size; the statement runs through the same routing as all others.
            string sqlInfo = string.Format("PRAGMA cache_size  =  {0}", (int)dbCacheSize);
            ExecuteScalar(sqlInfo);
        }
        #endregion
    }
}
