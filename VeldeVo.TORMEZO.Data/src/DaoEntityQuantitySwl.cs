/*
 * Maps rows of the EntityQuantitySwl table, which has thirteen columns keyed by ComID, to and from
 * ModelEntityQuantitySwl objects. It builds SQL here and runs it through helpers inherited from
 * DaoBasic. It has the same single-field, dictionary, count, update, delete and insert operations
 * as the other DAO in this document. It adds paging and grouping queries: GetList and GetFlagList
 * read pages with LIMIT/OFFSET, and a "comid|handle" key returned by GetFlagList can be passed
 * back to GetList(string) to fetch that pair's rows. GetEntityQuantitySwl sums quantities per item
 * group. Every read ends in one of the two ToEntity overloads, chosen by whether the query returns
 * a DataSet or a reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// EntityQuantitySwl [EntityQuantitySwl]Dao类
    /// </summary>
    public class DaoEntityQuantitySwl : DaoBasic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbHelper">DbHelper</param>
        public DaoEntityQuantitySwl(DbHelper dbHelper)
        {
            // The table name and key set here fill DaoBasic fields; the SQL below still names
            // EntityQuantitySwl and ComID directly.
            _dbHelper = dbHelper;
            _tableName = "EntityQuantitySwl";
            _primaryKey = "ComID";
        }

        public DbParameter[] GetParams(ModelEntityQuantitySwl obj)
        {
            DbParameter[] ps = {
                _dbHelper.GetParam("@ComID", DbType.Int32),
                _dbHelper.GetParam("@Handle", DbType.String),
                _dbHelper.GetParam("@CalItemID", DbType.String),
                _dbHelper.GetParam("@CalItemName", DbType.String),
                _dbHelper.GetParam("@Positions", DbType.String),
                _dbHelper.GetParam("@QddeID", DbType.String),
                _dbHelper.GetParam("@QddeName", DbType.String),
                _dbHelper.GetParam("@Unit", DbType.String),
                _dbHelper.GetParam("@Quantity", DbType.String),
                _dbHelper.GetParam("@MainMode", DbType.Int32),
                _dbHelper.GetParam("@WorkSeg", DbType.String),
                _dbHelper.GetParam("@xmtz", DbType.String),
                _dbHelper.GetParam("@FamilyName", DbType.String)};
            // ComID and MainMode are ints and always carry a value; every string, Quantity
            // included, becomes DBNull when null so that column is stored as NULL.
            ps[0].Value = obj.ComID;
            ps[1].Value = obj.Handle ?? (object)DBNull.Value;
            ps[2].Value = obj.CalItemID ?? (object)DBNull.Value;
            ps[3].Value = obj.CalItemName ?? (object)DBNull.Value;
            ps[4].Value = obj.Positions ?? (object)DBNull.Value;
            ps[5].Value = obj.QddeID ?? (object)DBNull.Value;
            ps[6].Value = obj.QddeName ?? (object)DBNull.Value;
            ps[7].Value = obj.Unit ?? (object)DBNull.Value;
            ps[8].Value = obj.Quantity ?? (object)DBNull.Value;
            ps[9].Value = obj.MainMode;
            ps[10].Value = obj.WorkSeg ?? (object)DBNull.Value;
            ps[11].Value = obj.xmtz ?? (object)DBNull.Value;
            ps[12].Value = obj.FamilyName ?? (object)DBNull.Value;
            return ps;
        }

        /// <summary>
        /// Only ASCII letters, digits and underscores are accepted, because the name is pasted into
        /// the SQL text; null or an empty name throws ArgumentException.
        /// </summary>
        private static void CheckFieldName(string fieldName)
        {
            if (fieldName == null || !Regex.IsMatch(fieldName, "^[A-Za-z0-9_]+$"))
            {
                throw new ArgumentException("Invalid field name", "fieldName");
            }
        }

        #region 简易查询方法
        /// <summary>
        /// 获取全部
        /// </summary>
        /// <returns>List ModelEntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> Get()
        {
            // "1" is a valid name under CheckFieldName, and "where 1=@1" with @1 = 1 holds for
            // every row, so all rows are returned.
            return this.GetByField("1", 1);
        }

        /// <summary>
        /// 根据字段查询
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        /// <returns>List EntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> GetByField(string fieldName, Object val)
        {
            CheckFieldName(fieldName);
            // The column list is fixed, so every ToEntity presence check is true for these
            // results; only the WHERE column varies, for example "where Handle=@Handle".
            string sql = string.Format(@"select ComID, Handle, CalItemID, CalItemName, Positions, QddeID, QddeName, Unit, Quantity, MainMode, WorkSeg, xmtz, FamilyName from EntityQuantitySwl where {0}=@{0}",fieldName);
            DbParameter[] ps = { _dbHelper.GetParam2("@" + fieldName, val) };
            // ToEntity reads all rows before the using block disposes the reader.
            using (DbDataReader dr = ExecuteDataReader(sql, ps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 根据主键查询
        /// </summary>
        /// <param name="val">val</param> 
        /// <returns>List EntityQuantitySwl</returns>
        public ModelEntityQuantitySwl GetById(Object val)
        {
            // Returns the first row with that ComID, or null when none exists.
            List<ModelEntityQuantitySwl> lst = this.GetByField("ComID", val);
            return lst.Count > 0 ? lst[0] : null;
        }

        /// <summary>
        /// 根据 查询
        /// </summary>
        /// <param name="conditions">conditions</param> 
        /// <param name="sortFields">sortFields</param> 
        /// <returns>List EntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            // ComposeCondition adds the parameters it needs to ps before the SQL text is
            // assembled; its text follows "where" with no separator added here.
            var condition = this.ComposeCondition(conditions, ps);
            sb.Append("select ComID, Handle, CalItemID, CalItemName, Positions, QddeID, QddeName, Unit, Quantity, MainMode, WorkSeg, xmtz, FamilyName from EntityQuantitySwl where");
            sb.Append(condition);
            // A null sortFields leaves the query without any ORDER BY.
            if (sortFields != null)
            {
                sb.Append(this.ComposeSort(sortFields));
            }
            using (DbDataReader dr = ExecuteDataReader(sb.ToString(), ps.ToArray()))
            {
                return ToEntity(dr);
            }
        }
        #endregion

        #region 检查
        /// <summary>
        /// 获得记录数
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">查询条件</param>
        /// <returns>记录数</returns>
        public int GetCount(string fieldName, Object val)
        {
            // The name is not checked by CheckFieldName on this path; it goes into the dictionary
            // handed to ComposeCondition.
            return this.GetCount(new Dictionary<string, object>
            {
                {fieldName, val}
            });
        }

        /// <summary>
        /// 获得记录数
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>记录数</returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            var condition = this.ComposeCondition(conditions, ps);
            sb.Append("select count(1) from EntityQuantitySwl where");
            sb.Append(condition);
            var result = ExecuteScalar(sb.ToString(), ps.ToArray());
            // A null or DBNull result counts as 0.
            if (result == null || result is DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// 数据是否存在
        /// </summary>
        /// <param name="pId">pId</param>
        /// <returns>是否存在</returns>
        public bool IsExist(Object pId)
        {
            // True when at least one row has this ComID.
            return this.GetCount("ComID", pId) > 0;
        }

        /// <summary>
        /// 数据是否存在
        /// </summary>
        /// <param name="fieldName">fieldName</param>
        /// <param name="val">val</param>
        /// <returns>是否存在</returns>
        public bool IsExist(string fieldName, Object val)
        {
            return this.GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 数据是否存在
        /// </summary>
        /// <param name="conditions">conditions</param> 
        /// <returns>是否存在</returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return this.GetCount(conditions) > 0;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 设置
        /// </summary>
        /// <returns>受影响行数</returns>
        public int Set(ModelEntityQuantitySwl obj)
        {
            // @ComID is used both to find the row and as its new value, so ComID never changes;
            // all twelve other columns are overwritten, and a null string property clears its
            // column to NULL.
            string sql = @"update EntityQuantitySwl set ComID=@ComID , Handle=@Handle , CalItemID=@CalItemID , CalItemName=@CalItemName , Positions=@Positions , QddeID=@QddeID , QddeName=@QddeName , Unit=@Unit , Quantity=@Quantity , MainMode=@MainMode , WorkSeg=@WorkSeg , xmtz=@xmtz , FamilyName=@FamilyName where ComID=@ComID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="values">values</param>
        /// <param name="conditions">conditions</param>
        /// <returns>受影响行数</returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            // Condition parameters go into ps before value parameters; both end up in the single
            // array passed to ExecuteNonQuery.
            var condition = this.ComposeCondition(conditions, ps);
            var value = this.ComposeValue(values, ps);

            sb.Append("update EntityQuantitySwl set ");
            sb.Append(value);
            sb.Append(" where " + condition);
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pId">pId</param>
        /// <returns>受影响行数</returns>
        public int Del(string pId)
        {
            // The string pId is compared with the ComID column.
            return this.DelByField("ComID", pId);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="fieldName">fieldName</param> 
        /// <param name="val">val</param> 
        /// <returns>受影响行数</returns>
        public int DelByField(string fieldName, Object val)
        {
            CheckFieldName(fieldName);
            // For example, DelByField("Handle", "H1") deletes every row whose Handle is "H1" and
            // returns how many were removed.
            string sql = string.Format(@"delete from EntityQuantitySwl where {0}=@{0}", fieldName);
            DbParameter[] ps = { _dbHelper.GetParam2("@" + fieldName, val) };
            return ExecuteNonQuery(sql, ps);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="conditions">conditions</param>
        /// <returns>受影响行数</returns>
        public int Del(Dictionary<string, object> conditions)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            var condition = this.ComposeCondition(conditions, ps);
            sb.Append("delete from EntityQuantitySwl where ");
            sb.Append(condition);
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        #endregion

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns>受影响行数</returns>
        public int Add(ModelEntityQuantitySwl obj)
        {
            // One row is inserted with all thirteen columns supplied; whether a repeated ComID is
            // allowed is left to the table definition.
            string sql = @"insert into EntityQuantitySwl(ComID, Handle, CalItemID, CalItemName, Positions, QddeID, QddeName, Unit, Quantity, MainMode, WorkSeg, xmtz, FamilyName) values ( @ComID , @Handle , @CalItemID , @CalItemName , @Positions , @QddeID , @QddeName , @Unit , @Quantity , @MainMode , @WorkSeg , @xmtz , @FamilyName )";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 转化为实体数组
        /// </summary>
        /// <param name="ds">实体数据集</param>
        /// <returns>实体数组</returns>
        public List<ModelEntityQuantitySwl> ToEntity(DataSet ds)
        {
            // Only ds.Tables[0] is read; no table or no rows yields an empty list, not null.
            List<ModelEntityQuantitySwl> lst = new List<ModelEntityQuantitySwl>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Each column is looked up once per table, which lets "select *" results and
                    // narrower results share this mapper; an absent column leaves the property at
                    // its default.
                    bool fContainsComID = (dt.Columns.Contains("ComID"));
                    bool fContainsHandle = (dt.Columns.Contains("Handle"));
                    bool fContainsCalItemID = (dt.Columns.Contains("CalItemID"));
                    bool fContainsCalItemName = (dt.Columns.Contains("CalItemName"));
                    bool fContainsPositions = (dt.Columns.Contains("Positions"));
                    bool fContainsQddeID = (dt.Columns.Contains("QddeID"));
                    bool fContainsQddeName = (dt.Columns.Contains("QddeName"));
                    bool fContainsUnit = (dt.Columns.Contains("Unit"));
                    bool fContainsQuantity = (dt.Columns.Contains("Quantity"));
                    bool fContainsMainMode = (dt.Columns.Contains("MainMode"));
                    bool fContainsWorkSeg = (dt.Columns.Contains("WorkSeg"));
                    bool fContainsxmtz = (dt.Columns.Contains("xmtz"));
                    bool fContainsFamilyName = (dt.Columns.Contains("FamilyName"));
                    foreach (DataRow dr in dt.Rows)
                    {
                        var model = new ModelEntityQuantitySwl();
                        // A NULL ComID becomes 0.
                        if (fContainsComID) model.ComID = dr["ComID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ComID"]);
                        if (fContainsHandle)
                        {
                            // For every string column, Convert.ToString maps DBNull to "", so NULL
                            // strings read back as empty strings rather than null.
                            model.Handle = Convert.ToString(dr["Handle"]);
                        }
                        if (fContainsCalItemID)
                        {
                            model.CalItemID = Convert.ToString(dr["CalItemID"]);
                        }
                        if (fContainsCalItemName)
                        {
                            model.CalItemName = Convert.ToString(dr["CalItemName"]);
                        }
                        if (fContainsPositions)
                        {
                            model.Positions = Convert.ToString(dr["Positions"]);
                        }
                        if (fContainsQddeID)
                        {
                            model.QddeID = Convert.ToString(dr["QddeID"]);
                        }
                        if (fContainsQddeName)
                        {
                            model.QddeName = Convert.ToString(dr["QddeName"]);
                        }
                        if (fContainsUnit)
                        {
                            model.Unit = Convert.ToString(dr["Unit"]);
                        }
                        if (fContainsQuantity)
                        {
                            model.Quantity = Convert.ToString(dr["Quantity"]);
                        }
                        // A NULL MainMode becomes 0.
                        if (fContainsMainMode) model.MainMode = dr["MainMode"] == DBNull.Value ? 0 : Convert.ToInt32(dr["MainMode"]);
                        if (fContainsWorkSeg)
                        {
                            model.WorkSeg = Convert.ToString(dr["WorkSeg"]);
                        }
                        if (fContainsxmtz)
                        {
                            model.xmtz = Convert.ToString(dr["xmtz"]);
                        }
                        if (fContainsFamilyName)
                        {
                            model.FamilyName = Convert.ToString(dr["FamilyName"]);
                        }
                        lst.Add(model);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// 转化为实体
        /// </summary>
        /// <param name="dr">实体集</param>
        /// <returns>实体数组</returns>
        public List<ModelEntityQuantitySwl> ToEntity(DbDataReader dr)
        {
            List<ModelEntityQuantitySwl> lst = new List<ModelEntityQuantitySwl>();
            try
            {
                if(dr != null && dr.HasRows)
                {
                    // Presence is checked once before the loop using the inherited IsExistColumn,
                    // rather than per row.
                    bool fContainsComID = IsExistColumn(dr, "ComID");
                    bool fContainsHandle = IsExistColumn(dr, "Handle");
                    bool fContainsCalItemID = IsExistColumn(dr, "CalItemID");
                    bool fContainsCalItemName = IsExistColumn(dr, "CalItemName");
                    bool fContainsPositions = IsExistColumn(dr, "Positions");
                    bool fContainsQddeID = IsExistColumn(dr, "QddeID");
                    bool fContainsQddeName = IsExistColumn(dr, "QddeName");
                    bool fContainsUnit = IsExistColumn(dr, "Unit");
                    bool fContainsQuantity = IsExistColumn(dr, "Quantity");
                    bool fContainsMainMode = IsExistColumn(dr, "MainMode");
                    bool fContainsWorkSeg = IsExistColumn(dr, "WorkSeg");
                    bool fContainsxmtz = IsExistColumn(dr, "xmtz");
                    bool fContainsFamilyName = IsExistColumn(dr, "FamilyName");
                    while(dr.Read())
                    {
                        var model = new ModelEntityQuantitySwl();
                        // The mapping matches the DataSet overload: NULL ints become 0 and NULL
                        // strings become "".
                        if (fContainsComID) model.ComID = dr["ComID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ComID"]);
                        if (fContainsHandle)
                        {
                            model.Handle = Convert.ToString(dr["Handle"]);
                        }
                        if (fContainsCalItemID)
                        {
                            model.CalItemID = Convert.ToString(dr["CalItemID"]);
                        }
                        if (fContainsCalItemName)
                        {
                            model.CalItemName = Convert.ToString(dr["CalItemName"]);
                        }
                        if (fContainsPositions)
                        {
                            model.Positions = Convert.ToString(dr["Positions"]);
                        }
                        if (fContainsQddeID)
                        {
                            model.QddeID = Convert.ToString(dr["QddeID"]);
                        }
                        if (fContainsQddeName)
                        {
                            model.QddeName = Convert.ToString(dr["QddeName"]);
                        }
                        if (fContainsUnit)
                        {
                            model.Unit = Convert.ToString(dr["Unit"]);
                        }
                        if (fContainsQuantity)
                        {
                            // Quantity stays a string even when the query computed it, as with
                            // sum(quantity) in GetEntityQuantitySwl.
                            model.Quantity = Convert.ToString(dr["Quantity"]);
                        }
                        if (fContainsMainMode) model.MainMode = dr["MainMode"] == DBNull.Value ? 0 : Convert.ToInt32(dr["MainMode"]);
                        if (fContainsWorkSeg)
                        {
                            model.WorkSeg = Convert.ToString(dr["WorkSeg"]);
                        }
                        if (fContainsxmtz)
                        {
                            model.xmtz = Convert.ToString(dr["xmtz"]);
                        }
                        if (fContainsFamilyName)
                        {
                            model.FamilyName = Convert.ToString(dr["FamilyName"]);
                        }
                        lst.Add(model);
                    }
                }
            }
            catch(Exception ex)
            {
                // Exceptions from Read or the conversions reach the caller; a partial list is not
                // returned.
                throw ex;
            }
            return lst;
        }

        /// <summary>
        /// GetList
        /// </summary>
        /// <param name="limitNum">limitNum</param>
        /// <param name="offsetNum">offsetNum</param>
        /// <returns>List ModelEntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> GetList(int limitNum, int offsetNum)
        {
            // limitNum and offsetNum are ints, so only numeric text reaches the SQL; for example,
            // limit 50 offset 100 returns rows 101 to 150 in comid, handle, calitemname order.
            string sql = string.Format(@"select * from EntityQuantitySwl order by comid,handle,calitemname Limit {0} Offset {1}",limitNum,offsetNum);
            DataSet ds = ExecuteDataSet(sql, new DbParameter[0]);
            return ToEntity(ds);
        }
        /// <summary>
        /// 根据ComID和Handle查询，按CalItemID排序
        /// </summary>
        /// <param name="comID">comID</param>
        /// <param name="Handle">Handle</param>
        /// <returns>List ModelEntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> GetByObj(int comID,string Handle)
        {
            // Both values are bound as parameters, and rows come back sorted by CalItemID.
            string sql = @"select * from EntityQuantitySwl where ComID=@ComID and Handle=@Handle Order By CalItemID";
            DbParameter[] ps = {
                 _dbHelper.GetParam2("@ComID", comID),
                _dbHelper.GetParam2("@Handle", Handle)};
            DataSet ds = ExecuteDataSet(sql, ps);
            return ToEntity(ds);
        }
        /// <summary>
        /// GetTotalCount
        /// </summary>
        /// <returns>count</returns>
        public int GetTotalCount()
        {
            string sql = @"select count(*) from EntityQuantitySwl";
            // Convert.ToInt32 receives the scalar directly; unlike GetCount, no DBNull check is
            // made here.
            return Convert.ToInt32(ExecuteScalar(sql, new DbParameter[0]));
        }
        /// <summary>
        /// GetFlagList
        /// </summary>
        /// <param name="limitNum">limitNum</param>
        /// <param name="offsetNum">offsetNum</param>
        /// <returns>comid|handle list</returns>
        public List<string> GetFlagList(int limitNum, int offsetNum)
        {
            List<string> lstFlag = new List<string>();
            // Each group is one distinct comid|handle pair, for example ComID 12 with Handle "A3"
            // gives "12|A3"; the query has no ORDER BY.
            string sql = string.Format(@"select comid || '|' ||handle as comhandle from EntityQuantitySwl group by comid || '|' ||handle Limit {0} Offset {1}", limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sql, new DbParameter[0]);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach(DataRow dr in dt.Rows)
                    {
                        // Each string keeps the exact "comid|handle" form that GetList(string)
                        // compares against.
                        lstFlag.Add(Convert.ToString(dr["comhandle"]));
                    }
                }
            }
            return lstFlag;
        }
        /// <summary>
        /// GetList
        /// </summary>
        /// <param name="flag">comid+handle</param>
        /// <returns>List ModelEntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> GetList(string flag)
        {
            // Matches rows whose ComID and Handle, joined with '|', equal flag; this expects a key
            // in the format produced by GetFlagList.
            string sql = @"select * from EntityQuantitySwl where  comid||'|'||handle=@Flag";
            DbParameter[] ps = { _dbHelper.GetParam2("@Flag", flag)};
            DataSet ds = ExecuteDataSet(sql, ps);
            return ToEntity(ds);
        }
        /// <summary>
        /// GetDistinctCount
        /// </summary>
        /// <returns>count</returns>
        public int GetDistinctCount()
        {
            // Counts distinct values of comid and handle joined with no separator.
            string sql = @"select Count(distinct comid||handle) from EntityQuantitySwl ";
            return Convert.ToInt32(ExecuteScalar(sql, new DbParameter[0]));
        }
        /// <summary>
        /// GetCalitemCount
        /// </summary>
        /// <returns>count</returns>
        public int GetCalitemCount()
        {
            // Counts all rows, not distinct items.
            string sql = @"select Count(*) from EntityQuantitySwl";
            return Convert.ToInt32(ExecuteScalar(sql, new DbParameter[0]));
        }

        /// <summary>
        /// 获取工程量总表数据
        /// </summary>
        /// <param name="limitNum">limitNum</param>
        /// <param name="offsetNum">offsetNum</param>
        /// <param name="dataType">dataType</param>
        /// <returns>List ModelEntityQuantitySwl</returns>
        public List<ModelEntityQuantitySwl> GetEntityQuantitySwl(int limitNum, int offsetNum, int dataType)
        {
            // Only dataType 8 adds familyname; the same text goes into both the select list and
            // GROUP BY, so FamilyName becomes part of each group.
            string ext = dataType == 8 ? ",familyname" : string.Empty;
            // quantity is summed within each group of comid, handle, calitemid, calitemname,
            // qddeid, qddename and workseg; positions, unit, mainmode and xmtz are not grouped, so
            // SQLite takes their values from one row in each group.
            string sql = string.Format(@"
                                      SELECT comid,
                                           handle,
                                           calitemid,
                                           calitemname,
                                           positions,
                                           qddeid,
                                           qddename,
                                           unit,
                                           sum(quantity) AS quantity,
                                           mainmode,
                                           workseg,
                                           xmtz
                                           {0}
                                      FROM EntityQuantitySwl                                          
                                     GROUP BY comid,
                                              handle,
                                              calitemid,
                                              calitemname,
                                              qddeid,
                                              qddename,
                                              workseg
                                              {1}
                                     LIMIT {2} OFFSET {3};", ext,ext, limitNum, offsetNum);
            // The reader path is used, so IsExistColumn decides which of the selected columns are
            // mapped; FamilyName is filled only when dataType is 8.
            using (DbDataReader dr = ExecuteDataReader(sql, new DbParameter[0]))
            {
                return ToEntity(dr);
            }
        }
    }
}
