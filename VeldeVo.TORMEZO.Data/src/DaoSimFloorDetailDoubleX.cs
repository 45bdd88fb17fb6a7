/*
 * Reads and writes rows that pair a ValueID with a double DoubleValue, in the fixed table
 * SimFloor_Detail_Double_X or, through the overloads taking an int id, in
 * SimFloor_Detail_Double_{id}. Queries build SQL text and bind values through _dbHelper. They pass
 * the resulting DataSet to ToEntity, which turns rows into ModelSimFloorDetailDoubleX objects.
 * Inserts and updates share the two parameters from GetParams. DelByObjID links this table to
 * SimFloor_Detail_{id} through valueid, so it only finds rows while those detail rows still exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data

{
    /// <summary>
    /// SimFloor_Detail_Double_X表数据访问类
    /// </summary>
    public class DaoSimFloorDetailDoubleX : DaoBasic
    {
        /// <summary>
        /// DaoSimFloorDetailDoubleX构造函数
        /// </summary>
        public DaoSimFloorDetailDoubleX()
        {
            // Gives this instance a DbHelper of its own rather than one shared with other data
            // access objects.
            _dbHelper = new DbHelper();
        }
        /// <summary>
        /// DaoSimFloorDetailDoubleX构造函数
        /// </summary>
        /// <param name="_helper">DbHelper对象</param>
        public DaoSimFloorDetailDoubleX(DbHelper _helper)
        {
            // Works through the helper the caller passes in, so several data access objects can
            // use the same DbHelper instance.
            _dbHelper = _helper;
        }
        /// <summary>
        /// 将SimFloor_Detail_Double_X对象转化成DbParameter类型参数
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Double_X对象</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelSimFloorDetailDoubleX obj)
        {
            // Parameters come in the order ValueID, DoubleValue, matching the insert without
            // column names in Add, so the table's columns must follow that order.
            DbParameter[] pm = new DbParameter[2];
            pm[0] = _dbHelper.GetParam("@ValueID", DbType.Int32);
            pm[1] = _dbHelper.GetParam("@DoubleValue", DbType.Double);

            pm[0].Value = obj.ValueID;
            pm[1].Value = obj.DoubleValue;

            return pm;
        }
        /// <summary>
        /// 获取SimFloor_Detail_Double_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailDoubleX> GetList()
        {
            // FieldName "1" with value 1 produces "where 1=@1" with @1 bound to 1, which every row
            // meets, so the whole table is returned.
            return GetByField("1", 1);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Double_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Double_X字段名</param>
        /// <param name="val">SimFloor_Detail_Double_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailDoubleX> GetByField(string FieldName, object val)
        {
            // FieldName is written into the SQL as both column and parameter name, so it must be a
            // plain column name; "ValueID" gives "where ValueID=@ValueID" and only val is bound.
            string sqlstr = string.Format("select * from SimFloor_Detail_Double_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            // Calls the helper directly with CommandType.Text; the keyed overloads use the
            // inherited ExecuteDataSet instead.
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailDoubleX对象
        /// </summary>
        /// <param name="val">ValueID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailDoubleX GetById(object val)
        {
            // Returns the first row when several share the ValueID, and null when none match.
            List<ModelSimFloorDetailDoubleX> list = GetByField("ValueID", val);
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_Double_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Double_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailDoubleX obj)
        {
            // Only DoubleValue changes and the row is found by ValueID; an unknown ValueID updates
            // nothing.
            string sqlstr = "update SimFloor_Detail_Double_X set DoubleValue=@DoubleValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_Double_X对象
        /// </summary>
        /// <param name="pId">ValueID值</param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // The string pId is bound as the ValueID value, so every row with that ValueID is
            // removed.
            return DelByField("ValueID", pId);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_Double_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Double_X字段名</param>
        /// <param name="val">SimFloor_Detail_Double_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val)
        {
            string sqlstr = string.Format("delete from SimFloor_Detail_Double_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_Double_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Double_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailDoubleX obj)
        {
            // The insert names no columns, so the table must hold exactly ValueID and DoubleValue
            // in that order.
            string sqlstr = "insert into SimFloor_Detail_Double_X values(@ValueID  , @DoubleValue ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 获取SimFloor_Detail_Double_X列表
        /// </summary>
        /// <param name="ds">DataSet数据</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailDoubleX> ToEntity(DataSet ds)
        {
            // An empty list, never null, is returned when there is no table or the first table has
            // no rows; only Tables[0] is read.
            List<ModelSimFloorDetailDoubleX> sList = new List<ModelSimFloorDetailDoubleX>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorDetailDoubleX obj = new ModelSimFloorDetailDoubleX();
                        if (dt.Columns.Contains("ValueID"))
                        {
                            // A null ValueID becomes 0.
                            if (dr["ValueID"] == DBNull.Value) obj.ValueID = 0; else obj.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        if (dt.Columns.Contains("DoubleValue"))
                        {
                            obj.DoubleValue = Convert.ToDouble(dr["DoubleValue"]);
                        }

                        sList.Add(obj);
                    }
                }
            }
            return sList;
        }
        /// <summary>
        /// 获取SimFloor_Detail_Double_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailDoubleX> GetList(int id, int limitNum, int offsetNum)
        {
            // Uses the all-rows condition against SimFloor_Detail_Double_{id}, paged. For example,
            // id 2, limitNum 20 and offsetNum 40 skip 40 rows of SimFloor_Detail_Double_2 and
            // return at most 20.
            return GetByField("1", 1, id,limitNum, offsetNum);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Double_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Double_X字段名</param>
        /// <param name="val">SimFloor_Detail_Double_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailDoubleX> GetByField(string FieldName, object val,int id,int limitNum, int offsetNum)
        {
            // The table suffix, limit and offset are formatted into the text as numbers; with no
            // ORDER BY, page contents follow the order the database returns.
            string sqlstr = string.Format("select * from SimFloor_Detail_Double_" + id + " where {0}=@{0} limit {1} offset {2}", FieldName,limitNum,offsetNum);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Double_X对象列表
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Double_X字段名</param>
        /// <param name="val">SimFloor_Detail_Double_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailDoubleX> GetList(string FieldName, object val, int id)
        {
            // Unpaged form of the keyed lookup: every row of SimFloor_Detail_Double_{id} whose
            // field equals val.
            string sqlstr = string.Format("select * from SimFloor_Detail_Double_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailDoubleX对象
        /// </summary>
        /// <param name="val">ValueID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailDoubleX GetById(object val, int id)
        {
            // Returns the first match or null, as GetById(object) does for the fixed table.
            List<ModelSimFloorDetailDoubleX> list = GetList("ValueID", val, id);
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_Double_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Double_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailDoubleX obj, int id)
        {
            // Binds the same two parameters as Set(obj); only the table name changes with id.
            string sqlstr = "update SimFloor_Detail_Double_" + id + " set DoubleValue=@DoubleValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_Double_X对象
        /// </summary>
        /// <param name="pId">ValueID值</param>
        /// <returns></returns>
        public int Del(string pId, int id)
        {
            return DelByField("ValueID", pId, id);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_Double_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Double_X字段名</param>
        /// <param name="val">SimFloor_Detail_Double_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val, int id)
        {
            // Removes every row of the keyed table whose field equals val; FieldName "1" with val
            // 1 matches every row.
            string sqlstr = string.Format("delete from SimFloor_Detail_Double_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_Double_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Double_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailDoubleX obj, int id)
        {
            // Inserts by position, with the same column-order rule as Add(obj).
            string sqlstr = "insert into SimFloor_Detail_Double_" + id + " values(@ValueID  , @DoubleValue ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }

        /// <summary>
        /// 通过 ObjID 删除误差
        /// </summary>
        /// <param name="objiD">影响物体ID</param>
        /// <param name="id">方案ID</param>
        /// <returns></returns>
        public int DelByObjID(int objiD, int id)
        {
            // Removes double rows whose valueid is referenced from SimFloor_Detail_{id} by this
            // objID with a key above 10000 and at most 20000. Keys 10000 and 20001 are kept, while
            // 10001 and 20000 are removed. It has to run before those SimFloor_Detail_{id} rows
            // are deleted, because the subquery finds the ValueIDs through them.
            string sqlstr = @"delete from SimFloor_Detail_Double_" + id + @" where valueid in 
			        (select valueid from SimFloor_Detail_" + id + " where objID=@objID and (key >10000 and key<=20000 ))";
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@objID", objiD);
            return ExecuteNonQuery(sqlstr, pm);
        }
    }
}
