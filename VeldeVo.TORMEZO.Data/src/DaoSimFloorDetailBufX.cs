/*
 * Reads and writes rows that pair a ValueID with a binary BufValue, either in the fixed table
 * SimFloor_Detail_Buf_X or, through the overloads taking an int, in a per-key table
 * SimFloor_Detail_Buf_{id}. Each query builds SQL text and binds values through _dbHelper. It runs
 * through the helper or the inherited execute methods and hands any DataSet to ToEntity, which
 * turns rows into ModelSimFloorDetailBufX objects. Inserts and updates both use the two parameters
 * from GetParams. DelByObjID and both GetAxisNetwork overloads also read SimFloor_Detail_{id} and
 * SimFloor_{id}, joining on valueid and objid, so those tables must exist for the same key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data

{
    /// <summary>
    /// SimFloor_Detail_Buf_X表数据访问类
    /// </summary>
    public class DaoSimFloorDetailBufX : DaoBasic
    {
        /// <summary>
        /// DaoSimFloorDetailBufX构造函数
        /// </summary>
        public DaoSimFloorDetailBufX()
        {
            // Gives this instance a DbHelper of its own rather than one shared with other data
            // access objects.
            _dbHelper = new DbHelper();
        }
        /// <summary>
        /// DaoSimFloorDetailBufX构造函数
        /// </summary>
        /// <param name="_helper">DbHelper对象</param>
        public DaoSimFloorDetailBufX(DbHelper _helper)
        {
            // Works through the helper the caller passes in, so several data access objects can
            // use the same DbHelper instance.
            _dbHelper = _helper;
        }
        /// <summary>
        /// 将SimFloor_Detail_Buf_X对象转化成DbParameter类型参数
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Buf_X对象</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelSimFloorDetailBufX obj)
        {
            // Parameters come in the order ValueID, BufValue, which is the order Add lists them in
            // its insert without column names, so the table's columns must follow that order.
            DbParameter[] pm = new DbParameter[2];
            pm[0] = _dbHelper.GetParam("@ValueID", DbType.Int32);
            pm[1] = _dbHelper.GetParam("@BufValue", DbType.Binary);

            pm[0].Value = obj.ValueID;
            pm[1].Value = obj.BufValue;

            return pm;
        }
        /// <summary>
        /// 获取SimFloor_Detail_Buf_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailBufX> GetList()
        {
            // FieldName "1" with value 1 turns the query into "where 1=@1" with @1 bound to 1, a
            // condition every row meets, so all rows of SimFloor_Detail_Buf_X come back.
            return GetByField("1", 1);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Buf_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Buf_X字段名</param>
        /// <param name="val">SimFloor_Detail_Buf_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailBufX> GetByField(string FieldName, object val)
        {
            // FieldName is written into the SQL text twice, as the column and as the parameter
            // name, so it must be a plain column name; only val travels as a bound value. For
            // example, "ValueID" gives "where ValueID=@ValueID".
            string sqlstr = string.Format("select * from SimFloor_Detail_Buf_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            // This overload calls the helper directly with CommandType.Text, while the keyed
            // overloads further down use the inherited ExecuteDataSet.
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailBufX对象
        /// </summary>
        /// <param name="val">ValueID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailBufX GetById(object val)
        {
            List<ModelSimFloorDetailBufX> list = GetByField("ValueID", val);
            // When several rows share the ValueID only the first is returned; null means no row
            // matched.
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_Buf_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Buf_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailBufX obj)
        {
            // Only BufValue changes and the row is found by ValueID, so a ValueID without a row
            // updates nothing.
            string sqlstr = "update SimFloor_Detail_Buf_X set BufValue=@BufValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_Buf_X对象
        /// </summary>
        /// <param name="pId">ValueID值</param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // The string pId is bound as the ValueID value, so every row carrying that ValueID is
            // removed.
            return DelByField("ValueID", pId);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_Buf_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Buf_X字段名</param>
        /// <param name="val">SimFloor_Detail_Buf_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val)
        {
            string sqlstr = string.Format("delete from SimFloor_Detail_Buf_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_Buf_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Buf_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailBufX obj)
        {
            // The insert names no columns, so it relies on SimFloor_Detail_Buf_X holding exactly
            // ValueID and BufValue in that order.
            string sqlstr = "insert into SimFloor_Detail_Buf_X values(@ValueID  , @BufValue ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 获取SimFloor_Detail_Buf_X列表
        /// </summary>
        /// <param name="ds">DataSet数据</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailBufX> ToEntity(DataSet ds)
        {
            // An empty list, never null, is returned when the DataSet has no tables or its first
            // table has no rows; tables after Tables[0] are ignored.
            List<ModelSimFloorDetailBufX> sList = new List<ModelSimFloorDetailBufX>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorDetailBufX obj = new ModelSimFloorDetailBufX();
                        // Each column is read only if the result contains it, which lets joined
                        // queries such as GetAxisNetwork, with its extra Key column, map through
                        // the same method.
                        if (dt.Columns.Contains("ValueID"))
                        {
                            // A null ValueID becomes 0.
                            if (dr["ValueID"] == DBNull.Value) obj.ValueID = 0; else obj.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        if (dt.Columns.Contains("BufValue"))
                        {
                            // The cast expects the column to arrive as a byte array; a null column
                            // leaves BufValue null.
                            if (dr["BufValue"] == DBNull.Value) obj.BufValue = null; else obj.BufValue = (byte[])dr["BufValue"];
                        }


                        if (dt.Columns.Contains("Key"))
                        {
                            // Key is present only in results that alias it, as GetAxisNetwork does
                            // with Result1.key; a null Key becomes 0.
                            if (dr["Key"] == DBNull.Value) obj.Key = 0; else obj.Key = Convert.ToInt32(dr["Key"]);
                        }
                        if(dt.Columns.Contains("BasePoint"))
                        {
                            // A null BasePoint becomes the text "0,0,0"; any other value is kept
                            // as its string form.
                            if(dr["BasePoint"] == DBNull.Value)obj.BasePoint = "0,0,0";else obj.BasePoint = Convert.ToString(dr["BasePoint"]);
                        }
                        sList.Add(obj);
                    }
                }
            }
            return sList;
        }
        /// <summary>
        /// 获取SimFloor_Detail_Buf_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailBufX> GetList(int id, int limitNum, int offsetNum)
        {
            // Uses the same all-rows condition as GetList(), but paged and against
            // SimFloor_Detail_Buf_{id}. For example, id 3, limitNum 50 and offsetNum 100 read
            // SimFloor_Detail_Buf_3, skip 100 rows and return at most 50.
            return GetByField("1", 1, id,limitNum, offsetNum);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Buf_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Buf_X字段名</param>
        /// <param name="val">SimFloor_Detail_Buf_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailBufX> GetByField(string FieldName, object val,int id,int limitNum, int offSetNum)
        {
            // The table suffix comes from id, and limit and offset are formatted in as numbers;
            // with no ORDER BY, which rows fall into a page follows whatever order the database
            // returns.
            string sqlstr = string.Format("select * from SimFloor_Detail_Buf_" + id + " where {0}=@{0} limit {1} offset {2}", FieldName,limitNum,offSetNum);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Buf_X对象列表
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Buf_X字段名</param>
        /// <param name="val">SimFloor_Detail_Buf_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailBufX> GetList(string FieldName, object val, int id)
        {
            // Unpaged form of the keyed lookup: every row of SimFloor_Detail_Buf_{id} whose field
            // equals val.
            string sqlstr = string.Format("select * from SimFloor_Detail_Buf_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailBufX对象
        /// </summary>
        /// <param name="val">ValueID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailBufX GetById(object val, int id)
        {
            // Returns the first match or null, as GetById(object) does for the fixed table.
            List<ModelSimFloorDetailBufX> list = GetList("ValueID", val, id);
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_Buf_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Buf_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailBufX obj, int id)
        {
            // Binds the same two parameters as Set(obj); only the table name changes with id.
            string sqlstr = "update SimFloor_Detail_Buf_" + id + " set BufValue=@BufValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_Buf_X对象
        /// </summary>
        /// <param name="pId">ValueID值</param>
        /// <returns></returns>
        public int Del(string pId, int id)
        {
            return DelByField("ValueID", pId, id);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_Buf_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Buf_X字段名</param>
        /// <param name="val">SimFloor_Detail_Buf_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val, int id)
        {
            // Removes every row of SimFloor_Detail_Buf_{id} whose field equals val; FieldName "1"
            // with val 1 would match, and so remove, every row.
            string sqlstr = string.Format("delete from SimFloor_Detail_Buf_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_Buf_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Buf_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailBufX obj, int id)
        {
            // Inserts by position, with the same column-order rule as Add(obj).
            string sqlstr = "insert into SimFloor_Detail_Buf_" + id + " values(@ValueID  , @BufValue ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }

        /// <summary>
        /// 通过 ObjID 删除优化属性
        /// </summary>
        /// <param name="objiD">影响物体ID</param>
        /// <param name="id">方案ID</param>
        /// <returns></returns>
        public int DelByObjID(int objiD, int id)
        {
            // Removes buffer rows whose valueid is referenced from SimFloor_Detail_{id} by this
            // objID with a key above 30000 and at most 60000. Key 30000 is kept, while keys 30001
            // and 60000 are removed. This has to run before the matching SimFloor_Detail_{id} rows
            // are deleted, because the subquery finds the ValueIDs through them.
            string sqlstr = "delete from SimFloor_Detail_Buf_" + id + @" where valueid in 
			     (select valueid from SimFloor_Detail_" + id + " where objID=@objID and (key >30000 and key<=60000 ))";

            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@objID", objiD);
            return ExecuteNonQuery(sqlstr, pm);
        }

        public List<ModelSimFloorDetailBufX> GetAxisNetwork(int tableKey, string proguid)
        {
            // Takes detail rows of objects whose comid is below 0 and keeps those for the given
            // proguid with keys in (30000, 60000]. It joins each to its buffer row by Valueid and
            // returns the detail key as Key beside the buffer columns, so ToEntity fills Key,
            // ValueID and BufValue.
            string sqlstr = string.Format(@"select Result1.key as Key,DetailBuf.* from SimFloor_Detail_Buf_{0} DetailBuf inner join
                            (select Obj.Proguid as Proguid,Detail.* from SimFloor_Detail_{0} Detail inner join
                            SimFloor_{0} Obj On Detail.[objid]=Obj.[objid] where Obj.[comid]<0) Result1 on 
                            DetailBuf.[Valueid]=Result1.[Valueid] where Result1.proguid=@proguid  and  Result1.[Key]>30000 and Result1.key <=60000", tableKey);
            DbParameter[] pm = new DbParameter[1];
            // A null proguid is bound as an empty string, so the parameter always holds a string.
            pm[0] = _dbHelper.GetParam2("@proguid", proguid ?? string.Empty);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);          
        }
        public List<ModelSimFloorDetailBufX> GetAxisNetwork(int tableKey)
        {
            // Same join as the overload above without the proguid filter, so it covers every
            // object with a negative comid in this key's tables.
            string sqlstr = string.Format(@"select Result1.key as Key,DetailBuf.* from SimFloor_Detail_Buf_{0} DetailBuf inner join
                            (select Detail.* from SimFloor_Detail_{0} Detail inner join
                            SimFloor_{0} Obj On Detail.[objid]=Obj.[objid] where Obj.[comid]<0) Result1 on 
                            DetailBuf.[Valueid]=Result1.[Valueid] where  Result1.[Key]>30000 and Result1.key <=60000", tableKey);
            DataSet ds = ExecuteDataSet(sqlstr);
            return ToEntity(ds);

        }
        public void EmptyData(int tableKey)
        {
            // Deletes every row of SimFloor_Detail_Buf_{tableKey} and discards the result of
            // ExecuteNonQuery.
            string sqlstr = $"delete from SimFloor_Detail_Buf_{tableKey} ";
            ExecuteNonQuery(sqlstr);
        }
    }
}
