/*
 * Reads and writes floor component rows, either in the SimFloor_X table or in per-key tables named
 * SimFloor_{n}, and maps each row to a ModelSimFloorX. It works through the helper and Execute
 * methods that DaoBasic provides. Overloads without an integer key target SimFloor_X. Overloads
 * taking id or tableKey splice that integer into the table name, and field-name overloads splice
 * the column name, while compared values are mostly bound as parameters. Most row reads end in the
 * reader or DataSet ToEntity for plain columns, or in ToCustomEntity for joined results with extra
 * aliased columns. The comparison queries need CreateTempSimFloorX to build
 * TempSimFloor_{localTableKey} first and DropTempSimFloorX to remove it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// Data access for ModelSimFloorX rows, built on DaoBasic's execute helpers, condition, value
    /// and sort composers, and column checks.
    /// </summary>
    public class DaoSimFloorX:DaoBasic
    {
        public DaoSimFloorX(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            _tableName = "SimFloor_X";
            // The base fields are set here, but the methods below write their table names and the
            // ObjID key as literals rather than reading these fields.
            _primaryKey = "ObjID";
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="obj">对象值</param>
        /// <returns>参数集合</returns>
        public DbParameter[] GetParams(ModelSimFloorX obj)
        {
            // Builds one parameter per column for Add and both Set(obj) overloads. The assignments
            // below fill them by array position, so adding or reordering a column means
            // renumbering every index from 0 to 7.
            DbParameter[] parms = {
				_dbHelper.GetParam("@" + "ObjID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@" + "ComID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@" + "ProGuid", System.Data.DbType.String),
				_dbHelper.GetParam("@" + "OldComID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@" + "Handle", System.Data.DbType.String),
				_dbHelper.GetParam("@" + "GjCode", System.Data.DbType.String),				
				_dbHelper.GetParam("@" + "Rev", System.Data.DbType.Int32),
				_dbHelper.GetParam("@" + "DelRev", System.Data.DbType.Int32),
            };
            parms[0].Value = obj.ObjID;
            parms[1].Value = obj.ComID;
            // Null strings become DBNull.Value so the column is written as SQL NULL. The integer
            // fields are assigned directly, without any null check.
            parms[2].Value = obj.ProGuid ?? (object)DBNull.Value;
            parms[3].Value = obj.OldComID;
            parms[4].Value = obj.Handle ?? (object)DBNull.Value;
            parms[5].Value = obj.GjCode ?? (object)DBNull.Value;
            parms[6].Value = obj.Rev;
            parms[7].Value = obj.DelRev;

            return parms;
        }

        //获取
        //返回列表
        public List<ModelSimFloorX> Get() //获取所有
        {
            // Selects every row by comparing a constant with itself. GetByField("1", 1) yields
            // "where 1=@1" with @1 bound to 1, which is true for every row.
            return GetByField("1", 1);
        }
        public List<ModelSimFloorX> GetByField(string fieldName, object val)
        {
            // fieldName is formatted in twice, once as the column and once as the parameter name.
            // For example, "Handle" gives "where Handle=@Handle". Only val is bound, so fieldName
            // must be a column name the database accepts.
            string sql = string.Format("select ObjID, ComID, ProGuid, OldComID, Handle, GjCode, Rev, DelRev from SimFloor_X where {0}=@{0}",
                fieldName);
            DbParameter[] parames = {
				_dbHelper.GetParam2("@"+fieldName, val)
            };

            // ToEntity drains the reader into a list before the using block disposes it, so the
            // caller never sees an open reader.
            using (DbDataReader dr = ExecuteDataReader(sql, parames))
            {
                return ToEntity(dr);
            }
        }

        public ModelSimFloorX GetById(object val)
        {
            List<ModelSimFloorX> list = GetByField("ObjID", val);
            // Returns the first match, or null when no row has that ObjID.
            return (list.Count > 0) ? list[0] : null;
        }

        public List<ModelSimFloorX> Get(Dictionary<string, object> conditions, List<string> sortFields = null) //获取所有
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            // ComposeCondition receives the same parameter list that is later handed to the
            // command, so its parameters travel with the where text it returns.
            var strWhere = ComposeCondition(conditions, parames);

            // The text ends in "where" and strWhere is appended right after it, with no space
            // added here.
            strSql.Append("select ObjID, ComID, ProGuid, OldComID, Handle, GjCode, Rev, DelRev from SimFloor_X where");
            strSql.Append(strWhere);
            // Without sortFields no ordering clause is added, so row order is whatever the
            // database returns.
            if (sortFields != null)
                strSql.Append(ComposeSort(sortFields));

            using (DbDataReader dr = ExecuteDataReader(strSql.ToString(), parames.ToArray()))
            {
                return ToEntity(dr);
            }
        }
        //查找
        public int GetCount(string fieldName, object val)
        {
            // Wraps one field/value pair in a single-entry condition dictionary so that both count
            // paths share one query builder.
            return GetCount(
                new Dictionary<string, object>() { { fieldName, val } }
            );
        }

        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            var strWhere = ComposeCondition(conditions, parames);

            strSql.Append("select count(1) from SimFloor_X where");
            strSql.Append(strWhere);
            // ExecuteScalar returns an object. A null or DBNull result is reported as 0, and any
            // other value is converted with Convert.ToInt32.
            object obj = ExecuteScalar(strSql.ToString(), parames.ToArray());
            if (obj == null || obj is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 判断数据是否存在
        /// </summary>
        /// <param name="pId">主键ID</param>
        public bool IsExist(object pId)
        {
            // True when at least one row has that ObjID. The count is computed in full rather than
            // stopping at the first hit.
            return GetCount("ObjID", pId) > 0;
        }
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="obj">对象值</param>
        /// <returns>影响行数</returns>
        public int Set(ModelSimFloorX obj)
        {
            // Writes every column, including ObjID set to its own value, for the row whose ObjID
            // matches obj.ObjID. Returns 0 when no such row exists.
            string strSql = "update SimFloor_X set ObjID=@ObjID , ComID=@ComID , ProGuid=@ProGuid , OldComID=@OldComID , Handle=@Handle , GjCode=@GjCode , Rev=@Rev , DelRev=@DelRev where ObjID=@ObjID ";
            return ExecuteNonQuery(strSql, GetParams(obj));
        }
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            // Conditions and then values add their parameters to one shared list, which is passed
            // to the command as a whole even though the SET text comes before WHERE.
            var strWhere = ComposeCondition(conditions, parames);
            var strValue = ComposeValue(values, parames);

            strSql.Append("update SimFloor_X set ");
            strSql.Append(strValue);
            strSql.Append(" where " + strWhere);
            return ExecuteNonQuery(strSql.ToString(), parames.ToArray());
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pId">主键ID</param>
        /// <returns>影响行数</returns>
        public int Del(string pId)
        {
            // The string pId is bound as the ObjID value.
            return DelByField("ObjID", pId);
        }
        public int DelByField(string fieldName, object val)
        {
            // Deletes every row whose fieldName column equals val, not just one row, and returns
            // the number removed.
            string strSql = string.Format("delete from SimFloor_X where {0}=@{0}",
                fieldName);
            DbParameter[] parames = {
				_dbHelper.GetParam2("@"+fieldName, val)
            };

            return ExecuteNonQuery(strSql, parames);
        }
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            var strWhere = ComposeCondition(conditions, parames);

            // Unlike the select and count builders, this text ends in "where " with a trailing
            // space before strWhere.
            strSql.Append("delete from SimFloor_X where ");
            strSql.Append(strWhere);
            return ExecuteNonQuery(strSql.ToString(), parames.ToArray());
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="obj">对象值</param>
        /// <returns>影响行数</returns>
        public int Add(ModelSimFloorX obj)
        {
            // Inserts all eight columns, ObjID included, so the caller supplies the key.
            string strSql = "insert into SimFloor_X(ObjID, ComID, ProGuid, OldComID, Handle, GjCode, Rev, DelRev) values ( @ObjID , @ComID , @ProGuid , @OldComID , @Handle , @GjCode , @Rev , @DelRev )";
            return ExecuteNonQuery(strSql, GetParams(obj));
        }

        /// <summary>
        /// 把DataSet转换成Model对象
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <returns>Model数据</returns>
        public List<ModelSimFloorX> ToEntity(DataSet ds)
        {
            List<ModelSimFloorX> objList = new List<ModelSimFloorX>();

            // Only the first table of the DataSet is read. A DataSet with no tables or no rows
            // yields an empty list, never null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table, so a query that returns only some
                    // columns still maps. Fields whose column is absent keep the model's default
                    // value.
                    bool existObjID = dt.Columns.Contains("ObjID");
                    bool existComID = dt.Columns.Contains("ComID");
                    bool existProGuid = dt.Columns.Contains("ProGuid");
                    bool existOldComID = dt.Columns.Contains("OldComID");
                    bool existHandle = dt.Columns.Contains("Handle");
                    bool existGjCode = dt.Columns.Contains("GjCode");
                    bool existRev = dt.Columns.Contains("Rev");
                    bool existDelRev = dt.Columns.Contains("DelRev");

                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorX model = new ModelSimFloorX();

                        // A NULL integer column maps to 0, so 0 cannot be told apart from NULL
                        // after mapping.
                        if (existObjID) { if (dr["ObjID"] == DBNull.Value) model.ObjID = 0; else model.ObjID = Convert.ToInt32(dr["ObjID"]); };
                        if (existComID) { if (dr["ComID"] == DBNull.Value) model.ComID = 0; else model.ComID = Convert.ToInt32(dr["ComID"]); };
                        // Convert.ToString(DBNull.Value) returns an empty string. A NULL ProGuid,
                        // Handle or GjCode therefore reads back as "" even though GetParams wrote
                        // null as DBNull.
                        if (existProGuid) { model.ProGuid = Convert.ToString(dr["ProGuid"]); };
                        if (existOldComID) { if (dr["OldComID"] == DBNull.Value) model.OldComID = 0; else model.OldComID = Convert.ToInt32(dr["OldComID"]); };
                        if (existHandle) { model.Handle = Convert.ToString(dr["Handle"]); };
                        if (existGjCode) { model.GjCode = Convert.ToString(dr["GjCode"]); };
                        if (existRev) { if (dr["Rev"] == DBNull.Value) model.Rev = 0; else model.Rev = Convert.ToInt32(dr["Rev"]); };
                        if (existDelRev) { if (dr["DelRev"] == DBNull.Value) model.DelRev = 0; else model.DelRev = Convert.ToInt32(dr["DelRev"]); };
                        objList.Add(model);
                    }
                }
            }

            return objList;
        }

        /// <summary>
        /// 把DbDataReader转换成Model对象
        /// </summary>
        /// <param name="dr">DbDataReader</param>
        /// <returns>Model数据</returns>
        public List<ModelSimFloorX> ToEntity(DbDataReader dr)
        {
            List<ModelSimFloorX> objList = new List<ModelSimFloorX>();
            try
            {
                // A null reader or one without rows yields an empty list. The column checks run
                // once, before the first Read.
                if (dr != null && dr.HasRows)
                {
                    //ObjID
                    bool existObjID = IsExistColumn(dr, "ObjID");
                    //ComID
                    bool existComID = IsExistColumn(dr, "ComID");
                    //ProGuid
                    bool existProGuid = IsExistColumn(dr, "ProGuid");
                    //OldComID
                    bool existOldComID = IsExistColumn(dr, "OldComID");
                    //Handle
                    bool existHandle = IsExistColumn(dr, "Handle");
                    //GjCode
                    bool existGjCode = IsExistColumn(dr, "GjCode");
                    //Rev
                    bool existRev = IsExistColumn(dr, "Rev");
                    //DelRev
                    bool existDelRev = IsExistColumn(dr, "DelRev");

                    // Reads forward through every row, so the reader is exhausted once this
                    // returns.
                    while (dr.Read())
                    {
                        ModelSimFloorX model = new ModelSimFloorX();
                        if (existObjID) { if (dr["ObjID"] == DBNull.Value) model.ObjID = 0; else model.ObjID = Convert.ToInt32(dr["ObjID"]); };
                        if (existComID) { if (dr["ComID"] == DBNull.Value) model.ComID = 0; else model.ComID = Convert.ToInt32(dr["ComID"]); };
                        if (existProGuid) { model.ProGuid = Convert.ToString(dr["ProGuid"]); };
                        if (existOldComID) { if (dr["OldComID"] == DBNull.Value) model.OldComID = 0; else model.OldComID = Convert.ToInt32(dr["OldComID"]); };
                        if (existHandle) { model.Handle = Convert.ToString(dr["Handle"]); };
                        if (existGjCode) { model.GjCode = Convert.ToString(dr["GjCode"]); };
                        if (existRev) { if (dr["Rev"] == DBNull.Value) model.Rev = 0; else model.Rev = Convert.ToInt32(dr["Rev"]); };
                        if (existDelRev) { if (dr["DelRev"] == DBNull.Value) model.DelRev = 0; else model.DelRev = Convert.ToInt32(dr["DelRev"]); };
                        objList.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return objList;
        }

        /// <summary>
        /// 获取指定工程的限定数量的对象列表
        /// </summary>
        /// <param name="id">分表ID</param>
        /// <param name="limitNum">限定数量</param>
        /// <param name="offsetNum">起始数量</param>
        /// <param name="proguid">工程Guid</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetList(int id, int limitNum, int offsetNum, string proguid)
        {
            //分页相关数据
            string sql = string.Format("select * from SimFloor_" + id + " where Proguid=@Proguid limit {0} offset {1}",
                limitNum, offsetNum);
            // For example, id 3, limitNum 50 and offsetNum 100 give "select * from SimFloor_3
            // where Proguid=@Proguid limit 50 offset 100". No ordering clause is added, so which
            // rows fill each page is up to the database.
            DbParameter[] parames = {
                _dbHelper.GetParam2("@"+"Proguid", proguid)                
            };
            // This overload loads a DataSet and maps it with the DataSet ToEntity, while the other
            // paged read uses a reader.
            DataSet ds = ExecuteDataSet(sql, parames);
            return ToEntity(ds);
        }
        /// <summary>
        /// 获取限定数量的对象列表
        /// </summary>
        /// <param name="id">分表ID</param>
        /// <param name="limitNum">限定数量</param>
        /// <param name="offsetNum">起始数量</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetList(int id, int limitNum, int offsetNum)
        {
            // Reuses the "1"=@1 always-true condition from Get(), here with the table key and
            // paging.
            return GetByField("1", 1, id, limitNum, offsetNum);
        }


        /// <summary>
        /// 根据某个字段获取数据
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段名值</param>
        /// <param name="id">分表ID</param>
        /// <param name="limitNum">限定数量</param>  
        /// <param name="offsetNum">起始数量</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetByField(string fieldName, object val, int id, int limitNum, int offsetNum)
        {
            //分页相关数据
            string sql = string.Format("select * from SimFloor_" + id + " where {0}=@{0} limit {1} offset {2}",
                fieldName, limitNum, offsetNum);
            // The table key goes into the table name, fieldName into the column and parameter
            // name, and the limit and offset numbers into the text. Only val is bound.
            DbParameter[] parames = {
				_dbHelper.GetParam2("@"+fieldName, val)
            };

            using (DbDataReader dr = ExecuteDataReader(sql, parames))
            {
                return ToEntity(dr);
            }
        }
        /// <summary>
        /// 根据指定字段和值获取对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段值</param>  
        /// <param name="id">分表的ID，必须</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetByField(string fieldName, object val, int id)
        {
            // Unpaged lookup in SimFloor_{id}. The select * result is mapped by ToEntity's column
            // checks, so extra columns are ignored.
            string sql = string.Format("select * from SimFloor_" + id + " where {0}=@{0}", fieldName);
            DbParameter[] parames = {
				_dbHelper.GetParam2("@"+fieldName, val)
            };

            using (DbDataReader dr = ExecuteDataReader(sql, parames))
            {
                return ToEntity(dr);
            }
        }
        /// <summary>
        /// 获取实体对象
        /// </summary>
        /// <param name="id">分表ID</param>
        /// <param name="val">主键对应的值</param>
        /// <returns>Model数据</returns>
        public ModelSimFloorX GetById(int id, object val)
        {
            // Returns the first row of SimFloor_{id} with that ObjID, or null when there is none.
            List<ModelSimFloorX> list = GetByField("ObjID", val, id);
            return (list.Count > 0) ? list[0] : null;
        }

        /// <summary>
        ///  获取列表
        /// </summary>
        public List<ModelSimFloorX> Get(int id, Dictionary<string, object> conditions, List<string> sortFields = null) //获取所有
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            var strWhere = ComposeCondition(conditions, parames);

            // Same composition as the SimFloor_X overload, but with the table key spliced into the
            // table name.
            strSql.Append("select ObjID, ComID, ProGuid, OldComID, Handle, GjCode, Rev, DelRev from SimFloor_" + id + " where");
            strSql.Append(strWhere);
            if (sortFields != null)
                strSql.Append(ComposeSort(sortFields));

            using (DbDataReader dr = ExecuteDataReader(strSql.ToString(), parames.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        ///  查找
        /// </summary>
        public int GetCount(int id, string fieldName, object val)
        {
            return GetCount(id,
                new Dictionary<string, object>() { { fieldName, val } }
            );
        }

        public int GetCount(int id, Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            var strWhere = ComposeCondition(conditions, parames);

            strSql.Append("select count(1) from SimFloor_" + id + " where");
            strSql.Append(strWhere);
           // Uses ExecuteIntScalar rather than the ExecuteScalar plus null-check path of the
           // SimFloor_X overload.
           return  ExecuteIntScalar(strSql.ToString(), parames.ToArray());
        }
        /// <summary>
        /// 判断数据是否存在
        /// </summary>
        /// <param name="pId">主键ID</param>
        /// <param name="id">分表ID</param>
        /// <returns>是否存在</returns>
        public bool IsExist(object pId, int id)
        {
            // The argument order is (pId, id) here, while GetCount takes the table key first.
            return GetCount(id, "ObjID", pId) > 0;
        }
        public bool IsExist(string fieldName, object val, int id)
        {
            // True when at least one row in SimFloor_{id} has val in fieldName.
            return GetCount(id,fieldName, val) > 0;
        }
        public bool IsExist(Dictionary<string, object> conditions, int id)
        {
            // True when the composed conditions match at least one row of SimFloor_{id}.
            return GetCount(id,conditions) > 0;
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="obj">对象值</param>
        /// <param name="id">分表ID</param>
        /// <returns>影响行数</returns>
        public int Set(ModelSimFloorX obj, int id)
        {
            // {0} is the table key. All columns are rewritten for the row whose ObjID equals
            // obj.ObjID, using the same parameters as Add.
            string strSql = string.Format("update SimFloor_{0} set ObjID=@ObjID , ComID=@ComID , ProGuid=@ProGuid , OldComID=@OldComID , Handle=@Handle , GjCode=@GjCode , Rev=@Rev , DelRev=@DelRev where ObjID=@ObjID ",
               id);
            return ExecuteNonQuery(strSql, GetParams(obj));
        }
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions, int id)
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            // As in the unkeyed overload, condition parameters are added to the shared list before
            // value parameters.
            var strWhere = ComposeCondition(conditions, parames);
            var strValue = ComposeValue(values, parames);

            strSql.Append("update SimFloor_" + id + " set ");
            strSql.Append(strValue);
            strSql.Append(" where " + strWhere);

            return ExecuteNonQuery(strSql.ToString(), parames.ToArray());
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pId">主键ID</param>
        /// <param name="id">分表ID</param>
        /// <returns>影响行数</returns>
        public int Del(string pId, int id)
        {
            // Removes the row or rows of SimFloor_{id} whose ObjID equals pId.
            return DelByField("ObjID", pId, id);
        }

        public int DelByField(string fieldName, object val, int id)
        {
            // {0} is the table key and {1} the column, which is used both as the column and as the
            // parameter name.
            string strSql = string.Format("delete from SimFloor_{0} where {1}=@{1}", id,
                fieldName);
            DbParameter[] parames = {
				_dbHelper.GetParam2("@"+fieldName, val)
            };

            return ExecuteNonQuery(strSql, parames);
        }
        public int Del(Dictionary<string, object> conditions, int id)
        {
            StringBuilder strSql = new StringBuilder();
            //添加参数
            List<DbParameter> parames = new List<DbParameter>();
            var strWhere = ComposeCondition(conditions, parames);

            // Deletes every row of SimFloor_{id} that the composed conditions match.
            strSql.Append("delete from SimFloor_" + id + " where ");
            strSql.Append(strWhere);
            return ExecuteNonQuery(strSql.ToString(), parames.ToArray());
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="obj">对象值</param>
        /// <param name="id">分表ID</param>
        /// <returns>影响行数</returns>
        public int Add(ModelSimFloorX obj, int id)
        {
            // Same insert as Add(obj), but into SimFloor_{id}.
            string strSql = string.Format("insert into SimFloor_{0}(ObjID, ComID, ProGuid, OldComID, Handle, GjCode, Rev, DelRev) values ( @ObjID , @ComID , @ProGuid , @OldComID , @Handle , @GjCode , @Rev , @DelRev )", id);
            return ExecuteNonQuery(strSql, GetParams(obj));
        }

        /// <summary>
        /// 获取已删除对象的列表
        /// </summary>
        /// <param name="conn">链接对象</param>
        /// <param name="localTableKey">本地分表ID</param>
        /// <param name="tableKey">服务器分表ID</param>
        /// <param name="proGuid">工程Guid</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> FindDeleteObj(DbConnection conn, int localTableKey, int tableKey, string proGuid)
        {
            // Selects local rows of the project that are current in TempSimFloor_{localTableKey},
            // matched on oldcomid, handle and rev. Rows must have delrev 0 and oldcomid above 0.
            // Only rows whose (oldcomid, handle) pair has no row in BB.SimFloor_{tableKey} are
            // kept; the LEFT JOIN plus "s.oldcomid IS NULL" finds those missing pairs.
            string sql = string.Format(@"SELECT a.*
                                          FROM SimFloor_{0} AS a
                                               INNER JOIN
                                              TempSimFloor_{0}
                                               AS p ON a.oldcomid = p.oldcomid AND 
                                                       a.handle = p.handle AND 
                                                       a.rev = p.rev
                                               LEFT JOIN
                                               BB.SimFloor_{1} AS s ON s.oldcomid = p.oldcomid AND 
                                                                       s.handle = p.handle
                                         WHERE 
                                               a.proguid = @ProGuid AND        
                                               a.delrev = 0 AND
                                               a.oldcomid>0 AND 
                                               s.oldcomid IS NULL;", localTableKey, tableKey);
            DbParameter[] parames = {
                _dbHelper.GetParam2("@ProGuid", proGuid)
            };
            // Runs on the caller's conn, so TempSimFloor_{localTableKey} must already exist and be
            // visible on that connection.
            DataSet ds = _dbHelper.ExecuteDataSet(conn, CommandType.Text, sql, parames);
            return ToEntity(ds);
        }

        /// <summary>
        /// 获取新增对象的列表
        /// </summary>
        /// <param name="conn">链接对象</param>
        /// <param name="localTableKey">本地分表ID</param>
        /// <param name="tableKey">服务器分表ID</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> FindAddObj(DbConnection conn, int tableKey, int localTableKey)
        {           
            // The parameters are (tableKey, localTableKey), the reverse of FindDeleteObj. Selects
            // rows of BB.SimFloor_{tableKey} with oldcomid above 0 whose (oldcomid, handle) pair
            // is absent from the temp table. There is no project filter.
            string sql = string.Format(@"SELECT S.*
                                          FROM BB.SimFloor_{1} AS S
                                               LEFT JOIN
                                               TempSimFloor_{0} AS p ON s.oldcomid = p.oldcomid AND 
                                                                      s.handle = p.handle
                                         WHERE p.oldcomid IS NULL and S.[oldcomid]>0;", localTableKey, tableKey);
            // No parameters are bound, because both table keys are integers formatted into the
            // text.
            DataSet ds = _dbHelper.ExecuteDataSet(conn, CommandType.Text, sql);
            return ToEntity(ds);
        }

        /// <summary>
        /// 获取新增对象的列表和对象的标高
        /// </summary>
        /// <param name="conn">链接对象</param>
        /// <param name="localTableKey">本地分表ID</param>
        /// <param name="tableKey">服务器分表ID</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> FindAddObjWithElevation(DbConnection conn, int tableKey, int localTableKey)
        {   
            // Same new-row selection as FindAddObj, but the INNER JOIN to gjjminfo_5D on comid and
            // handle = cadhandle drops new rows with no match there. The dingbg and dibg columns
            // come back as TopElevation and BottomElevation.
            string sql = string.Format(@"SELECT S.*,
                                               G.dingbg AS TopElevation,
                                               G.dibg AS BottomElevation
                                          FROM BB.SimFloor_{1} AS S
                                               LEFT JOIN
                                               TempSimFloor_{0} AS p ON s.oldcomid = p.oldcomid AND 
                                                                        s.handle = p.handle
                                               INNER JOIN
                                               gjjminfo_5D G ON S.comid = G.comid AND 
                                                                S.handle = G.cadhandle
                                         WHERE p.oldcomid IS NULL AND 
                                               S.oldcomid > 0;
                                        ;", localTableKey, tableKey);
            DataSet ds = _dbHelper.ExecuteDataSet(conn, CommandType.Text, sql);
            // ToCustomEntity is used because ToEntity would not map the elevation aliases.
            return ToCustomEntity(ds);
        }

        /// <summary>
        /// 获取修改对象的列表
        /// </summary>
        /// <param name="conn">链接对象</param>
        /// <param name="localTableKey">本地分表ID</param>
        /// <param name="tableKey">服务器分表ID</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> FindUpdateObj(DbConnection conn, int tableKey, int localTableKey)
        {   
            // Pairs each temp row with the BB.SimFloor_{tableKey} row that has the same OldComid
            // and Handle but a different GjCode. Result2.* supplies the local ObjID and GjCode,
            // the BB row's objid is returned as OldObjId, and its Gjcode as NewGjCode. Under SQL
            // comparison rules a NULL GjCode on either side never satisfies <>.
            string sql = string.Format(@"SELECT S.objid AS OldObjId,
                                               S.Gjcode AS NewGjCode,
                                               Result2.*
                                          FROM TempSimFloor_{0} Result2
                                               INNER JOIN
                                               BB.SimFloor_{1} S ON S.OldComid = Result2.OldComid AND 
                                                                  S.Handle = Result2.Handle AND 
                                                                  S.GjCode <> Result2.GjCode;", localTableKey, tableKey);
            DataSet ds = _dbHelper.ExecuteDataSet(conn, CommandType.Text, sql);
            // Mapped with ToCustomEntity so that OldObjId and NewGjCode reach the model.
            return ToCustomEntity(ds);
        }

        /// <summary>
        /// 获取修改对象的列表和对象的标高
        /// </summary>
        /// <param name="conn">链接对象</param>
        /// <param name="localTableKey">本地分表ID</param>
        /// <param name="tableKey">服务器分表ID</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> FindUpdateObjWithElevation(DbConnection conn, int tableKey, int localTableKey)
        {       
            // Adds elevations to FindUpdateObj. Here gjjminfo_5D.comid is matched against the temp
            // row's oldcomid, whereas FindAddObjWithElevation matches it against the BB row's
            // comid. Pairs without a gjjminfo_5D match are dropped.
            string sql = string.Format(@"SELECT S.objid AS OldObjId,
                                               S.Gjcode AS NewGjCode,
                                               Result2.*,
                                               G.dingbg AS TopElevation,
                                               G.dibg AS BottomElevation
                                          FROM TempSimFloor_{0} Result2
                                               INNER JOIN
                                               BB.SimFloor_{1} S ON S.OldComid = Result2.OldComid AND 
                                                                    S.Handle = Result2.Handle AND 
                                                                    S.GjCode <> Result2.GjCode
                                               INNER JOIN
                                               gjjminfo_5D G ON Result2.oldcomid = G.comid AND 
                                                                S.handle = G.cadhandle;", localTableKey, tableKey);
            DataSet ds = _dbHelper.ExecuteDataSet(conn, CommandType.Text, sql);
            return ToCustomEntity(ds);
        }

        /// <summary>
        /// 把DataSet转换成ModelSimFloorX列表
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <returns>Model数据</returns>
        public List<ModelSimFloorX> ToCustomEntity(DataSet ds)
        {
            List<ModelSimFloorX> objList = new List<ModelSimFloorX>();

            // Only the first table is read. An empty or table-less DataSet gives an empty list.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorX model = new ModelSimFloorX();
                        // Columns.Contains is checked for every row rather than once. Each field
                        // is set only when its column or alias is present in this result, so the
                        // same mapper serves all four Find*WithElevation and update shapes.
                        if (dt.Columns.Contains("ObjID")) { if (dr["ObjID"] == DBNull.Value) model.ObjID = 0; else model.ObjID = Convert.ToInt32(dr["ObjID"]); }
                        if (dt.Columns.Contains("ProGuid")) { model.ProGuid = Convert.ToString(dr["ProGuid"]); }
                        if (dt.Columns.Contains("OldComID")) { if (dr["OldComID"] == DBNull.Value) model.OldComID = 0; else model.OldComID = Convert.ToInt32(dr["OldComID"]); }
                        if (dt.Columns.Contains("ComID")) { if (dr["ComID"] == DBNull.Value) model.ComID = 0; else model.ComID = Convert.ToInt32(dr["ComID"]); }
                        if (dt.Columns.Contains("Handle")) { model.Handle = Convert.ToString(dr["Handle"]); }
                        if (dt.Columns.Contains("GjCode")) { model.GjCode = Convert.ToString(dr["GjCode"]); }
                        // OldObjId is filled only by queries that alias a column to that name,
                        // such as the update comparisons. NULL maps to 0.
                        if (dt.Columns.Contains("OldObjId")) { if (dr["OldObjId"] == DBNull.Value) model.OldObjId = 0; else model.OldObjId = Convert.ToInt32(dr["OldObjId"]); }
                        if (dt.Columns.Contains("NewGjCode")) { model.NewGjCode = Convert.ToString(dr["NewGjCode"]); }
                        // Elevations are kept as strings. A NULL elevation becomes "" through
                        // Convert.ToString.
                        if (dt.Columns.Contains("TopElevation")) { model.TopElevation = Convert.ToString(dr["TopElevation"]); }
                        if (dt.Columns.Contains("BottomElevation")) { model.BottomElevation = Convert.ToString(dr["BottomElevation"]); }
                        if (dt.Columns.Contains("Rev")) { if (dr["Rev"] == DBNull.Value) model.Rev = 0; else model.Rev = Convert.ToInt32(dr["Rev"]); }
                        if (dt.Columns.Contains("DelRev")) { if (dr["DelRev"] == DBNull.Value) model.DelRev = 0; else model.DelRev = Convert.ToInt32(dr["DelRev"]); }
                        objList.Add(model);
                    }
                }
            }

            return objList;
        }

        /// <summary>
        /// 获取限定数量的组件名称列表
        /// </summary>
        /// <param name="id">分表ID</param>
        /// <param name="limitNum">限定数量</param>
        /// <param name="offsetNum">起始数量</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetJoinList(int id, int limitNum, int offsetNum)
        {
            // Returns only ObjID, ComName and ComType for each row. Every other model field keeps
            // its default.
            List<ModelSimFloorX> objList = new List<ModelSimFloorX>();
            //分页相关数据
            string sql = string.Format("select A.ObjID,B.ComName,B.ComType from SimFloor_{0}  A inner join Components B on A.ComID=B.ID limit {1} offset {2}", id,
                limitNum, offsetNum);
            // A page of SimFloor_{id} joined to Components on ComID = ID. The limit and offset are
            // formatted into the text and nothing is bound.
            DataSet ds = ExecuteDataSet(sql);
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorX model = new ModelSimFloorX();
                        if (dt.Columns.Contains("ObjID")) { if (dr["ObjID"] == DBNull.Value) model.ObjID = 0; else model.ObjID = Convert.ToInt32(dr["ObjID"]); }
                        if (dt.Columns.Contains("ComName")) { model.ComName = Convert.ToString(dr["ComName"]); }
                        if (dt.Columns.Contains("ComType"))
                        {
                            // A NULL ComType maps to 0, like the other integer columns.
                            if (dr["ComType"] == DBNull.Value)
                            {
                                model.ComType = 0;
                            }
                            else
                            {
                                model.ComType = Convert.ToInt32(dr["ComType"]);
                            }
                        }
                        objList.Add(model);
                    }
                }
            }
            return objList;
        }

        /// <summary>
        /// 获取多个子工程里指定类型组件列表
        /// </summary>
        /// <param name="floorids">子工程编号列表</param>
        /// <param name="comTypes">组件类型</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetSimFloorCompent(List<int> floorids,List<int> comTypes)
        {
            // Both lists must be non-empty. Otherwise the parentheses in the final text stay
            // empty.
            StringBuilder sbFloor=new StringBuilder();
            StringBuilder sbComType=new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from ");
            floorids.ForEach(fid =>
            {
                // Each floor adds one select joined to Components and restricted to that floor's
                // floorid, followed by a ";" separator that is turned into UNION ALL below.
                sbFloor.Append(string.Format("select SimFloor_{0}.*,Components.ComType from SimFloor_{1} ", fid,fid));
                sbFloor.Append(string.Format("inner join Components on Components.ID =SimFloor_{0}.ComID and floorid={1} ", fid,fid));
                sbFloor.Append(";");
            });
            sbSql.Append("( ");
            // Trim drops the outer separators and Replace turns the inner ones into UNION ALL. For
            // floorids [2,5] this gives "select SimFloor_2.*,... floorid=2  Union all select
            // SimFloor_5.*,... floorid=5". Every table must therefore have the same columns.
            sbSql.Append(sbFloor.ToString().Trim(';').Replace(";", " Union all "));
            sbSql.Append(") ");
            comTypes.ForEach(comtype =>
            {
                sbComType.Append(string.Format("select {0} ", comtype));
                sbComType.Append(";");
            });
            sbSql.Append("where  ComType in ( ");
            // comTypes [1,4] become "ComType in ( select 1  Union all select 4 )", with the
            // integers written directly into the text.
            sbSql.Append(sbComType.ToString().Trim(';').Replace(";", " Union all "));
            sbSql.Append(") ");

            DataSet ds = ExecuteDataSet(sbSql.ToString(), new DbParameter[]{});
            // ToEntity does not map ComType, so that column only filters the rows and never
            // reaches the model.
            return ToEntity(ds);
        }

        /// <summary>
        ///  自定义设置
        /// </summary>
        public int CustomSet(int tableKey,string gjCode,int objId)
        {   
            // Changes only GjCode of the row in SimFloor_{tableKey} with that ObjId, and returns
            // the affected row count.
            string strSql = "update SimFloor_" + tableKey + " Set GjCode=@GjCode Where ObjId=@Objid";
            DbParameter[] parames = {
                _dbHelper.GetParam2("@GjCode", gjCode),
                _dbHelper.GetParam2("@ObjId", objId),
            };
            return ExecuteNonQuery(strSql, parames);
        }

        public List<string> GeObjIDsByHanldes(List<string> handles)
        {
            string hanlderStr = "";
            List<DbParameter> parames = new List<DbParameter>();
            // Creates one numbered placeholder per handle. For ["A","B"] the list becomes
            // "@handle0,@handle1,", with "A" and "B" bound to those names.
            for (int i = 0; i < handles.Count; i++)
            {
                hanlderStr += "@handle" + i + ",";
                parames.Add(_dbHelper.GetParam2("@handle" + i, handles[i]));
            }
            // Removes the trailing comma. An empty handles list leaves "in ()".
            hanlderStr=hanlderStr.Trim(',');

            // Looks up ids in gjindexinfo rather than in a SimFloor table, and returns each id as
            // a string.
            var sql=string.Format(@"SELECT id FROM gjindexinfo where handle in ({0});",hanlderStr);

            var ds = ExecuteDataSet(sql.ToString(), parames.ToArray());
            var list=new List<string>();
            // A null DataSet or one with no tables gives an empty list.
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    list.Add(dr["id"].ToString());
                } 
            }
            return list;
        }

        /// <summary>
        /// ObjIDs of the floor's entities whose handle is one of handles (the old viewer's
        /// SimFloor_{floorid} table holds the handle itself).
        /// </summary>
        public List<string> GetFloorIDListByHanldes(List<string> handles, string floorid)
        {
            List<DbParameter> parames = new List<DbParameter>();
            for (int i = 0; i < handles.Count; i++)
            {
                // The placeholder names are taken back from the parameters below, so the SQL text
                // and the bound values cannot drift apart.
                parames.Add(_dbHelper.GetParam2("@handle" + i, handles[i]));
            }
            // Convert.ToInt32 throws on a non-numeric floorid, so only an integer can reach the
            // table name.
            string sql = string.Format("SELECT ObjID FROM SimFloor_{0} where Handle in ({1});", Convert.ToInt32(floorid),
                string.Join(",", parames.Select(p => p.ParameterName)));
            var list = new List<string>();
            // Tables[0] is read without a count check, unlike GeObjIDsByHanldes.
            foreach (DataRow dr in ExecuteDataSet(sql, parames.ToArray()).Tables[0].Rows)
            {
                list.Add(dr["ObjID"].ToString());
            }
            return list;
        }

        /// <summary>
        /// 创建临时表
        /// </summary>
        /// <param name="localTableKey">本地表分表ID</param>
        /// <param name="proguid">工程Guid</param>
        public void CreateTempSimFloorX(int localTableKey, string proguid)
        {
            //创建临时表
            string sqlTemp = "CREATE TEMP TABLE  TempSimFloor_" + localTableKey +
                             "( ObjID int primary key not null,ComID int,ProGuid text,OldComID int,Handle text,GjCode text,Rev int,DelRev int) ";
            // Creates a temp table with the SimFloor columns, named only by localTableKey. Without
            // IF NOT EXISTS, a second create under the same key fails until DropTempSimFloorX has
            // run.
            ExecuteNonQuery(sqlTemp);

            //插入符合要求的数据
            string sql =
                string.Format(@"INSERT INTO TempSimFloor_{0} (
                                                 objid,
                                                 comid,
                                                 proguid,
                                                 oldcomid,
                                                 handle,
                                                 gjcode,
                                                 rev,
                                                 delrev
                                             )
                                             SELECT a.objid objid,
                                                    a.comid comid,
                                                    a.proguid proguid,
                                                    a.oldcomid oldcomid,
                                                    a.handle handle,
                                                    a.gjcode gjcode,
                                                    a.rev rev,
                                                    a.delrev delrev
                                               FROM SimFloor_{0} AS a
                                                    INNER JOIN
                                                    (
                                                        SELECT OldComId,
                                                               Handle,
                                                               max(rev) AS rev
                                                          FROM SimFloor_{0}
                                                         WHERE proguid = @ProGuid 
                                                         GROUP BY OldComId,
                                                                  Handle
                                                    )
                                                    AS p ON a.oldcomid = p.oldcomid AND 
                                                            a.handle = p.handle AND 
                                                            a.rev = p.rev and a.proguid = @ProGuid;",localTableKey) ;
            // The insert above copies, for the project, each (OldComId, Handle) row at its highest
            // rev. Rows sharing the top rev are all copied, and rows with a non-zero delrev are
            // included. For example, revs 1, 2 and 3 of one handle store only the rev 3 row.
            DbParameter[] parames = {
                _dbHelper.GetParam2("@ProGuid", proguid)
            };

            // Fills the temp table that FindDeleteObj, FindAddObj and FindUpdateObj, with their
            // elevation variants, join against.
            ExecuteNonQuery(sql, parames);
        }


        /// <summary>
        /// 删除临时表
        /// </summary>
        /// <param name="localTableKey">本地表分表ID</param>
        public void DropTempSimFloorX(int localTableKey)
        {   
            // Drops the temp table created for this key, so CreateTempSimFloorX can run again with
            // it.
            string sql = string.Format("drop table TempSimFloor_{0}", localTableKey);
            ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 获取限定数量的带有标高的对象列表
        /// </summary>
        /// <param name="id">分表ID</param>
        /// <param name="limitNum">限定数量</param>
        /// <param name="offsetNum">起始数量</param>
        /// <returns>Model集合</returns>
        public List<ModelSimFloorX> GetObjElevation(int id, int limitNum, int offsetNum)
        {

            // The table key appears twice: it is formatted into SimFloor_{id} and bound as @id to
            // filter gjjminfo_5D by floorid. Rows are joined on comid and handle = cadhandle, and
            // paged by the formatted limit and offset.
            string strSql =string.Format(@"select objid,s.comid as comid,oldcomid,s.handle as handle,gjcode,dingbg as TopElevation,dibg as BottomElevation from SimFloor_{0} S inner join (select * from gjjminfo_5D where floorid=@id) G on S.comid=G.comid and S.handle=G.cadhandle limit {1} offset {2}",id,limitNum,offsetNum);
            DbParameter[] parames = {
				_dbHelper.GetParam2("@id", id),
            };
            DataSet ds= ExecuteDataSet(strSql, parames);
            // ProGuid, Rev and DelRev are not selected, so they keep their defaults in the
            // returned models.
            return ToCustomEntity(ds);
        }


        /// <summary>
        /// 获取指定工程的当前版本的对象
        /// </summary>
        /// <param name="tableKey">分表ID</param>
        /// <param name="proguid">工程Guid</param>
        public List<ModelSimFloorX> GetCurrentRevObj(int tableKey, string proguid)
        {
            // Same latest-rev selection as the temp table fill, but it also requires delrev 0. For
            // example, if rev 3 of a handle has delrev set, no row is returned for that handle,
            // even though rev 2 exists.
            string sql =
                string.Format(@" SELECT    a.objid objid,
                                                    a.comid comid,
                                                    a.proguid proguid,
                                                    a.oldcomid oldcomid,
                                                    a.handle handle,
                                                    a.gjcode gjcode,
                                                    a.rev rev,
                                                    a.delrev delrev
                                               FROM SimFloor_{0} AS a
                                                    INNER JOIN
                                                    (
                                                        SELECT OldComId,
                                                               Handle,
                                                               max(rev) AS rev
                                                          FROM SimFloor_{0}
                                                         WHERE proguid = @ProGuid 
                                                         GROUP BY OldComId,
                                                                  Handle
                                                    )
                                                    AS p ON a.oldcomid = p.oldcomid AND 
                                                            a.handle = p.handle AND 
                                                            a.rev = p.rev and a.delrev=0 and a.proguid = @ProGuid;", tableKey);
            DbParameter[] parames = {
                _dbHelper.GetParam2("@ProGuid", proguid)
            };

            // Read through a reader and mapped by the reader ToEntity, so the aliased lowercase
            // columns must match by name under IsExistColumn.
            using (DbDataReader dr = ExecuteDataReader(sql, parames))
            {
                return ToEntity(dr);
            }

        }
     

    }
}
