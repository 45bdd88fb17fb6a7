/*
 * Reads and writes rows of the ComParmsSet_ComID table, whose columns are ComID, SubComType,
 * ParmName, ParmValue and InvalidMsg. Each query builds its SQL text with a column or condition
 * name placed into it and passes the values as DbParameters. The SQL runs through methods
 * inherited from DaoBasic, and every result set becomes a list of ModelComParmsSetComID through
 * ToEntity. GetParams is the one mapping from an entity to parameters, and both Add and Set(obj)
 * use it. Lookups by primary key use the ComID set in the constructor, so they reach every row
 * with that ComID, while Set(obj) matches on ComID, SubComType and ParmName together.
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
    /// 数据表[ComParmsSet_ComID],数据访问类.
    /// 说明:此代码为自动生成.
    /// 替换时请保持原结构.
    /// </summary>
	public class DaoComParmsSetComID : DaoBasic
    {
        /// <summary>
        /// 数据表[ComParmsSet_ComID],数据访问类.
        /// 说明:此代码为自动生成.
        /// 替换时请保持原结构.
        /// </summary>
        public DaoComParmsSetComID(DbHelper dbHelper)
        {
            // The three base-class fields set here are what the shared members read. _primaryKey
            // "ComID" drives GetById, IsExist(object) and Del(string), so each of those acts on
            // all rows that share one ComID.
            _dbHelper = dbHelper;
            _tableName = "ComParmsSet_ComID";
            _primaryKey = "ComID";
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 获得实体类对应的参数数组
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelComParmsSetComID obj)
        {
            // The parameter names match the placeholders in Add and in Set(obj), so both
            // statements can take this array unchanged. The index of each entry is the index used
            // by the value assignments below.
            DbParameter[] parameters = new DbParameter[] {
			                            _dbHelper.GetParam("@ComID",System.Data.DbType.Int32),
			                            _dbHelper.GetParam("@SubComType",System.Data.DbType.Int32),
			                            _dbHelper.GetParam("@ParmName",System.Data.DbType.String),
			                            _dbHelper.GetParam("@ParmValue",System.Data.DbType.String),
			                            _dbHelper.GetParam("@InvalidMsg",System.Data.DbType.String)
			                            };
            // ComID and SubComType are plain ints and are written as they are, so an entity whose
            // ints were never set stores 0.
            parameters[0].Value = obj.ComID;
            parameters[1].Value = obj.SubComType;
            // A null string becomes DBNull.Value because ADO.NET treats a parameter with a null
            // Value as not supplied. DBNull.Value stores SQL NULL in the column instead.
            parameters[2].Value = obj.ParmName == null ? System.DBNull.Value : (object) obj.ParmName;
            parameters[3].Value = obj.ParmValue == null ? System.DBNull.Value : (object) obj.ParmValue;
            parameters[4].Value = obj.InvalidMsg == null ? System.DBNull.Value : (object) obj.InvalidMsg;
            return parameters;
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 获得所有设备参数列表
        /// </summary>
        /// <returns></returns>
        public List<ModelComParmsSetComID> Get()
        {
            // Passing "1" as the field name makes the clause "where 1=@1" with @1 bound to 1. That
            // is true for each row, so the whole table comes back through the same path as a field
            // lookup.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 依据字段获得所有设备参数列表
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public List<ModelComParmsSetComID> GetByField(string fieldName, object val)
        {
            // The field name goes into the SQL text twice, as the column and as the parameter
            // name. For example, fieldName "ParmName" gives "where ParmName=@ParmName", and the
            // value itself enters only through the parameter.
            string sql = string.Format(@"select ComID, SubComType, ParmName, ParmValue, InvalidMsg from ComParmsSet_ComID where {0}=@{0}", fieldName);

            DbParameter[] dps = { _dbHelper.GetParam2("@" + fieldName, val) };
            // The using block disposes the reader only after ToEntity has copied every row into
            // the list, so the returned entities do not need the reader to stay open.
            using (DbDataReader dr = ExecuteDataReader(sql, dps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 获得主键id值的设备参数列表
        /// </summary>
        /// <param name="val">值</param>
        /// <returns></returns>
        public ModelComParmsSetComID GetById(object val)
        {
            List<ModelComParmsSetComID> list = GetByField(_primaryKey, val);
            // Several rows can share one ComID, since Set(obj) also keys on SubComType and
            // ParmName. Only the first row the reader yields is returned, and the rest are
            // dropped; with no match the result is null.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 依据查询条件返回所有设备参数列表(查询条件:conditions,排序条件sortFields)
        /// </summary>
        /// <param name="conditions">查询条件DIC</param>
        /// <param name="sortFields">排序条件列表    例：sortFields=new List<string> {"ComID DESC", "SubComType ASC"}</param>
        /// <returns></returns>
        public List<ModelComParmsSetComID> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            // ComposeCondition adds the condition values to dps and returns the condition text.
            // That text is appended straight after "where", with no space added here.
            string condition = ComposeCondition(conditions, dps);
            sbSQL.Append(@"select ComID, SubComType, ParmName, ParmValue, InvalidMsg from ComParmsSet_ComID where");
            sbSQL.Append(condition);
            if (sortFields != null)
            {
                // Each sort entry is passed through as written, for example "ComID DESC". With a
                // null list no sort text is added.
                sbSQL.Append(ComposeSort(sortFields));
            }

            using (DbDataReader dr = ExecuteDataReader(sbSQL.ToString(), dps.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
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
        /// 数据表[ComParmsSet_ComID]
        /// 依据查询条件获得记录数。
        /// </summary>
        /// <param name="conditions">查询条件DIC</param>
        /// <returns></returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dps);
            sbSQL.Append("select count(1) from ComParmsSet_ComID where");
            sbSQL.Append(condition);
            object count = ExecuteScalar(sbSQL.ToString(), dps.ToArray());

            // A null or DBNull scalar counts as 0, so the method always returns a number. Any
            // other value is converted; for example, a count that the provider returns as a 64-bit
            // 5 becomes the int 5.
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
        /// 数据表[ComParmsSet_ComID]
        /// 依据主键，返回记录是否存在。
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public bool IsExist(object pId)
        {
            // This counts all rows with the given ComID, so it is true as soon as that ComID has
            // any row at all.
            return GetCount(_primaryKey, pId) > 0;
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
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
        /// 数据表[ComParmsSet_ComID]
        /// 依据条件，返回记录是否存在。
        /// </summary>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 设置实体类数据
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns></returns>
        public int Set(ModelComParmsSetComID obj)
        {
            // The where clause uses the same @ComID, @SubComType and @ParmName parameters as the
            // set list, so it writes the value of that one parameter of the component. The return
            // value is the number of rows affected, 0 if none match.
            string sql = @"update ComParmsSet_ComID set ComID=@ComID , SubComType=@SubComType , ParmName=@ParmName , ParmValue=@ParmValue , InvalidMsg=@InvalidMsg where ComID=@ComID and SubComType=@SubComType and ParmName=@ParmName ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 依据条件(conditions)设置记录(values)
        /// </summary>
        /// <param name="values">要修改的值</param>
        /// <param name="conditions">查询条件DIC</param>
        /// <returns></returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            // Both the conditions and the values add their parameters to the same list dps, so the
            // one command carries the parameters for the where clause and for the set list.
            string condition = ComposeCondition(conditions, dps);
            string value = ComposeValue(values, dps);

            sbSQL.Append(@"update ComParmsSet_ComID set ");
            sbSQL.Append(value);
            sbSQL.Append(" where " + condition);
            return ExecuteNonQuery(sbSQL.ToString(), dps.ToArray());
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 通过主键，删除指定记录。
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // pId is matched against ComID, so every row with that ComID is deleted, and the
            // number of removed rows is returned.
            return DelByField(_primaryKey, pId);
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 通过指定字段，删除指定记录。
        /// </summary>
        /// <returns></returns>
        public int DelByField(string fieldName, object val)
        {
            // This uses the same splicing as GetByField. For example, fieldName "SubComType" gives
            // "delete from ComParmsSet_ComID where SubComType=@SubComType" and removes every row
            // holding that value.
            string sql = string.Format(@"delete from ComParmsSet_ComID where {0}=@{0}", fieldName);
            DbParameter[] dps = { _dbHelper.GetParam2("@" + fieldName, val) };
            return ExecuteNonQuery(sql, dps);
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 通过条件，删除指定记录
        /// </summary>
        /// <returns></returns>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sbSQL = new StringBuilder();
            List<DbParameter> dps = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dps);
            sbSQL.Append("delete from ComParmsSet_ComID where ");
            sbSQL.Append(condition);
            return ExecuteNonQuery(sbSQL.ToString(), dps.ToArray());
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 添加新记录
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns></returns>
        public int Add(ModelComParmsSetComID obj)
        {
            string sql = @"insert into ComParmsSet_ComID(ComID, SubComType, ParmName, ParmValue, InvalidMsg) values ( @ComID , @SubComType , @ParmName , @ParmValue , @InvalidMsg )";
            // Returns the rows affected, which is 1 for this single-row insert. Null strings in
            // the entity are stored as NULL through GetParams.
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 从DataSet获取实体类数据
        /// </summary>
        /// <param name="ds">数据集</param>
        public List<ModelComParmsSetComID> ToEntity(DataSet ds)
        {
            List<ModelComParmsSetComID> list = new List<ModelComParmsSetComID>();
            // Only the first table of the DataSet is read. A DataSet with no tables, or with an
            // empty first table, gives an empty list rather than null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    // The column checks run once per table rather than once per row. A result that
                    // lacks a column leaves that property at its default instead of failing on the
                    // missing column.
                    bool isExistComID = dt.Columns.Contains("ComID");
                    bool isExistSubComType = dt.Columns.Contains("SubComType");
                    bool isExistParmName = dt.Columns.Contains("ParmName");
                    bool isExistParmValue = dt.Columns.Contains("ParmValue");
                    bool isExistInvalidMsg = dt.Columns.Contains("InvalidMsg");

                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelComParmsSetComID model = new ModelComParmsSetComID();
                        if (isExistComID)
                        {
                            // A NULL ComID reads back as 0, the same value as an unset int, so the
                            // two cases cannot be told apart afterwards.
                            model.ComID = dr["ComID"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["ComID"]);
                        }
                        if (isExistSubComType)
                        {
                            model.SubComType = dr["SubComType"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["SubComType"]);
                        }
                        if (isExistParmName)
                        {
                            // Convert.ToString turns DBNull into an empty string. A ParmName
                            // stored as NULL by GetParams therefore comes back as "" rather than
                            // null.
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
        /// 数据表[ComParmsSet_ComID]
        /// 从DataReader获取实体类数据
        /// </summary>
        /// <param name="dr">数据</param>
        public List<ModelComParmsSetComID> ToEntity(DbDataReader dr)
        {
            List<ModelComParmsSetComID> list = new List<ModelComParmsSetComID>();
            try
            {
                // A null reader, or a reader with no rows, yields an empty list.
                if (dr != null && dr.HasRows)
                {
                    // Each column is checked once before the loop, so every row skips the same
                    // absent columns. This covers the paged query, whose select * returns whatever
                    // columns the table has.
                    bool isExistComID = IsExistColumn(dr, "ComID");
                    bool isExistSubComType = IsExistColumn(dr, "SubComType");
                    bool isExistParmName = IsExistColumn(dr, "ParmName");
                    bool isExistParmValue = IsExistColumn(dr, "ParmValue");
                    bool isExistInvalidMsg = IsExistColumn(dr, "InvalidMsg");

                    while (dr.Read())
                    {
                        ModelComParmsSetComID model = new ModelComParmsSetComID();
                        if (isExistComID)
                        {
                            // The same rule as in the DataSet version applies here: NULL becomes
                            // 0, and string columns below become "" when they are NULL.
                            model.ComID = dr["ComID"] == System.DBNull.Value ? 0 : Convert.ToInt32(dr["ComID"]);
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
                // Any exception raised while reading reaches the caller, and no partial list is
                // returned.
                throw exp;
            }
            return list;
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 用来通过limit offset使用查询
        /// </summary>
        /// <param name="limitNum">返回的记录</param>
        /// <param name="offsetNum">从索引开始</param>
        /// <returns></returns>
        public List<ModelComParmsSetComID> GetList(int limitNum, int offsetNum)
        {
            // This uses the same "1=@1" clause as Get(), so every row qualifies and only limit and
            // offset choose the page. For example, limitNum 10 with offsetNum 20 yields at most
            // the 21st to 30th rows of the result.
            return GetByField("1", 1, limitNum, offsetNum);
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 依据字段获得所有设备参数列表
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="val">值</param>
        /// <param name="limitNum">返回的记录</param>
        /// <param name="offsetNum">从索引开始</param>
        /// <returns></returns>
        public List<ModelComParmsSetComID> GetByField(string FieldName, object val, int limitNum, int offsetNum)
        {
            // limitNum and offsetNum are formatted into the SQL text as numbers instead of being
            // bound as parameters. The select * is mapped by ToEntity, which checks which columns
            // are present.
            string sql = string.Format(@"select * from ComParmsSet_ComID where {0}=@{0} limit {1} offset {2}", FieldName, limitNum, offsetNum);
            DbParameter[] dps = { _dbHelper.GetParam2("@" + FieldName, val) };
            using (DbDataReader dr = ExecuteDataReader(sql, dps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 数据表[ComParmsSet_ComID]
        /// 判断是否存在这个主键的记录
        /// </summary>
        /// <param name="comID">组件ID</param>
        /// <returns></returns>
        public object IsExistPrimaryKey(int comID)
        {
            string sql = "Select ComID from ComParmsSet_ComID where ComID=@ComID";
            DbParameter[] dps = { _dbHelper.GetParam2("@ComID", comID) };
            // Returns the raw scalar of the query rather than a bool. The caller has to test the
            // result itself, as GetCount does with null and DBNull.
            return ExecuteScalar(sql, dps);
        }

 
    }
}
