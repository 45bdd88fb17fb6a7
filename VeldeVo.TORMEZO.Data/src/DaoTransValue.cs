/*
 * Maps the TransValue table, with columns FloorID, ComType, ParmName and ParmValue, to
 * ModelTransValue objects on top of DaoBasic. Lookups, counts, updates and deletes take either one
 * field and value, which become "field=@field", or a dictionary of conditions passed through
 * ComposeCondition. Query results come from a reader or a DataSet, and ToEntity turns them into
 * ModelTransValue lists, filling only the columns present and mapping NULL integers to 0.
 * GetParams supplies the four named parameters shared by Add and Set. Two paging methods read
 * slices with LIMIT and OFFSET.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoTransValue : DaoBasic
    {
        /// <summary>
        /// The helper must be valid before any call, since every query and parameter goes through
        /// _dbHelper; the table name and key are fixed here.
        /// </summary>
        public DaoTransValue(DbHelper dbHelper)
        {
            this._dbHelper = dbHelper;
            this._tableName = "TransValue";
            this._primaryKey = "FloorID";
        }

        public DbParameter[] GetParams(ModelTransValue obj)
        {
            // Builds the four parameters in column order with their DbType; Add and Set depend on
            // these names matching their SQL.
            DbParameter[] parms = new DbParameter[] {
					_dbHelper.GetParam("@FloorID" , DbType.Int32)
					,_dbHelper.GetParam("@ComType" , DbType.Int32)
					,_dbHelper.GetParam("@ParmName" , DbType.String)
					,_dbHelper.GetParam("@ParmValue" , DbType.String)
			};
            parms[0].Value = obj.FloorID;
            parms[1].Value = obj.ComType;
            // A null string is sent as DBNull, so the column stores NULL.
            parms[2].Value = obj.ParmName ?? System.DBNull.Value as object;
            parms[3].Value = obj.ParmValue ?? System.DBNull.Value as object;
            return parms;
        }

        /// <summary>
        /// 查询所有记录
        /// </summary>
        public List<ModelTransValue> Get()
        {
            // Passes "1" as the field name, which gives "where 1=@1" with @1 bound to 1, a
            // condition true for every row.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 按照指定字段查找数据
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">查找值</param>
        public List<ModelTransValue> GetByField(string fieldName, object val)
        {
            // fieldName appears both as the column and, after "@", as the parameter name, so it
            // must be usable in both places.
            string sqlInfo = string.Format("select FloorID, ComType, ParmName, ParmValue from TransValue where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] { _dbHelper.GetParam2(string.Format("@{0}", fieldName), val) };
            // The using block disposes the reader only after ToEntity has copied every row into
            // the list.
            using (DbDataReader dr = ExecuteDataReader(sqlInfo, parms))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 按照FloorID查找数据
        /// </summary>
        /// <param name="val">查找值</param>
        public ModelTransValue GetById(object val)
        {
            List<ModelTransValue> list = GetByField("FloorID", val);
            // Returns the first match, or null when no row has that FloorID.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 按组合条件查找数据
        /// 确定值
        ///"FloorID = 1 AND ComType = 1 AND ParmName = 1 AND ParmValue = 1 "
        /// </summary>
        public List<ModelTransValue> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sbCondi = new StringBuilder();
            List<DbParameter> myParam = new List<DbParameter>();
            string composeCondition = ComposeCondition(conditions, myParam);
            // No space follows "where" because the condition string begins with " 1=1"; with empty
            // conditions every row is returned.
            sbCondi.Append("select FloorID, ComType, ParmName, ParmValue from TransValue where");
            sbCondi.Append(composeCondition);
            // 输入列名或索引的顺序列表并按升序对其排序
            if (sortFields != null)
            {
                // Sorting is appended after the WHERE clause; a null list leaves the order to the
                // database.
                sbCondi.Append(ComposeSort(sortFields));
            }
            using (DbDataReader dr = ExecuteDataReader(sbCondi.ToString(), myParam.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 统计数量
        /// 确定值
        /// </summary>
        public int GetCount(string fieldName, object val)
        {
            Dictionary<string, object> dicInfo = new Dictionary<string, object> {
                { fieldName, val }
            };
            return GetCount(dicInfo);
        }

        /// <summary>
        /// 统计数量
        /// 确定值
        ///"FloorID = 1 AND ComType = 1 AND ParmName = 1 AND ParmValue = 1 "
        /// </summary>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sbCondi = new StringBuilder();
            List<DbParameter> myParam = new List<DbParameter>();
            string composeCondition = ComposeCondition(conditions, myParam);
            // count(1) counts the matching rows; an empty dictionary counts the whole table.
            sbCondi.Append("select count(1) from TransValue where");
            sbCondi.Append(composeCondition);
            object result = ExecuteScalar(sbCondi.ToString(), myParam.ToArray());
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
        /// 数据是否存在指定的ID记录
        /// </summary>
        public bool IsExist(object pId)
        {
            return GetCount("FloorID", pId) > 0;
        }

        /// <summary>
        /// 数据是否存在指定的字段记录
        /// </summary>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 数据是否存在指定条件的记录
        /// 确定值
        ///"FloorID = 1 AND ComType = 1 AND ParmName = 1 AND ParmValue = 1 "
        /// </summary>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public int Set(ModelTransValue obj)
        {
            // FloorID both identifies the row and is set again to the same value; a return of 0
            // means no row had obj.FloorID.
            string sqlInfo = "update TransValue set FloorID=@FloorID , ComType=@ComType , ParmName=@ParmName , ParmValue=@ParmValue where FloorID=@FloorID ";
            return ExecuteNonQuery(sqlInfo, GetParams(obj));
        }

        /// <summary>
        /// 修改记录
        /// "{\"FloorID\": 1,\"ComType\": 1,\"ParmName\": 1,\"ParmValue\": 1 }"
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sbCondi = new StringBuilder();
            List<DbParameter> myParam = new List<DbParameter>();
            // Condition parameters go into myParam before value parameters, and both are sent
            // together in one array.
            string composeCondition = ComposeCondition(conditions, myParam);
            string composeValue = ComposeValue(values, myParam);
            sbCondi.Append("update TransValue set ");
            sbCondi.Append(composeValue);
            // composeCondition starts with " 1=1", so an empty conditions dictionary updates every
            // row.
            sbCondi.Append(" where " + composeCondition);
            return ExecuteNonQuery(sbCondi.ToString(), myParam.ToArray());
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public int Del(string pId)
        {
            // The string id is bound unchanged as the FloorID value.
            return DelByField("FloorID", pId);
        }
        /// <summary>
        /// 按指定字段删除记录
        /// </summary>
        public int DelByField(string fieldName, object val)
        {
            // Returns the number of rows deleted, which is 0 if none matched.
            string sqlInfo = string.Format("delete from TransValue where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] { _dbHelper.GetParam2(string.Format("@{0}", fieldName), val) };
            return ExecuteNonQuery(sqlInfo, parms);
        }

        /// <summary>
        /// 单表删除
        /// "{\"FloorID\": 1,\"ComType\": 1,\"ParmName\": 1,\"ParmValue\": 1 }"
        /// </summary>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sbCondi = new StringBuilder();
            List<DbParameter> myParam = new List<DbParameter>();
            string composeCondition = ComposeCondition(conditions, myParam);
            // An empty conditions dictionary leaves only " 1=1", which deletes every row.
            sbCondi.Append("delete from TransValue where ");
            sbCondi.Append(composeCondition);
            return ExecuteNonQuery(sbCondi.ToString(), myParam.ToArray());
        }

        /// <summary>
        /// 增加实体记录
        /// </summary>
        public int Add(ModelTransValue obj)
        {
            // Column values come from GetParams, so a null ParmName or ParmValue is stored as
            // NULL.
            string sqlInfo = "insert into TransValue(FloorID, ComType, ParmName, ParmValue) values ( @FloorID , @ComType , @ParmName , @ParmValue )";
            return ExecuteNonQuery(sqlInfo, GetParams(obj));
        }
        /// <summary>
        /// 将DataTable 对象填充为 List 集合
        /// </summary>
        public List<ModelTransValue> ToEntity(DataSet ds)
        {
            List<ModelTransValue> list = new List<ModelTransValue>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table, not once per row; a missing
                    // column leaves that property at its ModelTransValue default.
                    bool flgfloorid = dt.Columns.Contains("FloorID");
                    bool flgcomtype = dt.Columns.Contains("ComType");
                    bool flgparmname = dt.Columns.Contains("ParmName");
                    bool flgparmvalue = dt.Columns.Contains("ParmValue");
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelTransValue obj = new ModelTransValue();
                        if (flgfloorid)
                        {
                            // A NULL integer cell becomes 0; other values go through
                            // Convert.ToInt32, which throws on non-numeric text.
                            if (dr["FloorID"] == System.DBNull.Value) obj.FloorID = 0; else obj.FloorID = Convert.ToInt32(dr["FloorID"]);
                        }
                        if (flgcomtype)
                        {
                            if (dr["ComType"] == System.DBNull.Value) obj.ComType = 0; else obj.ComType = Convert.ToInt32(dr["ComType"]);
                        }
                        if (flgparmname)
                        {
                            // Convert.ToString turns DBNull into an empty string, so NULL text
                            // becomes "".
                            obj.ParmName = Convert.ToString(dr["ParmName"]);
                        }
                        if (flgparmvalue)
                        {
                            obj.ParmValue = Convert.ToString(dr["ParmValue"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 将IDataReader 对象填充为 Entity
        /// </summary>
        public List<ModelTransValue> ToEntity(DbDataReader dr)
        {
            List<ModelTransValue> list = new List<ModelTransValue>();
            try
            {
                if (dr != null && dr.HasRows)
                {
                    // Each column is tested once, ignoring case, before reading starts, because
                    // HasRows alone does not tell which columns were selected.
                    bool flgfloorid = IsExistColumn(dr, "FloorID");
                    bool flgcomtype = IsExistColumn(dr, "ComType");
                    bool flgparmname = IsExistColumn(dr, "ParmName");
                    bool flgparmvalue = IsExistColumn(dr, "ParmValue");
                    // Reads forward once; the reader stays open, and the caller's using block
                    // disposes it.
                    while (dr.Read())
                    {
                        ModelTransValue obj = new ModelTransValue();
                        if (flgfloorid)
                        {
                            if (dr["FloorID"] == System.DBNull.Value) obj.FloorID = 0; else obj.FloorID = Convert.ToInt32(dr["FloorID"]);
                        }
                        if (flgcomtype)
                        {
                            if (dr["ComType"] == System.DBNull.Value) obj.ComType = 0; else obj.ComType = Convert.ToInt32(dr["ComType"]);
                        }
                        if (flgparmname)
                        {
                            obj.ParmName = Convert.ToString(dr["ParmName"]);
                        }
                        if (flgparmvalue)
                        {
                            obj.ParmValue = Convert.ToString(dr["ParmValue"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }

        #region 分页数据
        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <param name="limitNum">条目</param>
        /// <param name="offsetNum">偏移值</param>
        public List<ModelTransValue> GetList(int limitNum, int offsetNum)
        {
            // With select *, ToEntity's column checks decide which properties are filled. Limit
            // and offset are integers written into the text, so 20 and 40 return rows 41 to 60 in
            // the database's order.
            string sqlInfo = string.Format("select * from TransValue Limit {0} Offset {1}", limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sqlInfo);
            return ToEntity(ds);
        }
        /// <summary>
        /// 获取过滤后的分页数据
        /// </summary>
        /// <param name="limitNum">条目</param>
        /// <param name="offsetNum">偏移值</param>
        public List<ModelTransValue> GetFilterList(int limitNum, int offsetNum, string text)
        {
            List<DbParameter> myParam = new List<DbParameter>();
            List<string> paramNames = new List<string>();
            // A null text is treated as empty, then split on commas into candidate ComType values.
            string[] items = (text ?? string.Empty).Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Spaces and surrounding single quotes are removed, so "'3'" and " 3 " both become
                // "3"; blank items are skipped.
                string item = items[i].Trim().Trim('\'');
                if (item.Length == 0) continue;
                // The suffix is the item's position in the split array, so skipped blanks leave
                // gaps: "3,,5" gives @ComType0 and @ComType2.
                string paramName = "@ComType" + i;
                paramNames.Add(paramName);
                int comType;
                // Numeric items are bound as int and all others as their text, so ComType is
                // compared against numbers where possible.
                myParam.Add(_dbHelper.GetParam2(paramName, int.TryParse(item, out comType) ? (object)comType : item));
            }
            string sqlInfo = "select * from TransValue where ComType not in ({0}) ";
            sqlInfo += "Order by FloorId ASC limit {1} offset {2}";
            // The parameter names fill the NOT IN list, followed by limit and offset. Rows are
            // ordered by FloorId ascending before paging, so text "1,2" with 10 and 0 gives
            // "ComType not in (@ComType0, @ComType1) Order by FloorId ASC limit 10 offset 0".
            sqlInfo = string.Format(sqlInfo, string.Join(", ", paramNames.ToArray()), limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sqlInfo, myParam.ToArray());
            return ToEntity(ds);
        }
        #endregion
    }
}
