/*
 * Reads and writes detail rows that link an ObjID and a Key to a ValueID under their own ID, in
 * SimFloor_Detail_X or per key in SimFloor_Detail_{id}. The Buf, Double and Int data access
 * classes join their valueid column against these rows. Queries build SQL text, bind values
 * through _dbHelper and map results through ToEntity. Inserts and updates share the four
 * parameters from GetParams. GetMaxNum reports the largest value in a column, GetAxisNetwork joins
 * with SimFloor_{id}, and EmptyData clears a keyed table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data

{
    /// <summary>
    /// SimFloor_Detail_X表数据访问类
    /// </summary>
    public class DaoSimFloorDetailX : DaoBasic
    {
        /// <summary>
        /// DaoSimFloorDetailX构造函数
        /// </summary>
        public DaoSimFloorDetailX()
        {
            // Gives this instance a DbHelper of its own rather than one shared with other data
            // access objects.
            _dbHelper = new DbHelper();
        }
        /// <summary>
        /// DaoSimFloorDetailX构造函数
        /// </summary>
        /// <param name="_helper">DbHelper对象</param>
        public DaoSimFloorDetailX(DbHelper _helper)
        {
            // Works through the helper the caller passes in, so several data access objects can
            // use the same DbHelper instance.
            _dbHelper = _helper;
        }
        /// <summary>
        /// 将SimFloor_Detail_X对象转化成DbParameter类型参数
        /// </summary>
        /// <param name="obj">SimFloor_Detail_X对象</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelSimFloorDetailX obj)
        {
            // Parameters come in the order ID, ObjID, Key, ValueID, the order Add relies on for
            // its insert without column names.
            DbParameter[] pm = new DbParameter[4];
            pm[0] = _dbHelper.GetParam("@ID", DbType.Int32);
            pm[1] = _dbHelper.GetParam("@ObjID", DbType.Int32);
            pm[2] = _dbHelper.GetParam("@Key", DbType.Int32);
            pm[3] = _dbHelper.GetParam("@ValueID", DbType.Int32);

            pm[0].Value = obj.ID;
            pm[1].Value = obj.ObjID;
            pm[2].Value = obj.Key;
            pm[3].Value = obj.ValueID;

            return pm;
        }
        /// <summary>
        /// 获取SimFloor_Detail_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> GetList()
        {
            // FieldName "1" with value 1 yields "where 1=@1" bound to 1, true for every row, so
            // the whole table is returned.
            return GetByField("1", 1);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_X字段名</param>
        /// <param name="val">SimFloor_Detail_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> GetByField(string FieldName, object val)
        {
            // FieldName is used as both column and parameter name, so it must be a plain column
            // name; "ObjID" gives "where ObjID=@ObjID".
            string sqlstr = string.Format("select * from SimFloor_Detail_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            // Calls the helper directly with CommandType.Text; keyed overloads use the inherited
            // ExecuteDataSet.
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailX对象
        /// </summary>
        /// <param name="val">ID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailX GetById(object val)
        {
            // Here the lookup column is ID, not ValueID as in the value-table classes; it returns
            // the first match or null.
            List<ModelSimFloorDetailX> list = GetByField("ID", val);
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailX obj)
        {
            // Overwrites ObjID, Key and ValueID from obj on the row found by ID, so every field of
            // obj must already hold the intended values.
            string sqlstr = "update SimFloor_Detail_X set ObjID=@ObjID,Key=@Key,ValueID=@ValueID where ID=@ID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_X对象
        /// </summary>
        /// <param name="pId">ID值</param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // The string pId is bound as the ID value, removing each row with that ID.
            return DelByField("ID", pId);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_X字段名</param>
        /// <param name="val">SimFloor_Detail_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val)
        {
            string sqlstr = string.Format("delete from SimFloor_Detail_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailX obj)
        {
            // The insert names no columns, so the table must hold exactly ID, ObjID, Key and
            // ValueID in that order, and the caller must supply ID.
            string sqlstr = "insert into SimFloor_Detail_X values(@ID  , @ObjID  , @Key  , @ValueID ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 获取SimFloor_Detail_X列表
        /// </summary>
        /// <param name="ds">DataSet数据</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> ToEntity(DataSet ds)
        {
            // An empty list, never null, is returned for a DataSet with no tables or no rows; only
            // Tables[0] is read.
            List<ModelSimFloorDetailX> sList = new List<ModelSimFloorDetailX>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorDetailX obj = new ModelSimFloorDetailX();
                        // Each column is read only if present, and a null in any of the four
                        // becomes 0.
                        if (dt.Columns.Contains("ID"))
                        {
                            if (dr["ID"] == DBNull.Value) obj.ID = 0; else obj.ID = Convert.ToInt32(dr["ID"]);
                        }
                        if (dt.Columns.Contains("ObjID"))
                        {
                            if (dr["ObjID"] == DBNull.Value) obj.ObjID = 0; else obj.ObjID = Convert.ToInt32(dr["ObjID"]);
                        }
                        if (dt.Columns.Contains("Key"))
                        {
                            if (dr["Key"] == DBNull.Value) obj.Key = 0; else obj.Key = Convert.ToInt32(dr["Key"]);
                        }
                        if (dt.Columns.Contains("ValueID"))
                        {
                            if (dr["ValueID"] == DBNull.Value) obj.ValueID = 0; else obj.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }

                        sList.Add(obj);
                    }
                }
            }
            return sList;
        }
        /// <summary>
        /// 获取SimFloor_Detail_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> GetList(int id, int limitNum, int offsetNum)
        {
            // Uses the all-rows condition against SimFloor_Detail_{id}, paged. For example, id 4,
            // limitNum 100 and offsetNum 300 skip 300 rows of SimFloor_Detail_4 and return at most
            // 100.
            return GetByField("1", 1, id,limitNum, offsetNum);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_X字段名</param>
        /// <param name="val">SimFloor_Detail_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> GetByField(string FieldName, object val,int id,int limitNum, int offsetNum)
        {
            // The table suffix, limit and offset are formatted in as numbers; with no ORDER BY,
            // page contents follow the order the database returns.
            string sqlstr = string.Format("select * from SimFloor_Detail_" + id + " where {0}=@{0} Limit {1} Offset {2}", FieldName, limitNum, offsetNum);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_X对象列表
        /// </summary>
        /// <param name="fieldName">SimFloor_Detail_X字段名</param>
        /// <param name="val">SimFloor_Detail_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> GetList(string fieldName, object val, int id)
        {
            // Unpaged keyed lookup returning every row of SimFloor_Detail_{id} whose field equals
            // val.
            string sqlstr = string.Format("select * from SimFloor_Detail_" + id + " where {0}=@{0}", fieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + fieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 修改SimFloor_Detail_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailX obj, int id)
        {
            // Overwrites ObjID, Key and ValueID on the row of SimFloor_Detail_{id} found by ID.
            string sqlstr = "update SimFloor_Detail_" + id + " set ObjID=@ObjID,Key=@Key,ValueID=@ValueID where ID=@ID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_X对象
        /// </summary>
        /// <param name="pId">ID值</param>
        /// <returns></returns>
        public int Del(string pId, int id)
        {
            // The string pId is bound as the ID value in SimFloor_Detail_{id}.
            return DelByField("ID", pId, id);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_X字段名</param>
        /// <param name="val">SimFloor_Detail_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val, int id)
        {
            // Removes every matching row of SimFloor_Detail_{id}; rows in the Buf, Double and Int
            // tables that share their ValueIDs are left in place.
            string sqlstr = string.Format("delete from SimFloor_Detail_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailX obj, int id)
        {
            // Inserts by position, with the same four-column order rule as Add(obj).
            string sqlstr = "insert into SimFloor_Detail_" + id + " values(@ID  , @ObjID  , @Key  , @ValueID ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过字段名得到该字段的最大值
        /// </summary>
        /// <param name="fieldName">SimFloor_Detail_{tableKey}字段</param>
        /// <param name="tableKey">表关键字</param>
        /// <returns></returns>
        public int GetMaxNum(string fieldName, int tableKey)
        {
            // Takes the maximum of the given column over the whole keyed table; with fieldName
            // "ID" and rows holding 1, 2 and 7 the result is 7.
            string sqlstr = string.Format("select max({0}) from SimFloor_Detail_" + tableKey, fieldName);

            object val = ExecuteScalar(sqlstr);
            // On an empty table the maximum is SQL NULL, which arrives as DBNull, so 0 is
            // returned; a null from ExecuteScalar gives 0 as well.
            if (val == null || val is DBNull)
            {
                return 0;
            }
            else
            {
                // Convert.ToInt32 accepts the numeric type the provider returns, but a maximum
                // beyond the int range throws OverflowException.
                return Convert.ToInt32(val);
            }
        }
        /// <summary>
        /// 通过 tableKey 得到确定的 方案
        /// </summary>
        /// <param name="tableKey"></param>
        /// <returns></returns>
        public List<ModelSimFloorDetailX> GetAxisNetwork(int tableKey)
        {
            // Returns every detail row whose object in SimFloor_{tableKey} has a comid below 0,
            // across all keys, unlike the Buf query, which limits keys to (30000, 60000].
            string sqlstr = string.Format(@"Select Detail.* from SimFloor_{0} Obj inner join SimFloor_Detail_{0} Detail
                                        on Obj.objid = Detail.objid Where Obj.comid < 0", tableKey);
            DataSet ds = ExecuteDataSet(sqlstr);

            return ToEntity(ds);
        }
        public void EmptyData(int tableKey)
        {
            // Deletes every row of SimFloor_Detail_{tableKey}; after this the DelByObjID
            // subqueries of the Buf, Double and Int classes find no ValueIDs for this key.
            string sqlstr = $"delete from SimFloor_Detail_{tableKey} ";
            ExecuteNonQuery(sqlstr);
        }
    }
}
