/*
 * Reads and writes rows of the ComParmsSet_Handle table, whose columns are ComID, Handle,
 * SubComType, ParmName, ParmValue and InvalidMsg. Queries place a field name or condition text
 * into the SQL string and bind the values through DbHelper parameters. They run through DaoBasic's
 * execute methods and map the results into ModelComParmsSetHandle lists, either from a reader or
 * from a DataSet; the two ToEntity overloads apply the same per-column rules. GetParams turns an
 * entity into the six parameters that Add and Set(obj) both bind by name. The primary key set in
 * the constructor is ComID alone, while Set(obj) matches four columns, and GetByKey and DelByObjID
 * select by ComID and Handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 数据表[ComParmsSet_Handle],数据访问类.
    /// 说明:此代码为自动生成.
    /// 替换时请保持原结构.
    /// </summary>
    public class DaoComParmsSetHandle : DaoBasic
    {
        /// <summary>
        /// 数据表[ComParmsSet_Handle],数据访问类.
        /// 说明:此代码为自动生成.
        /// 替换时请保持原结构.
        /// </summary>
        public DaoComParmsSetHandle(DbHelper dbHelper)
        {
            // These base-class fields are what the shared members read. With _primaryKey "ComID",
            // the lookups GetById, IsExist(object) and Del(string) cover every handle and
            // parameter row under that ComID.
            _dbHelper = dbHelper;
            _tableName = "ComParmsSet_Handle";
            _primaryKey = "ComID";
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 获得实体类对应的参数数组
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelComParmsSetHandle obj)
        {
            // Every parameter is named after its column, which lets Add and Set(obj) bind this one
            // array. The index of each entry is the index the value assignments below use.
            DbParameter[] parameters = new DbParameter[] {
			                            _dbHelper.GetParam("@ComID",System.Data.DbType.Int32),
			                            _dbHelper.GetParam("@Handle",System.Data.DbType.String),
			                            _dbHelper.GetParam("@SubComType",System.Data.DbType.Int32),
			                            _dbHelper.GetParam("@ParmName",System.Data.DbType.String),
			                            _dbHelper.GetParam("@ParmValue",System.Data.DbType.String),
			                            _dbHelper.GetParam("@InvalidMsg",System.Data.DbType.String)
			                            };
            parameters[0].Value = obj.ComID;
            // Handle, like the other strings, becomes DBNull.Value when it is null, because
            // ADO.NET treats a null parameter Value as missing rather than as SQL NULL.
            parameters[1].Value = obj.Handle == null ? System.DBNull.Value : (object) obj.Handle;
            // SubComType is an int, so it cannot be null and is stored as is, with 0 when unset.
            parameters[2].Value = obj.SubComType;
            parameters[3].Value = obj.ParmName == null ? System.DBNull.Value : (object) obj.ParmName;
            parameters[4].Value = obj.ParmValue == null ? System.DBNull.Value : (object) obj.ParmValue;
            parameters[5].Value = obj.InvalidMsg == null ? System.DBNull.Value : (object) obj.InvalidMsg;
            return parameters;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 获得所有设备参数列表
        /// </summary>
        /// <returns></returns>
        public List<ModelComParmsSetHandle> Get()
        {
            // "1" as the field name produces "where 1=@1" with @1 bound to 1. That holds for each
            // row, so all rows of the table are listed.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据字段获得所有设备参数列表
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public List<ModelComParmsSetHandle> GetByField(string fieldName, object val)
        {
            // fieldName is used as both the column and the parameter name. For example, "Handle"
            // gives "where Handle=@Handle", while val enters only as a parameter value.
            string sql = string.Format(@"select ComID, Handle, SubComType, ParmName, ParmValue, InvalidMsg from ComParmsSet_Handle where {0}=@{0}", fieldName);

            DbParameter[] dps = { _dbHelper.GetParam2("@" + fieldName, val) };
            // The reader is disposed when the using block ends, after ToEntity has copied all rows
            // into the list.
            using (DbDataReader dr = ExecuteDataReader(sql, dps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 获得主键id值的设备参数列表
        /// </summary>
        /// <param name="val">值</param>
        /// <returns></returns>
        public ModelComParmsSetHandle GetById(object val)
        {
            List<ModelComParmsSetHandle> list = GetByField(_primaryKey, val);
            // A ComID can have many rows across handles, sub-types and parameter names. Only the
            // first row read is returned, and null is returned when nothing matches.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据查询条件返回所有设备参数列表(查询条件:conditions,排序条件sortFields)
        /// </summary>
        /// <param name="conditions">查询条件DIC</param>
        /// <param name="sortFields">排序条件列表    例：sortFields=new List<string> {"ComID DESC", "SubComType ASC"}</param>
        /// <returns></returns>
        public List<ModelComParmsSetHandle> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            // The condition values go into dps, and the returned text follows "where" directly,
            // with no space inserted here.
            string condition = ComposeCondition(conditions, dps);
            sbSQL.Append(@"select ComID, Handle, SubComType, ParmName, ParmValue, InvalidMsg from ComParmsSet_Handle where");
            sbSQL.Append(condition);
            if (sortFields != null)
            {
                // Sort entries such as "ComID DESC" are passed through as given. A null list adds
                // no sort text.
                sbSQL.Append(ComposeSort(sortFields));
            }

            using (DbDataReader dr = ExecuteDataReader(sbSQL.ToString(), dps.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据字段获得记录数。
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public int GetCount(string fieldName, object val)
        {
            return GetCount(new Dictionary<string, object> { { fieldName, val } });
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据查询条件获得记录数。
        /// </summary>
        /// <param name="conditions">查询条件DIC</param>
        /// <returns></returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dps);
            sbSQL.Append("select count(1) from ComParmsSet_Handle where");
            sbSQL.Append(condition);
            object count = ExecuteScalar(sbSQL.ToString(), dps.ToArray());

            // A missing or DBNull scalar is reported as 0. Otherwise Convert.ToInt32 narrows
            // whatever numeric type the provider returns, so a long 2 becomes 2.
            if (count == null || count is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(count);
            }
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据主键，返回记录是否存在。
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public bool IsExist(object pId)
        {
            // This is true when any row exists with the given ComID, whatever its Handle or
            // ParmName.
            return GetCount(_primaryKey, pId) > 0;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据字段，返回记录是否存在。
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据条件，返回记录是否存在。
        /// </summary>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 设置实体类数据
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns></returns>
        public int Set(ModelComParmsSetHandle obj)
        {
            // This statement matches on ComID, Handle, SubComType and ParmName, so it writes the
            // value of that one parameter only, and returns the number of rows changed.
            string sql = @"update ComParmsSet_Handle set ComID=@ComID , Handle=@Handle , SubComType=@SubComType , ParmName=@ParmName , ParmValue=@ParmValue , InvalidMsg=@InvalidMsg where ComID=@ComID and Handle=@Handle and SubComType=@SubComType and ParmName=@ParmName ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据条件(conditions)设置记录(values)
        /// </summary>
        /// <param name="values">要修改的值</param>
        /// <param name="conditions">查询条件DIC</param>
        /// <returns></returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            // The where clause is composed before the set list, but both add their parameters to
            // the shared dps list that the single command receives.
            string condition = ComposeCondition(conditions, dps);
            string value = ComposeValue(values, dps);

            sbSQL.Append(@"update ComParmsSet_Handle set ");
            sbSQL.Append(value);
            sbSQL.Append(" where " + condition);
            return ExecuteNonQuery(sbSQL.ToString(), dps.ToArray());
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 通过主键，删除指定记录。
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // Because the key is ComID, this deletes every handle and parameter row of that ComID,
            // not a single record, and returns the number of rows removed.
            return DelByField(_primaryKey, pId);
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 通过指定字段，删除指定记录。
        /// </summary>
        /// <returns></returns>
        public int DelByField(string fieldName, object val)
        {
            // The field name is placed into the SQL text. For example, fieldName "Handle" yields
            // "delete from ComParmsSet_Handle where Handle=@Handle", which removes all rows with
            // that handle.
            string sql = string.Format(@"delete from ComParmsSet_Handle where {0}=@{0}", fieldName);
            DbParameter[] dps = { _dbHelper.GetParam2("@" + fieldName, val) };
            return ExecuteNonQuery(sql, dps);
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 通过条件，删除指定记录
        /// </summary>
        /// <returns></returns>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dps);
            sbSQL.Append("delete from ComParmsSet_Handle where ");
            sbSQL.Append(condition);
            // The condition text is placed after "where " and its values come from dps, so the
            // rows deleted are exactly those the composed condition matches.
            return ExecuteNonQuery(sbSQL.ToString(), dps.ToArray());
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 添加新记录
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns></returns>
        public int Add(ModelComParmsSetHandle obj)
        {
            string sql = @"insert into ComParmsSet_Handle(ComID, Handle, SubComType, ParmName, ParmValue, InvalidMsg) values ( @ComID , @Handle , @SubComType , @ParmName , @ParmValue , @InvalidMsg )";
            // Inserts one row from the entity through the same parameters as Set(obj) and returns
            // the affected count, which is 1 for this statement.
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 从DataSet获取实体类数据
        /// </summary>
        /// <param name="ds">数据集</param>
        public List<ModelComParmsSetHandle> ToEntity(DataSet ds)
        {
            List<ModelComParmsSetHandle> list = new List<ModelComParmsSetHandle>();
            // Only Tables[0] is mapped. No tables, or an empty first table, gives an empty list,
            // never null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table. A DataSet from a query with fewer
                    // columns leaves the missing properties at their defaults.
                    bool isExistComID = dt.Columns.Contains("ComID");
                    bool isExistHandle = dt.Columns.Contains("Handle");
                    bool isExistSubComType = dt.Columns.Contains("SubComType");
                    bool isExistParmName = dt.Columns.Contains("ParmName");
                    bool isExistParmValue = dt.Columns.Contains("ParmValue");
                    bool isExistInvalidMsg = dt.Columns.Contains("InvalidMsg");

                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelComParmsSetHandle model = new ModelComParmsSetHandle();
                        if (isExistComID)
                        {
                            // A NULL ComID or SubComType becomes 0, so it reads the same as a
                            // stored 0.
                            model.ComID = dr["ComID"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["ComID"]);
                        }
                        if (isExistHandle)
                        {
                            // Convert.ToString maps DBNull to "". A Handle written as NULL through
                            // GetParams therefore reads back as an empty string, not null.
                            model.Handle = Convert.ToString(dr["Handle"]);
                        }
                        if (isExistSubComType)
                        {
                            model.SubComType = dr["SubComType"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["SubComType"]);
                        }
                        if (isExistParmName)
                        {
                            model.ParmName = Convert.ToString(dr["ParmName"]);
                        }
                        if (isExistParmValue)
                        {
                            model.ParmValue = Convert.ToString(dr["ParmValue"]);
                        }
                        if (isExistInvalidMsg)
                        {
                            model.InvalidMsg = Convert.ToString(dr["InvalidMsg"]);
                        }
                        list.Add(model);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 从DataReader获取实体类数据
        /// </summary>
        /// <param name="dr">数据</param>
        public List<ModelComParmsSetHandle> ToEntity(DbDataReader dr)
        {
            List<ModelComParmsSetHandle> list = new List<ModelComParmsSetHandle>();
            try
            {
                // A null reader, or one with no rows, returns the empty list created above.
                if (dr != null && dr.HasRows)
                {
                    // The columns are probed once before reading, so every row is mapped with the
                    // same set of present columns.
                    bool isExistComID = IsExistColumn(dr, "ComID");
                    bool isExistHandle = IsExistColumn(dr, "Handle");
                    bool isExistSubComType = IsExistColumn(dr, "SubComType");
                    bool isExistParmName = IsExistColumn(dr, "ParmName");
                    bool isExistParmValue = IsExistColumn(dr, "ParmValue");
                    bool isExistInvalidMsg = IsExistColumn(dr, "InvalidMsg");

                    // The reader moves forward only, so each row is copied into a model as it is
                    // read, and the list is the only copy the caller receives.
                    while (dr.Read())
                    {
                        ModelComParmsSetHandle model = new ModelComParmsSetHandle();
                        if (isExistComID)
                        {
                            model.ComID = dr["ComID"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["ComID"]);
                        }
                        if (isExistHandle)
                        {
                            model.Handle = Convert.ToString(dr["Handle"]);
                        }
                        if (isExistSubComType)
                        {
                            model.SubComType = dr["SubComType"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["SubComType"]);
                        }
                        if (isExistParmName)
                        {
                            model.ParmName = Convert.ToString(dr["ParmName"]);
                        }
                        if (isExistParmValue)
                        {
                            model.ParmValue = Convert.ToString(dr["ParmValue"]);
                        }
                        if (isExistInvalidMsg)
                        {
                            model.InvalidMsg = Convert.ToString(dr["InvalidMsg"]);
                        }
                        list.Add(model);
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception raised during reading is passed to the caller, and the partly
                // filled list is not returned.
                throw exp;
            }
            return list;
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 用来通过limit offset使用查询
        /// </summary>
        /// <param name="limitNum">返回的记录</param>
        /// <param name="offsetNum">从索引开始</param>
        /// <returns></returns>
        public List<ModelComParmsSetHandle> GetList(int limitNum, int offsetNum)
        {
            // This is the "1=@1" match-all clause with paging. For example, limitNum 5 and
            // offsetNum 10 return at most the 11th to 15th rows of the result.
            return GetByField("1", 1, limitNum, offsetNum);
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 依据字段获得所有设备参数列表
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="val">值</param>
        /// <param name="limitNum">返回的记录</param>
        /// <param name="offsetNum">从索引开始</param>
        /// <returns></returns>
        public List<ModelComParmsSetHandle> GetByField(string FieldName, object val, int limitNum, int offsetNum)
        {
            // The limit and offset numbers are formatted into the SQL text. This overload reads
            // through ExecuteDataSet and ToEntity(DataSet), while the two-argument GetByField uses
            // a reader; both produce the same kind of list.
            string sql = string.Format(@"select * from ComParmsSet_Handle where {0}=@{0} Limit {1} Offset {2}", FieldName, limitNum, offsetNum);
            DbParameter[] dps = { _dbHelper.GetParam2("@" + FieldName, val) };
            DataSet ds = ExecuteDataSet(sql, dps);
            return ToEntity(ds);
        }

        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 用来获取该句柄的全部参数信息
        /// </summary>
        /// <param name="comID">comID号</param>
        /// <param name="handle">句柄</param>
        /// <returns></returns>
        public List<ModelComParmsSetHandle> GetByKey(int comID, string handle)
        {
            // Returns every row for one comID and handle, covering all sub-types and parameter
            // names under that handle. The select * result is mapped by column presence in
            // ToEntity(DataSet).
            string sql = "select * from ComParmsSet_Handle where comID=@comID and handle=@handle";
            DbParameter[] dps = {
                                _dbHelper.GetParam2("@comID",comID),
                                _dbHelper.GetParam2("@handle",handle)
                                };
            DataSet ds = ExecuteDataSet(sql, dps);
            // With no matching rows the list is empty, since ToEntity(DataSet) returns an empty
            // list for an empty first table.
            return ToEntity(ds);
        }



        /// <summary>
        /// 数据表[ComParmsSet_Handle]
        /// 清除通过comid，handle确定的一条记录
        /// </summary>
        /// <param name="comid"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        public int DelByObjID(int comid, string handle)
        {
            // Every row with this ComID and Handle is deleted, so all parameters of the handle go
            // at once. The format call has no placeholders and leaves the text unchanged.
            string sql = string.Format(@"delete  from ComParmsSet_Handle where ComID=@ComID  and handle=@handle");
            DbParameter[] dps =
            {
                _dbHelper.GetParam2("@ComID", comid), 
                _dbHelper.GetParam2("@handle", handle)
            };
            // Returns the number of rows deleted, which is 0 when that ComID and Handle pair has
            // no rows.
            return ExecuteNonQuery(sql, dps);
        }

 
    }
}
