/*
 * Reads and writes rows of the ComParmsSet_Base parameter-settings table, moving them to and from
 * ModelComParmsSetBase objects, and runs several joined SQLite lookups that merge those settings
 * with per-component and per-handle overrides. The single-row write paths (Add, Set by object)
 * both take their parameter array from GetParams, so the column list in the SQL and the array must
 * stay in step. Read paths go either through a DbDataReader or a DataSet, and each ends in the
 * matching ToEntity overload, which checks once per result which columns are present.
 * Condition-based reads, counts, updates and deletes build their WHERE text with ComposeCondition
 * from DaoBasic and send a shared parameter list with the SQL. The joined lookups return raw
 * DataTable or DataRow results, or null when nothing matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using System.Data.SQLite;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 构件参数设置 数据操作类
    /// </summary>
    public class DaoComParmsSetBase : DaoBasic
    {
        /// <summary>
        /// The helper and the two names set here are base-class fields; every query in this class
        /// goes through _dbHelper, so it must be set before any other member is called.
        /// </summary>
        public DaoComParmsSetBase(DbHelper dbHelper)
        {
            this._dbHelper = dbHelper;
            //表名
            this._tableName = "ComParmsSet_Base";
            // ParmID is the key: GetById, IsExist(pId), Del(pId), Set(obj) and IsExistPrimaryKey
            // all match on this column.
            this._primaryKey = "ParmID";
        }

        public DbParameter[] GetParams(ModelComParmsSetBase obj)
        {
            //值 与 parmeter一一对应
            DbParameter[] dbps = new DbParameter[]{
            _dbHelper.GetParam("@ParmID",DbType.Int32),
            _dbHelper.GetParam("@Gangjin_Mode",DbType.Int32),
            _dbHelper.GetParam("@UpdateMode",DbType.Int32),
            _dbHelper.GetParam("@ParmType",DbType.Int32),
            _dbHelper.GetParam("@ComType",DbType.Int32),
            _dbHelper.GetParam("@SubComType",DbType.Int32),
            _dbHelper.GetParam("@ParmDisplayName",DbType.String),
            _dbHelper.GetParam("@ParmName",DbType.String),
            _dbHelper.GetParam("@ParmValue",DbType.String),
            _dbHelper.GetParam("@ProcessType",DbType.Int32),
            _dbHelper.GetParam("@InvalidMsg",DbType.String),
            _dbHelper.GetParam("@InputMode",DbType.Int32),
            _dbHelper.GetParam("@Hide",DbType.Int32),
            _dbHelper.GetParam("@SortID",DbType.Int32),
            _dbHelper.GetParam("@TreeNode",DbType.Int32)
            };


            // Index i of the array above must be the parameter whose value is set at dbps[i];
            // inserting a parameter in the middle of the initializer shifts every later index
            // here.
            dbps[0].Value = obj.ParmID;
            dbps[1].Value = obj.Gangjin_Mode;
            dbps[2].Value = obj.UpdateMode;
            dbps[3].Value = obj.ParmType;
            dbps[4].Value = obj.ComType;
            dbps[5].Value = obj.SubComType;
            // The four text columns map a null string to DBNull.Value so the column is stored as
            // SQL NULL; the integer properties are assigned directly and always send a number.
            dbps[6].Value = obj.ParmDisplayName == null ? DBNull.Value : (object)obj.ParmDisplayName;
            dbps[7].Value = obj.ParmName == null ? DBNull.Value : (object)obj.ParmName;
            dbps[8].Value = obj.ParmValue == null ? DBNull.Value : (object)obj.ParmValue;
            dbps[9].Value = obj.ProcessType;
            dbps[10].Value = obj.InvalidMsg == null ? DBNull.Value : (object)obj.InvalidMsg;
            dbps[11].Value = obj.InputMode;
            dbps[12].Value = obj.Hide;
            dbps[13].Value = obj.SortID;
            dbps[14].Value = obj.TreeNode;

            return dbps;
        }

        #region Get
        /// <summary>
        /// 得到全部
        /// </summary>
        /// <returns></returns>
        public List<ModelComParmsSetBase> Get()
        {
            // Passing "1" as the field name yields "where 1=@1" with the parameter @1 bound to 1,
            // so the filter compares 1 with 1 and every row of the table is returned.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 按字段得到实体
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public List<ModelComParmsSetBase> GetByField(string fieldName, object val)
        {
            // The field name is formatted into both the column position and the parameter name;
            // for fieldName "ComType" the text ends "where ComType=@ComType" and the single
            // parameter is named "@ComType".
            string sql = string.Format("select ParmID, Gangjin_Mode, UpdateMode, ParmType, ComType, SubComType, ParmDisplayName, ParmName, ParmValue, ProcessType, InvalidMsg, InputMode, Hide, SortID, TreeNode from ComParmsSet_Base where {0}=@{0}", fieldName);
            DbParameter[] cmdParms = new DbParameter[]{
                _dbHelper.GetParam2("@"+fieldName,val)
            };
            // The reader is disposed when this block exits, after ToEntity has read all rows into
            // the list, so the returned list does not depend on the open reader.
            using (DbDataReader dr = ExecuteDataReader(sql, cmdParms))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 按编号得到实体
        /// </summary>
        /// <param name="val">编号</param>
        /// <returns></returns>
        public ModelComParmsSetBase GetById(object val)
        {
            // ParmID is the key, so at most one element is expected; an empty list gives null
            // instead of an exception.
            List<ModelComParmsSetBase> list = GetByField("ParmID", val);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 按条件组合得到参数设置列表
        /// </summary>
        public List<ModelComParmsSetBase> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> cmdParms = new List<DbParameter>();
            // cmdParms is handed to ComposeCondition before the query runs, so whatever parameters
            // it adds for the condition text are sent with that text.
            string condText = ComposeCondition(conditions, cmdParms);

            sbSql.Append("select ParmID, Gangjin_Mode, UpdateMode, ParmType, ComType, SubComType, ParmDisplayName, ParmName, ParmValue, ProcessType, InvalidMsg, InputMode, Hide, SortID, TreeNode from ComParmsSet_Base where");
            sbSql.Append(condText);

            // Sorting is optional; with sortFields null the rows come back in whatever order the
            // database returns them.
            if (sortFields != null)
                sbSql.Append(ComposeSort(sortFields));

            using (DbDataReader dr = ExecuteDataReader(sbSql.ToString(), cmdParms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 按字段得到计数
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public int GetCount(string fieldName, object val)
        {
            // Wraps the single field and value into a one-entry condition dictionary so that
            // counting has one path through ComposeCondition.
            Dictionary<string, object> conditions = new Dictionary<string, object>() { { fieldName, val } };
            return GetCount(conditions);
        }

        /// <summary>
        /// 按条件得到计数
        /// </summary>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> cmdParms = new List<DbParameter>();
            string condText = ComposeCondition(conditions, cmdParms);

            sbSql.Append("select count(1) from ComParmsSet_Base where");
            sbSql.Append(condText);

            // count(1) yields one number; the null and DBNull checks below turn an empty or
            // missing scalar into 0 before Convert.ToInt32 runs.
            object ret = ExecuteScalar(sbSql.ToString(), cmdParms.ToArray());

            if (ret == null || ret is DBNull)
                return 0;
            else
                return Convert.ToInt32(ret);
        }

        /// <summary>
        /// 判断主键是否存在
        /// </summary>
        /// <param name="pId">编号</param>
        /// <returns></returns>
        public bool IsExist(object pId)
        {
            // True when at least one row has this ParmID; the other two IsExist overloads use the
            // same count-greater-than-zero test on other conditions.
            return GetCount("ParmID", pId) > 0;
        }

        /// <summary>
        /// 判断某字段是否存在
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 判断按条件组合是否存在
        /// </summary>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }
        #endregion

        #region Set
        /// <summary>
        /// 按编号修改记录
        /// </summary>
        public int Set(ModelComParmsSetBase obj)
        {
            // The row is found by obj.ParmID and the same value is written back into ParmID, so
            // this update cannot change a key; if no row has that ParmID nothing is updated and
            // the result from ExecuteNonQuery reflects that.
            string sql = "update ComParmsSet_Base set ParmID=@ParmID , Gangjin_Mode=@Gangjin_Mode , UpdateMode=@UpdateMode , ParmType=@ParmType , ComType=@ComType , SubComType=@SubComType , ParmDisplayName=@ParmDisplayName , ParmName=@ParmName , ParmValue=@ParmValue , ProcessType=@ProcessType , InvalidMsg=@InvalidMsg , InputMode=@InputMode , Hide=@Hide , SortID=@SortID , TreeNode=@TreeNode where ParmID=@ParmID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 按条件修改记录
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> cmdParms = new List<DbParameter>();

            // Condition parameters are composed first and value parameters after, both into the
            // same cmdParms list, so one array carries every parameter for the combined statement.
            string condText = ComposeCondition(conditions, cmdParms);
            string valueText = ComposeValue(values, cmdParms);

            sbSql.Append("update ComParmsSet_Base set ");
            sbSql.Append(valueText);
            sbSql.Append(" where " + condText);

            return ExecuteNonQuery(sbSql.ToString(), cmdParms.ToArray());
        }
        #endregion

        #region Del
        /// <summary>
        /// 按编号删除实体
        /// </summary>
        /// <param name="pId">编号</param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // Deletes the row or rows whose ParmID equals pId by routing through DelByField with
            // the key column name.
            return DelByField("ParmID", pId);
        }

        /// <summary>
        /// 按字段删除实体
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        /// <returns></returns>
        public int DelByField(string fieldName, object val)
        {
            // As in GetByField, the field name becomes both column and parameter name;
            // DelByField("ComType", 4) removes every row whose ComType is 4, not just one.
            string sql = string.Format("delete from ComParmsSet_Base where {0}=@{0}", fieldName);

            DbParameter[] cmdParms = new DbParameter[]{
                _dbHelper.GetParam2("@"+fieldName,val)
            };
            return ExecuteNonQuery(sql, cmdParms);
        }

        /// <summary>
        /// 按条件删除实体
        /// </summary>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> cmdParms = new List<DbParameter>();

            // Rows matching the composed condition are deleted; the parameters it adds are passed
            // along with the finished text.
            string condText = ComposeCondition(conditions, cmdParms);

            sbSql.Append("delete from ComParmsSet_Base where ");
            sbSql.Append(condText);

            return ExecuteNonQuery(sbSql.ToString(), cmdParms.ToArray());
        }
        #endregion

        #region 新增
        public int Add(ModelComParmsSetBase obj)
        {
            // Writes all 15 columns including ParmID, so the caller supplies the key; the values
            // come from GetParams, where null text properties become SQL NULL.
            string sql = "insert into ComParmsSet_Base(ParmID, Gangjin_Mode, UpdateMode, ParmType, ComType, SubComType, ParmDisplayName, ParmName, ParmValue, ProcessType, InvalidMsg, InputMode, Hide, SortID, TreeNode) values ( @ParmID , @Gangjin_Mode , @UpdateMode , @ParmType , @ComType , @SubComType , @ParmDisplayName , @ParmName , @ParmValue , @ProcessType , @InvalidMsg , @InputMode , @Hide , @SortID , @TreeNode )";
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        #endregion

        #region ToEntity
        /// <summary>
        /// 实体反射
        /// </summary>
        public List<ModelComParmsSetBase> ToEntity(DataSet ds)
        {
            // An empty list, never null, is returned when the DataSet has no tables or the first
            // table has no rows.
            List<ModelComParmsSetBase> list = new List<ModelComParmsSetBase>();
            // Only the first table of the DataSet is read; any further tables are ignored.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table rather than per row; a column
                    // absent from the result leaves the matching model property at its default, so
                    // a query selecting only some columns still maps.
                    bool _haveParmID = dt.Columns.Contains("ParmID");
                    bool _haveGangjin_Mode = dt.Columns.Contains("Gangjin_Mode");
                    bool _haveUpdateMode = dt.Columns.Contains("UpdateMode");
                    bool _haveParmType = dt.Columns.Contains("ParmType");
                    bool _haveComType = dt.Columns.Contains("ComType");
                    bool _haveSubComType = dt.Columns.Contains("SubComType");
                    bool _haveParmDisplayName = dt.Columns.Contains("ParmDisplayName");
                    bool _haveParmName = dt.Columns.Contains("ParmName");
                    bool _haveParmValue = dt.Columns.Contains("ParmValue");
                    bool _haveProcessType = dt.Columns.Contains("ProcessType");
                    bool _haveInvalidMsg = dt.Columns.Contains("InvalidMsg");
                    bool _haveInputMode = dt.Columns.Contains("InputMode");
                    bool _haveHide = dt.Columns.Contains("Hide");
                    bool _haveSortID = dt.Columns.Contains("SortID");
                    bool _haveTreeNode = dt.Columns.Contains("TreeNode");
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelComParmsSetBase me = new ModelComParmsSetBase();
                        if (_haveParmID)
                        {
                            // Integer columns holding NULL become 0, so a stored NULL and a stored
                            // 0 read back the same.
                            if (dr["ParmID"] == DBNull.Value)
                                me.ParmID = 0;
                            else
                                me.ParmID = Convert.ToInt32(dr["ParmID"]);
                        }
                        if (_haveGangjin_Mode)
                        {
                            if (dr["Gangjin_Mode"] == DBNull.Value)
                                me.Gangjin_Mode = 0;
                            else
                                me.Gangjin_Mode = Convert.ToInt32(dr["Gangjin_Mode"]);
                        }
                        if (_haveUpdateMode)
                        {
                            if (dr["UpdateMode"] == DBNull.Value)
                                me.UpdateMode = 0;
                            else
                                me.UpdateMode = Convert.ToInt32(dr["UpdateMode"]);
                        }
                        if (_haveParmType)
                        {
                            if (dr["ParmType"] == DBNull.Value)
                                me.ParmType = 0;
                            else
                                me.ParmType = Convert.ToInt32(dr["ParmType"]);
                        }
                        if (_haveComType)
                        {
                            if (dr["ComType"] == DBNull.Value)
                                me.ComType = 0;
                            else
                                me.ComType = Convert.ToInt32(dr["ComType"]);
                        }
                        if (_haveSubComType)
                        {
                            if (dr["SubComType"] == DBNull.Value)
                                me.SubComType = 0;
                            else
                                me.SubComType = Convert.ToInt32(dr["SubComType"]);
                        }
                        // Convert.ToString turns DBNull into an empty string, so a text column
                        // stored as NULL by GetParams comes back as "" rather than null.
                        if (_haveParmDisplayName)
                        {
                            me.ParmDisplayName = Convert.ToString(dr["ParmDisplayName"]);
                        }
                        if (_haveParmName)
                        {
                            me.ParmName = Convert.ToString(dr["ParmName"]);
                        }
                        if (_haveParmValue)
                        {
                            me.ParmValue = Convert.ToString(dr["ParmValue"]);
                        }
                        if (_haveProcessType)
                        {
                            if (dr["ProcessType"] == DBNull.Value)
                                me.ProcessType = 0;
                            else
                                me.ProcessType = Convert.ToInt32(dr["ProcessType"]);
                        }
                        if (_haveInvalidMsg)
                        {
                            me.InvalidMsg = Convert.ToString(dr["InvalidMsg"]);
                        }
                        if (_haveInputMode)
                        {
                            if (dr["InputMode"] == DBNull.Value)
                                me.InputMode = 0;
                            else
                                me.InputMode = Convert.ToInt32(dr["InputMode"]);
                        }
                        if (_haveHide)
                        {
                            if (dr["Hide"] == DBNull.Value)
                                me.Hide = 0;
                            else
                                me.Hide = Convert.ToInt32(dr["Hide"]);
                        }
                        if (_haveSortID)
                        {
                            if (dr["SortID"] == DBNull.Value)
                                me.SortID = 0;
                            else
                                me.SortID = Convert.ToInt32(dr["SortID"]);
                        }
                        if (_haveTreeNode)
                        {
                            if (dr["TreeNode"] == DBNull.Value)
                                me.TreeNode = 0;
                            else
                                me.TreeNode = Convert.ToInt32(dr["TreeNode"]);
                        }
                        list.Add(me);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reader-based twin of the DataSet overload with the same mapping rules; the caller owns
        /// the reader and disposes it, as GetByField and Get(conditions) do with their using
        /// blocks.
        /// </summary>
        public List<ModelComParmsSetBase> ToEntity(DbDataReader dr)
        {
            List<ModelComParmsSetBase> list = new List<ModelComParmsSetBase>();
            try
            {
                // A null reader or one with no rows gives an empty list; any exception raised
                // while reading reaches the caller.
                if (dr != null && dr.HasRows)
                {
                    // IsExistColumn is consulted once per column name before reading rows, so the
                    // per-row code only tests the stored flags.
                    bool _haveParmID = IsExistColumn(dr, "ParmID");
                    bool _haveGangjin_Mode = IsExistColumn(dr, "Gangjin_Mode");
                    bool _haveUpdateMode = IsExistColumn(dr, "UpdateMode");
                    bool _haveParmType = IsExistColumn(dr, "ParmType");
                    bool _haveComType = IsExistColumn(dr, "ComType");
                    bool _haveSubComType = IsExistColumn(dr, "SubComType");
                    bool _haveParmDisplayName = IsExistColumn(dr, "ParmDisplayName");
                    bool _haveParmName = IsExistColumn(dr, "ParmName");
                    bool _haveParmValue = IsExistColumn(dr, "ParmValue");
                    bool _haveProcessType = IsExistColumn(dr, "ProcessType");
                    bool _haveInvalidMsg = IsExistColumn(dr, "InvalidMsg");
                    bool _haveInputMode = IsExistColumn(dr, "InputMode");
                    bool _haveHide = IsExistColumn(dr, "Hide");
                    bool _haveSortID = IsExistColumn(dr, "SortID");
                    bool _haveTreeNode = IsExistColumn(dr, "TreeNode");
                    // Each Read advances to the next row and builds one model; the reader is
                    // consumed forward only, so calling this twice on the same reader yields an
                    // empty second list.
                    while (dr.Read())
                    {
                        ModelComParmsSetBase me = new ModelComParmsSetBase();
                        if (_haveParmID)
                        {
                            if (dr["ParmID"] == DBNull.Value)
                                me.ParmID = 0;
                            else
                                me.ParmID = Convert.ToInt32(dr["ParmID"]);
                        }
                        if (_haveGangjin_Mode)
                        {
                            if (dr["Gangjin_Mode"] == DBNull.Value)
                                me.Gangjin_Mode = 0;
                            else
                                me.Gangjin_Mode = Convert.ToInt32(dr["Gangjin_Mode"]);
                        }
                        if (_haveUpdateMode)
                        {
                            if (dr["UpdateMode"] == DBNull.Value)
                                me.UpdateMode = 0;
                            else
                                me.UpdateMode = Convert.ToInt32(dr["UpdateMode"]);
                        }
                        if (_haveParmType)
                        {
                            if (dr["ParmType"] == DBNull.Value)
                                me.ParmType = 0;
                            else
                                me.ParmType = Convert.ToInt32(dr["ParmType"]);
                        }
                        if (_haveComType)
                        {
                            if (dr["ComType"] == DBNull.Value)
                                me.ComType = 0;
                            else
                                me.ComType = Convert.ToInt32(dr["ComType"]);
                        }
                        if (_haveSubComType)
                        {
                            if (dr["SubComType"] == DBNull.Value)
                                me.SubComType = 0;
                            else
                                me.SubComType = Convert.ToInt32(dr["SubComType"]);
                        }
                        if (_haveParmDisplayName)
                        {
                            me.ParmDisplayName = Convert.ToString(dr["ParmDisplayName"]);
                        }
                        if (_haveParmName)
                        {
                            me.ParmName = Convert.ToString(dr["ParmName"]);
                        }
                        if (_haveParmValue)
                        {
                            me.ParmValue = Convert.ToString(dr["ParmValue"]);
                        }
                        if (_haveProcessType)
                        {
                            if (dr["ProcessType"] == DBNull.Value)
                                me.ProcessType = 0;
                            else
                                me.ProcessType = Convert.ToInt32(dr["ProcessType"]);
                        }
                        if (_haveInvalidMsg)
                        {
                            me.InvalidMsg = Convert.ToString(dr["InvalidMsg"]);
                        }
                        if (_haveInputMode)
                        {
                            if (dr["InputMode"] == DBNull.Value)
                                me.InputMode = 0;
                            else
                                me.InputMode = Convert.ToInt32(dr["InputMode"]);
                        }
                        if (_haveHide)
                        {
                            if (dr["Hide"] == DBNull.Value)
                                me.Hide = 0;
                            else
                                me.Hide = Convert.ToInt32(dr["Hide"]);
                        }
                        if (_haveSortID)
                        {
                            if (dr["SortID"] == DBNull.Value)
                                me.SortID = 0;
                            else
                                me.SortID = Convert.ToInt32(dr["SortID"]);
                        }
                        if (_haveTreeNode)
                        {
                            if (dr["TreeNode"] == DBNull.Value)
                                me.TreeNode = 0;
                            else
                                me.TreeNode = Convert.ToInt32(dr["TreeNode"]);
                        }
                        list.Add(me);
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            return list;
        }
        #endregion

        #region getlist
        public List<ModelComParmsSetBase> GetList(int limitNum, int offsetNum)
        {
            // Uses the same "1=@1" always-true filter as Get(), adding paging; GetList(20, 40)
            // skips the first 40 rows and returns up to the next 20.
            return GetByField("1", 1, limitNum, offsetNum);
        }
        public List<ModelComParmsSetBase> GetByField(string FieldName, object val, int limitNum, int offsetNum)
        {
            // LIMIT and OFFSET are formatted into the text as numbers; with no ORDER BY, which
            // rows fall on a given page follows the order the database returns them in.
            string sql = string.Format("select * from ComParmsSet_Base where {0}=@{0} limit {1} offset {2}", FieldName, limitNum, offsetNum);

            DbParameter[] cmdParms = new DbParameter[]{
                _dbHelper.GetParam2("@"+FieldName,val)
            };
            // This path uses select * and a DataSet, so it maps through ToEntity(DataSet), whose
            // column checks let any extra or missing columns pass.
            DataSet ds = ExecuteDataSet(sql, cmdParms);
            return ToEntity(ds);
        }
        #endregion

        /// <summary>
        /// Returns the raw scalar from ExecuteScalar rather than a bool: the matching ParmID value
        /// when the key exists, and whatever ExecuteScalar yields for no row otherwise.
        /// </summary>
        public object IsExistPrimaryKey(int pramID)
        {
            string sql = "Select ParmID from ComParmsSet_Base where ParmID=@ParmID";
            DbParameter[] cmdParms = new DbParameter[]
            {
                _dbHelper.GetParam2("@ParmID", pramID)
            };
            return ExecuteScalar(sql, cmdParms);
        }

        /// <summary>
        /// 根据id和楼层号获取构件
        /// </summary>
        /// <param name="objID"></param>
        /// <param name="floorid"></param>
        /// <returns></returns>
        public DataRow GetComEnt(int objID, int floorid)
        {
            // floorid picks the per-floor table by name and objID is placed in the filter, so
            // floorid 3 and objID 17 read simFloor_3 where [objid] = 17, then join to components
            // on comid to get the component id and type.
            string sql = string.Format(@"SELECT sf.objid objid,sf.handle handle, coms.id comid,coms.comtype comtype 
                            FROM   (
                                    SELECT objid,  handle, comid FROM simFloor_{0}
                                    WHERE  [objid] = {1}
                                    ) AS sf
                            JOIN components [coms] ON sf.comid = coms.id;", floorid, objID);

            // No parameters are bound because both values were formatted into the SQL text above.
            DataSet ds = ExecuteDataSet(sql, new DbParameter[0]);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                // Only the first joined row is returned; callers read objid, handle, comid and
                // comtype from it.
                if (dr["handle"] != null && dr["comtype"] != null && dr["comid"] != null)
                {
                    return ds.Tables[0].Rows[0];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取构件信息
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="comid"></param>
        /// <param name="comtype"></param>
        /// <returns></returns>
        public DataTable GetComEntParamsNew(string handle, int comid, int comtype)
        {
            // Layers parameter values for one component: base rows whose comtype is -1 or the
            // given type, optionally overridden per comid and per handle by left joins on parmname
            // and subcomtype, so each base row appears once with '' where no override exists. Only
            // parmtype 2 or 5 and rows not hidden with 1 are kept, and gjparminfo rows for the
            // same comid, handle and comtype are appended with their value in ParValueHandle.
            string sql = string.Format(@"SELECT t1.ParmDisplayName ParmDisplayName,
                                   t1.ParmName ParmName,
                                   ifnull(t1.parmvalue, '') ParValueBase,
                                   ifnull(t1.invalidmsg, '') InvalidMsgBase,
                                   ifnull(t2.parmvalue, '') ParValueComid,
                                   ifnull(t2.invalidmsg, '') InvalidMsgComid,
                                   ifnull(t3.parmvalue, '') ParValueHandle,
                                   ifnull(t3.invalidmsg, '') InvalidMsgHandle
                              FROM (
                                       SELECT *
                                         FROM comparmsset_base
                                        WHERE comparmsset_base.comtype IN ( -1, {0}) 
                                   )
                                   AS t1
                                   LEFT JOIN
                                   (
                                       SELECT *
                                         FROM comparmsset_comid
                                        WHERE comparmsset_comid.comid = {1}
                                   )
                                   AS t2 ON (t1.parmname = t2.parmname AND 
                                             t1.subcomtype = t2.subcomtype) 
                                   LEFT JOIN
                                   (
                                       SELECT *
                                         FROM comparmsset_handle
                                        WHERE comparmsset_handle.comid = {2} AND 
                                              comparmsset_handle.handle = @handle
                                   )
                                   AS t3 ON (t1.parmname = t3.parmname AND 
                                             t1.subcomtype = t3.subcomtype) 
                             WHERE t1.parmtype IN (2, 5) AND 
                                   t1.hide <> 1
                            UNION ALL
                            SELECT parmname ParmDisplayName,
                                   parmname ParmName,
                                   '' AS ParValueBase,
                                   '' asInvalidMsgBase,
                                   '' AS ParValueComid,
                                   '' AS InvalidMsgComid,
                                   parmvalue AS ParValueHandle,
                                   '' AS InvalidMsgHandle
                              FROM gjparminfo gp
                                   INNER JOIN
                                   gjindexinfo gi ON gp.gjid = gi.id
                             WHERE gi.comid = {3} AND 
                                   gi.handle = @handle AND 
                                   gi.comtype = {4} order by gp.id;", comtype, comid, comid, comid, comtype);
            // A null handle is bound as an empty string, so the handle-level join and the appended
            // gjindexinfo rows then match only rows whose handle is ''.
            DbParameter[] cmdParms = new DbParameter[]{
                _dbHelper.GetParam2("@handle", handle ?? string.Empty)
            };
            DataSet dsBasicNew = ExecuteDataSet(sql, cmdParms);
            // A query that returns no rows gives null instead of an empty table, so callers test
            // for null before reading rows.
            if (dsBasicNew != null && dsBasicNew.Tables.Count > 0 && dsBasicNew.Tables[0].Rows.Count > 0)
            {
                return dsBasicNew.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取构件信息
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="comid"></param>
        /// <param name="comtype"></param>
        /// <returns></returns>
        public DataTable GetComEntParams(string handle, int comid, int comtype)
        {
            string sql = "";
            // The appended part of the query reads gjindexinfo and gjparminfo, so it is only used
            // when both tables exist in the database; otherwise the simpler query below runs.
            if (_dbHelper.IsExist("gjindexinfo") && _dbHelper.IsExist("gjparminfo"))
            {
                // Adds an id column: parmid for the base-derived rows and gp.id for the appended
                // rows, and the combined result is sorted on it. Unlike GetComEntParamsNew, the
                // appended rows here are filtered by comid and handle only, not by comtype.
                sql = string.Format(@"SELECT t1.parmid id, t1.ParmDisplayName ParmDisplayName,
                                   t1.ParmName ParmName,
                                   ifnull(t1.parmvalue, '') ParValueBase,
                                   ifnull(t1.invalidmsg, '') InvalidMsgBase,
                                   ifnull(t2.parmvalue, '') ParValueComid,
                                   ifnull(t2.invalidmsg, '') InvalidMsgComid,
                                   ifnull(t3.parmvalue, '') ParValueHandle,
                                   ifnull(t3.invalidmsg, '') InvalidMsgHandle
                              FROM (
                                       SELECT *
                                         FROM comparmsset_base
                                        WHERE comparmsset_base.comtype IN ( -1, {0}) 
                                   )
                                   AS t1
                                   LEFT JOIN
                                   (
                                       SELECT *
                                         FROM comparmsset_comid
                                        WHERE comparmsset_comid.comid = {1}
                                   )
                                   AS t2 ON (t1.parmname = t2.parmname AND 
                                             t1.subcomtype = t2.subcomtype) 
                                   LEFT JOIN
                                   (
                                       SELECT *
                                         FROM comparmsset_handle
                                        WHERE comparmsset_handle.comid = {2} AND 
                                              comparmsset_handle.handle = @handle
                                   )
                                   AS t3 ON (t1.parmname = t3.parmname AND 
                                             t1.subcomtype = t3.subcomtype) 
                             WHERE t1.parmtype IN (2, 5) AND 
                                   t1.hide <> 1
                            UNION ALL
                            SELECT gp.id,
                                   parmname ParmDisplayName,
                                   parmname ParmName,
                                   '' AS ParValueBase,
                                   '' asInvalidMsgBase,
                                   '' AS ParValueComid,
                                   '' AS InvalidMsgComid,
                                   parmvalue AS ParValueHandle,
                                   '' AS InvalidMsgHandle
                              FROM gjparminfo gp
                                   INNER JOIN
                                   gjindexinfo gi ON gp.gjid = gi.id
                             WHERE gi.comid = {3} AND 
                                   gi.handle = @handle 
                           order by id;", comtype, comid, comid, comid);
            }
            else
            {
                // Fallback without the gj tables: the same three-layer lookup of base, comid and
                // handle values, but with no id column, no appended rows and no ORDER BY, so
                // callers reading an id column must cope with its absence.
                sql = string.Format(@" select t1.ParmDisplayName ParmDisplayName,t1.ParmName ParmName,
                                    ifnull(t1.parmvalue,'') ParValueBase, ifnull(t1.invalidmsg,'') InvalidMsgBase,
                                    ifnull(t2.parmvalue,'') ParValueComid, ifnull(t2.invalidmsg,'')  InvalidMsgComid,
                                    ifnull(t3.parmvalue,'') ParValueHandle,ifnull(t3.invalidmsg,'')  InvalidMsgHandle 
						from 
						( select * from comparmsset_base 
                         where comparmsset_base.comtype in( -1 ,{0} ) ) as  t1  
						left join 
						( select * from comparmsset_comid 
                          where comparmsset_comid.comid = {1}  ) as t2   
						on ( t1.parmname = t2.parmname  and t1.subcomtype = t2.subcomtype ) 
						left join 
						( select * from comparmsset_handle 
                          where comparmsset_handle.comid = {2} and 
                                comparmsset_handle.handle = @handle ) as t3  
						on ( t1.parmname = t3.parmname and t1.subcomtype = t3.subcomtype )
                        where t1.parmtype in (2,5) and t1.hide <>1 ", comtype, comid, comid);
            }

            // The handle is the only bound parameter in either form of the query; comtype and
            // comid were formatted into the text.
            DbParameter[] cmdParms = new DbParameter[]{
                _dbHelper.GetParam2("@handle", handle ?? string.Empty)
            };
            DataSet dsBasicNew = ExecuteDataSet(sql, cmdParms);
            if (dsBasicNew != null && dsBasicNew.Tables.Count > 0 && dsBasicNew.Tables[0].Rows.Count > 0)
            {
                return dsBasicNew.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取构件类型相关信息
        /// </summary>
        /// <param name="comid"></param>
        /// <returns></returns>
        public DataTable GetComTypeValues(int comid)
        {
            // Joins the component to TransValue rows with the same comtype and FloorId; because it
            // is a left join, a component with no matching TransValue row still yields one row
            // with null ParmName and ParmValue.
            string sql = @"SELECT C.ID AS Comid,
                                  C.comtype ComType,
                                  RT.ParmName ParmName,
                                  RT.parmvalue AS ParmValue
                          FROM Components C
                               LEFT JOIN TransValue RT ON C.comtype = RT.comtype AND C.FloorId = RT.FloorId
                          where comid=@comid";
            DbParameter[] cmdParms = new DbParameter[]{
                _dbHelper.GetParam2("@comid",comid)
            };
            DataSet ds = ExecuteDataSet(sql, cmdParms);
            // Unlike the other lookups, an empty first table is returned as is; null comes back
            // only when the DataSet holds no table.
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 判断是否存在转化层高
        /// </summary>
        /// <returns></returns>
        public bool isExistTransValue()
        {
            // Tells whether a TransValue table exists, which GetComTypeValues joins against.
            return _dbHelper.IsExist("TransValue");
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        public List<ModelComParmsSetBase> GetListByAttachDatabase(DbConnection conn)
        {
            //这部分表是基础表不会由于构件的管理而进行数据的变更，如果表结构也进行了变更可以定义新的表结构进行拷贝
            string sql = "select * from BB.[Comparmsset_base] where parmid not in(select parmid from Comparmsset_base)";

            // The SQL names a BB schema, so conn must already have a second database attached
            // under that alias; the result is the BB rows whose parmid is not yet in the main
            // table's ParmID values.
            DataSet ds = GetDataSet(conn, sql);
            return ToEntity(ds);
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        private DataSet GetDataSet(DbConnection conn, string sql)
        {
            // Runs directly on the given connection rather than through _dbHelper, and the cast
            // means conn must be a SQLiteConnection or an InvalidCastException is thrown.
            SQLiteCommand comm = new SQLiteCommand(sql, (SQLiteConnection)conn);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(comm);
            DataSet ds = new DataSet();
            try
            {
                // Fill opens the connection if it is closed and closes it again afterwards; an
                // already open connection, as needed to keep an attached BB schema, is left open.
                sda.Fill(ds);
                return ds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
