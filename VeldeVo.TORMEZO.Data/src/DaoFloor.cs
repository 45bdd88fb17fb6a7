/*
 * Maps rows of the Floor table to ModelFloor objects and back, on top of the query helpers and the
 * _dbHelper field of the DaoBasic base class. Writes (Add, Set by key) go through GetParams, which
 * binds all seventeen columns in one fixed order. Reads either stream a DbDataReader or fill a
 * DataSet, and both paths end in a ToEntity overload that copies only the columns present in the
 * result. Condition-based queries, updates and deletes share one pattern: ComposeCondition and
 * ComposeValue return SQL text and add their parameters to a shared list, which is then passed
 * with the finished statement. A few extra lookups at the end return single scalars or ID lists,
 * and one reads the FloorInfo table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SQLite; 

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 模型楼层数据访问类
    /// </summary>
    public class DaoFloor : DaoBasic
    {
        //构造函数
        public DaoFloor(DbHelper dbHelper)
        {
            // Sets the base-class fields this DAO works through: the helper that builds
            // parameters, the table name and the key column name.
            _dbHelper = dbHelper;
            _tableName = "Floor";
            _primaryKey = "ID";
        }

        //将楼层对象的属性赋值给Parameter对象
        public DbParameter[] GetParams(ModelFloor obj)
        {
            // Element order is fixed and every later index relies on it: dps[0] is @ID, dps[16] is
            // @DMJ. Adding a column means appending here and assigning the matching index below,
            // or values land in the wrong parameter.
            DbParameter[] dps ={
                                  _dbHelper.GetParam("@ID",DbType.Int32),
                                  _dbHelper.GetParam("@ShowID",DbType.Int32),
                                  _dbHelper.GetParam("@LCMC",DbType.String),
                                  _dbHelper.GetParam("@LCXZ",DbType.String),
                                  _dbHelper.GetParam("@CS",DbType.Int32),
                                  _dbHelper.GetParam("@CG",DbType.String),
                                  _dbHelper.GetParam("@LDMBG",DbType.Int32),
                                  _dbHelper.GetParam("@TQD",DbType.String),
                                  _dbHelper.GetParam("@ZDJ",DbType.String),
                                  _dbHelper.GetParam("@SJDJ",DbType.String),
                                  _dbHelper.GetParam("@FileName",DbType.String),
                                  _dbHelper.GetParam("@BZ",DbType.String),
                                  _dbHelper.GetParam("@ZTJZMJ",DbType.String),
                                  _dbHelper.GetParam("@YTJZMJ",DbType.String),
                                  _dbHelper.GetParam("@JSS",DbType.String),
                                  _dbHelper.GetParam("@BH",DbType.Int32),
                                  _dbHelper.GetParam("@DMJ",DbType.Int32)
                              };
            // Value-type fields (ID, ShowID, CS, LDMBG, BH, DMJ) are assigned directly. Most
            // string fields fall back to DBNull.Value when null, so the column is written as SQL
            // NULL.
            dps[0].Value = obj.ID;
            dps[1].Value = obj.ShowID;
            dps[2].Value = obj.LCMC ?? DBNull.Value as object;
            dps[3].Value = obj.LCXZ;
            dps[4].Value = obj.CS;
            dps[5].Value = obj.CG ?? DBNull.Value as object;
            dps[6].Value = obj.LDMBG;
            dps[7].Value = obj.TQD ?? DBNull.Value as object;
            dps[8].Value = obj.ZDJ ?? DBNull.Value as object;
            dps[9].Value = obj.SJDJ ?? DBNull.Value as object;
            dps[10].Value = obj.FileName ?? DBNull.Value as object;
            dps[11].Value = obj.BZ ?? DBNull.Value as object;
            dps[12].Value = obj.ZTJZMJ ?? DBNull.Value as object;
            dps[13].Value = obj.YTJZMJ ?? DBNull.Value as object;
            dps[14].Value = obj.JSS ?? DBNull.Value as object;
            dps[15].Value = obj.BH;
            dps[16].Value = obj.DMJ;
            return dps;
        }

        public List<ModelFloor> Get()
        {
            return GetByField("1", 1);
        }
  
        public List<ModelFloor> GetByField(string fieldName, object val)
        {
            string sql = String.Format("select ID, ShowID, LCMC, LCXZ, CS, CG, LDMBG, TQD, ZDJ, SJDJ, FileName, BZ, ZTJZMJ, YTJZMJ, JSS, BH, DMJ from Floor where {0}=@{0}", fieldName);
            DbParameter[] param ={_dbHelper.GetParam2("@" + fieldName, val)};
            // ToEntity reads the whole result into a list before returning, so disposing the
            // reader when the using block ends does not affect the objects returned.
            using (var dr = ExecuteDataReader(sql, param))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Returns the first row whose ID equals val, or null when none matches.
        /// </summary>
        public ModelFloor GetById(object val)
        {
            var floors = this.GetByField("ID", val);
            return floors.Count > 0 ? floors[0] : null;
        }

        //按多个条件进行查询
        public List<ModelFloor> Get(Dictionary<String, Object> conditions, List<string> sortFields = null)
        {
            // ComposeCondition must run before the statement is built, because it adds the
            // condition parameters to listDbParams and returns the text that follows "where".
            StringBuilder sql = new StringBuilder();
            List<DbParameter> listDbParams = new List<DbParameter>();
            string conditionPart = ComposeCondition(conditions, listDbParams);
            sql.Append("select ID, ShowID, LCMC, LCXZ, CS, CG, LDMBG, TQD, ZDJ, SJDJ, FileName, BZ, ZTJZMJ, YTJZMJ, JSS, BH, DMJ from Floor where");
            sql.Append(conditionPart);
            // Sorting is added only when sortFields is given; otherwise row order is left to the
            // database.
            if (sortFields != null)
            {
                sql.Append(ComposeSort(sortFields));
            }
            using (DbDataReader dr = ExecuteDataReader(sql.ToString(), listDbParams.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        //获取按条件查询结果数量
        public int GetCount(string fieldName, object val)
        {
            // Wraps one field/value pair in a one-entry condition dictionary so the counting logic
            // lives in a single overload.
            return GetCount(new Dictionary<String, Object>() { { fieldName, val } });
        }

        //获取按条件查询结果数量
        public int GetCount(Dictionary<String, Object> conditions)
        {
            StringBuilder sql = new StringBuilder();
            List<DbParameter> listDbParams = new List<DbParameter>();
            string conditionPart = ComposeCondition(conditions, listDbParams);
            sql.Append("select count(1) from Floor where");
            sql.Append(conditionPart);
            object ret = ExecuteScalar(sql.ToString(), listDbParams.ToArray());
            // A null or DBNull scalar counts as 0, so callers always get a number.
            if (ret == null || ret is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(ret);
            }
        }

        //判断是否存在
        public bool IsExist(Object pId)
        {
            // Checks the ID column only; pId goes in as the parameter value.
            return (GetCount("ID", pId) > 0);
        }

        //判断是否存在指定字段的记录
        public bool IsExist(string fieldName, object val)
        {
            return (GetCount(fieldName, val) > 0);
        }

        //判断是否存在指定条件的记录
        public bool IsExist(Dictionary<String, Object> conditions)
        {
            return (GetCount(conditions) > 0);
        }

        //根据主键进行更新
        public int Set(ModelFloor obj)
        {
            // Writes all seventeen columns, with the WHERE keyed on the same @ID value. The row
            // chosen is the one whose ID equals obj.ID, and its ID is set to that same value, so
            // the key cannot be changed through this method.
            string strSql;
            strSql = "update Floor set ID=@ID , ShowID=@ShowID , LCMC=@LCMC , " +
                     "LCXZ=@LCXZ , CS=@CS , CG=@CG , LDMBG=@LDMBG , TQD=@TQD , ZDJ=@ZDJ , " +
                     "SJDJ=@SJDJ , FileName=@FileName , BZ=@BZ , ZTJZMJ=@ZTJZMJ , YTJZMJ=@YTJZMJ , JSS=@JSS , BH=@BH , DMJ=@DMJ where ID=@ID ";
            // The count returned is whatever ExecuteNonQuery reports for this statement.
            return ExecuteNonQuery(strSql, this.GetParams(obj));
        }

        //按设置条件进行更新
        public int Set(Dictionary<String, Object> values, Dictionary<String, Object> conditions)
        {
            // Condition and value parameters share one list: conditions are composed first, then
            // values. The SQL text puts the SET part before the WHERE part.
            StringBuilder sql = new StringBuilder();
            List<DbParameter> listDbParams = new List<DbParameter>();
            string conditionPart = ComposeCondition(conditions, listDbParams);
            string valuePart = ComposeValue(values, listDbParams);
            sql.Append("update Floor set ");
            sql.Append(valuePart);
            sql.Append(" where " + conditionPart);
            return ExecuteNonQuery(sql.ToString(), listDbParams.ToArray());
        }

        //根据主键进行删除
        public int Del(string pId)
        {
            // Deletes by primary key; the string pId is bound as the @ID parameter value.
            return DelByField("ID", pId);
        }

        //根据指定字段进行删除
        public int DelByField(string fieldName, object val)
        {
            // As in GetByField, fieldName is formatted into both the column name and the parameter
            // name, e.g. "LCMC" gives "where LCMC=@LCMC".
            string sql = String.Format("delete from Floor where {0}=@{0}", fieldName);
            DbParameter[] param ={_dbHelper.GetParam2("@" + fieldName, val)};
            return ExecuteNonQuery(sql, param);
        }

        //按条件进行删除
        public int Del(Dictionary<String, Object> conditions)
        {
            // Unlike the query and count methods, "where " here carries its own trailing space
            // before the condition text.
            StringBuilder sql = new StringBuilder();
            List<DbParameter> listDbParams = new List<DbParameter>();
            string conditionPart = ComposeCondition(conditions, listDbParams);
            sql.Append("delete from Floor where ");
            sql.Append(conditionPart);
            return ExecuteNonQuery(sql.ToString(), listDbParams.ToArray());
        }

        //插入
        public int Add(ModelFloor obj)
        {
            // ID is in the column list and comes from obj.ID, so the caller supplies the key
            // instead of leaving it to the database.
            string strSql;
            strSql = "insert into Floor(ID, ShowID, LCMC, LCXZ, CS, CG, LDMBG, TQD, " +
                     "ZDJ, SJDJ, FileName, BZ, ZTJZMJ, YTJZMJ, JSS, BH, DMJ) values ( " +
                     "@ID , @ShowID , @LCMC , @LCXZ , @CS , @CG , @LDMBG , @TQD , @ZDJ , @SJDJ , @FileName , @BZ , @ZTJZMJ , @YTJZMJ , @JSS , @BH , @DMJ )";
            return ExecuteNonQuery(strSql, this.GetParams(obj));
        }

        //从DataSet中生成对象列表
        public List<ModelFloor> ToEntity(DataSet ds)
        {
            // Only the first table of the DataSet is read; a DataSet with no tables or an empty
            // first table yields an empty list, not null.
            List<ModelFloor> list = new List<ModelFloor>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table, not per row. That lets partial
                    // result sets such as "select ID" map cleanly: absent columns leave the
                    // ModelFloor property at its initial value.
                    bool existID = dt.Columns.Contains("ID");
                    bool existShowID = dt.Columns.Contains("ShowID");
                    bool existLCMC = dt.Columns.Contains("LCMC");
                    bool existLCXZ = dt.Columns.Contains("LCXZ");
                    bool existCS = dt.Columns.Contains("CS");
                    bool existCG = dt.Columns.Contains("CG");
                    bool existLDMBG = dt.Columns.Contains("LDMBG");
                    bool existTQD = dt.Columns.Contains("TQD");
                    bool existZDJ = dt.Columns.Contains("ZDJ");
                    bool existSJDJ = dt.Columns.Contains("SJDJ");
                    bool existFileName = dt.Columns.Contains("FileName");
                    bool existBZ = dt.Columns.Contains("BZ");
                    bool existZTJZMJ = dt.Columns.Contains("ZTJZMJ");
                    bool existYTJZMJ = dt.Columns.Contains("YTJZMJ");
                    bool existJSS = dt.Columns.Contains("JSS");
                    bool existBH = dt.Columns.Contains("BH");
                    bool existDMJ = dt.Columns.Contains("DMJ");
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelFloor obj = new ModelFloor();
                        if (existID)
                        {
                            // Integer columns map SQL NULL to 0; a stored 0 and a NULL therefore
                            // read back the same.
                            if (dr["ID"] == DBNull.Value)
                                obj.ID = 0;
                            else
                                obj.ID = Convert.ToInt32(dr["ID"]);
                        }
                        if (existShowID)
                        {
                            if (dr["ShowID"] == DBNull.Value)
                                obj.ShowID = 0;
                            else
                                obj.ShowID = Convert.ToInt32(dr["ShowID"]);
                        }
                        if (existLCMC)
                        {
                            // String columns use Convert.ToString, which turns DBNull into an
                            // empty string. A value written as NULL by GetParams comes back as ""
                            // rather than null.
                            obj.LCMC = Convert.ToString(dr["LCMC"]);
                        }
                        if (existLCXZ)
                        {
                            obj.LCXZ = Convert.ToString(dr["LCXZ"]);
                        }
                        if (existCS)
                        {
                            if (dr["CS"] == DBNull.Value)
                                obj.CS = 0;
                            else
                                obj.CS = Convert.ToInt32(dr["CS"]);
                        }
                        if (existCG)
                        {
                            obj.CG = Convert.ToString(dr["CG"]);
                        }
                        if (existLDMBG)
                        {
                            if (dr["LDMBG"] == DBNull.Value)
                                obj.LDMBG = 0;
                            else
                                obj.LDMBG = Convert.ToInt32(dr["LDMBG"]);
                        }
                        if (existTQD)
                        {
                            obj.TQD = Convert.ToString(dr["TQD"]);
                        }
                        if (existZDJ)
                        {
                            obj.ZDJ = Convert.ToString(dr["ZDJ"]);
                        }
                        if (existSJDJ)
                        {
                            obj.SJDJ = Convert.ToString(dr["SJDJ"]);
                        }
                        if (existFileName)
                        {
                            obj.FileName = Convert.ToString(dr["FileName"]);
                        }
                        if (existBZ)
                        {
                            obj.BZ = Convert.ToString(dr["BZ"]);
                        }
                        if (existZTJZMJ)
                        {
                            obj.ZTJZMJ = Convert.ToString(dr["ZTJZMJ"]);
                        }
                        if (existYTJZMJ)
                        {
                            obj.YTJZMJ = Convert.ToString(dr["YTJZMJ"]);
                        }
                        if (existJSS)
                        {
                            obj.JSS = Convert.ToString(dr["JSS"]);
                        }

                        if (existBH)
                        {
                            if (dr["BH"] == DBNull.Value)
                                obj.BH = 0;
                            else
                                obj.BH = Convert.ToInt32(dr["BH"]);
                        }

                        if (existDMJ)
                        {
                            if (dr["DMJ"] == DBNull.Value)
                                obj.DMJ = 0;
                            else
                                obj.DMJ = Convert.ToInt32(dr["DMJ"]);
                        }
                        // One ModelFloor is added per DataRow, in table row order.
                        list.Add(obj);
                    }
                }
            }
            return list;
        }

        //从DataReader中生成对象列表
        public List<ModelFloor> ToEntity(DbDataReader dr)
        {
            List<ModelFloor> list = new List<ModelFloor>();
            try
            {
                // A null reader or one with no rows gives an empty list without reading.
                if (dr != null && dr.HasRows)
                {
                    // IsExistColumn is evaluated once before the read loop, for the same reason as
                    // the DataTable checks: a query may return only some of the columns.
                    bool existID = IsExistColumn(dr, "ID");
                    bool existShowID = IsExistColumn(dr, "ShowID");
                    bool existLCMC = IsExistColumn(dr, "LCMC");
                    bool existLCXZ = IsExistColumn(dr, "LCXZ");
                    bool existCS = IsExistColumn(dr, "CS");
                    bool existCG = IsExistColumn(dr, "CG");
                    bool existLDMBG = IsExistColumn(dr, "LDMBG");
                    bool existTQD = IsExistColumn(dr, "TQD");
                    bool existZDJ = IsExistColumn(dr, "ZDJ");
                    bool existSJDJ = IsExistColumn(dr, "SJDJ");
                    bool existFileName = IsExistColumn(dr, "FileName");
                    bool existBZ = IsExistColumn(dr, "BZ");
                    bool existZTJZMJ = IsExistColumn(dr, "ZTJZMJ");
                    bool existYTJZMJ = IsExistColumn(dr, "YTJZMJ");
                    bool existJSS = IsExistColumn(dr, "JSS");
                    bool existBH = IsExistColumn(dr, "BH");
                    bool existDMJ = IsExistColumn(dr, "DMJ");
                    // The reader is forward-only, so each row is mapped as it is read; after this
                    // loop the reader is exhausted.
                    while (dr.Read())
                    {
                        ModelFloor obj = new ModelFloor();
                        if (existID)
                        {
                            // NULL and type handling match the DataSet overload: integer NULL
                            // becomes 0, and string NULL becomes "" through Convert.ToString.
                            if (dr["ID"] == DBNull.Value)
                                obj.ID = 0;
                            else
                                obj.ID = Convert.ToInt32(dr["ID"]);
                        }
                        if (existShowID)
                        {
                            if (dr["ShowID"] == DBNull.Value)
                                obj.ShowID = 0;
                            else
                                obj.ShowID = Convert.ToInt32(dr["ShowID"]);
                        }
                        if (existLCMC)
                        {
                            obj.LCMC = Convert.ToString(dr["LCMC"]);
                        }
                        if (existLCXZ)
                        {
                            obj.LCXZ = Convert.ToString(dr["LCXZ"]);
                        }
                        if (existCS)
                        {
                            if (dr["CS"] == DBNull.Value)
                                obj.CS = 0;
                            else
                                obj.CS = Convert.ToInt32(dr["CS"]);
                        }
                        if (existCG)
                        {
                            obj.CG = Convert.ToString(dr["CG"]);
                        }
                        if (existLDMBG)
                        {
                            if (dr["LDMBG"] == DBNull.Value)
                                obj.LDMBG = 0;
                            else
                                obj.LDMBG = Convert.ToInt32(dr["LDMBG"]);
                        }
                        if (existTQD)
                        {
                            obj.TQD = Convert.ToString(dr["TQD"]);
                        }
                        if (existZDJ)
                        {
                            obj.ZDJ = Convert.ToString(dr["ZDJ"]);
                        }
                        if (existSJDJ)
                        {
                            obj.SJDJ = Convert.ToString(dr["SJDJ"]);
                        }
                        if (existFileName)
                        {
                            obj.FileName = Convert.ToString(dr["FileName"]);
                        }
                        if (existBZ)
                        {
                            obj.BZ = Convert.ToString(dr["BZ"]);
                        }
                        if (existZTJZMJ)
                        {
                            obj.ZTJZMJ = Convert.ToString(dr["ZTJZMJ"]);
                        }
                        if (existYTJZMJ)
                        {
                            obj.YTJZMJ = Convert.ToString(dr["YTJZMJ"]);
                        }
                        if (existJSS)
                        {
                            obj.JSS = Convert.ToString(dr["JSS"]);
                        }
                        if (existBH)
                        {
                            if (dr["BH"] == DBNull.Value)
                                obj.BH = 0;
                            else
                                obj.BH = Convert.ToInt32(dr["BH"]);
                        }
                        if (existDMJ)
                        {
                            if (dr["DMJ"] == DBNull.Value)
                                obj.DMJ = 0;
                            else
                                obj.DMJ = Convert.ToInt32(dr["DMJ"]);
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

        public int GetFloorNum()
        {
            // Count(ID) counts rows whose ID is not NULL; the scalar is converted straight to int.
            string sql = "Select Count(ID) from Floor";
            return Convert.ToInt32(ExecuteScalar(sql, null));
        }
        public List<ModelFloor> GetShowFloors()
        {
            // Selects all columns and orders by ShowID ascending, then maps through the DataSet
            // overload of ToEntity.
            string sql = "select * from floor "
                + " Order by ShowID ASC";
            DataSet ds = ExecuteDataSet(sql, null);
            return ToEntity(ds);
        }
        public object IsExistPrimaryKey(string lcmc)
        {
            // string.Format with no arguments leaves the text unchanged. The lookup returns the
            // raw scalar, i.e. the ID of the first row whose LCMC equals lcmc, so callers must
            // handle both the object type and a missing result.
            string sql = string.Format("Select ID from Floor where LCMC=@LCMC");
            DbParameter[] parms = { _dbHelper.GetParam2("@LCMC", lcmc) };
            return ExecuteScalar(sql, parms);
        }
        public List<int> GetLocalFloorId()
        {
            List<int> LocalFloorId = new List<int>();
            // IDs come back in ascending order; only the ID column is selected.
            string sql = "Select ID From Floor Order By Id ASC;";
            DataSet ds = ExecuteDataSet(sql, new DbParameter[] { });
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Starts at -1 so a result without an ID column would show as -1. A NULL
                        // ID is added as 0, so every row still adds exactly one entry.
                        int tmpFloorID = -1;
                        if (dt.Columns.Contains("ID"))
                        {
                            if (dr["ID"] == DBNull.Value)
                                tmpFloorID = 0;
                            else
                                tmpFloorID = Convert.ToInt32(dr["ID"]);
                        }
                        LocalFloorId.Add(tmpFloorID);
                    }
                }
            }
            return LocalFloorId;
        }

        public int GetFloorIDByShowID(int showID)
        {
            // The SQL column is written "showid" and the parameter "@showID"; the parameter built
            // below uses that same name.
            string sql = string.Format("Select ID from Floor where showid=@showID");
            DbParameter[] parms = { _dbHelper.GetParam2("@showID", showID) };
            // Convert.ToInt32 turns a null scalar into 0. A ShowID with no matching floor
            // therefore gives 0, which cannot be told apart from a floor whose ID is 0.
            return Convert.ToInt32(ExecuteScalar(sql, parms));
        }

        public List<ModelFloor> GetListOrderByShowId()
        {
            // Returns the same rows and order as GetShowFloors; the empty argument array leaves
            // the format string unchanged.
            string sql = string.Format("select * from Floor Order by ShowId ASC",new object[] { });
            DataSet ds = ExecuteDataSet(sql, new DbParameter[] { });
            return ToEntity(ds);
        }

        public string GetFloorID(int floorindex, int subProjectSeq)
        {
            // Reads the FloorInfo table, not Floor. Both ints are formatted into the SQL text,
            // e.g. floorindex 3 and subProjectSeq 1 give "where floorIndex=3 and SubProjectSeq=1",
            // so no parameters are passed.
            string sql = string.Format("select floorid from FloorInfo where floorIndex={0} and SubProjectSeq={1}", floorindex, subProjectSeq);
           return ExecuteStringScalar(sql, new DbParameter[] { });
        }
    }
}
