/*
 * Reads and writes rows that pair a ValueID with an integer IntValue, in the fixed table
 * SimFloor_Detail_Int_X or, through the overloads taking an int id, in SimFloor_Detail_Int_{id}.
 * Each query builds SQL text and binds values through _dbHelper. It turns any DataSet into
 * ModelSimFloorDetailIntX objects through ToEntity. Inserts and updates share the parameters from
 * GetParams. DelByObjID removes values by looking up their ValueIDs in SimFloor_Detail_{id}, so it
 * depends on those detail rows still existing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data

{
    /// <summary>
    /// SimFloor_Detail_Int_X表数据访问类
    /// </summary>
    public class DaoSimFloorDetailIntX : DaoBasic
    {
        /// <summary>
        /// DaoSimFloorDetailIntX构造函数
        /// </summary>
        public DaoSimFloorDetailIntX()
        {
            // Gives this instance a DbHelper of its own rather than one shared with other data
            // access objects.
            _dbHelper = new DbHelper();
        }
        /// <summary>
        /// DaoSimFloorDetailIntX构造函数
        /// </summary>
        /// <param name="_helper">DbHelper对象</param>
        public DaoSimFloorDetailIntX(DbHelper _helper)
        {
            // Works through the helper the caller passes in, so several data access objects can
            // use the same DbHelper instance.
            _dbHelper = _helper;
        }
        /// <summary>
        /// 将SimFloor_Detail_Int_X对象转化成DbParameter类型参数
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Int_X对象</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelSimFloorDetailIntX obj)
        {
            // Parameters come in the order ValueID, IntValue, the same order Add uses in its
            // insert without column names.
            DbParameter[] pm = new DbParameter[2];
            pm[0] = _dbHelper.GetParam("@ValueID", DbType.Int32);
            pm[1] = _dbHelper.GetParam("@IntValue", DbType.Int32);

            pm[0].Value = obj.ValueID;
            pm[1].Value = obj.IntValue;

            return pm;
        }
        /// <summary>
        /// 获取SimFloor_Detail_Int_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailIntX> GetList()
        {
            // FieldName "1" with value 1 yields "where 1=@1" bound to 1, true for every row, so
            // all rows come back.
            return GetByField("1", 1);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Int_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Int_X字段名</param>
        /// <param name="val">SimFloor_Detail_Int_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailIntX> GetByField(string FieldName, object val)
        {
            // FieldName appears in the SQL as column and parameter name, so it must be a plain
            // column name; "IntValue" gives "where IntValue=@IntValue" with val bound.
            string sqlstr = string.Format("select * from SimFloor_Detail_Int_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            // Calls the helper directly with CommandType.Text; keyed overloads go through the
            // inherited ExecuteDataSet.
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailIntX对象
        /// </summary>
        /// <param name="val">ValueID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailIntX GetById(object val)
        {
            // Returns the first row when several share the ValueID, and null when none match.
            List<ModelSimFloorDetailIntX> list = GetByField("ValueID", val);
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_Int_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Int_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailIntX obj)
        {
            // Only IntValue changes and the row is found by ValueID; an unknown ValueID updates
            // nothing.
            string sqlstr = "update SimFloor_Detail_Int_X set IntValue=@IntValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_Int_X对象
        /// </summary>
        /// <param name="pId">ValueID值</param>
        /// <returns></returns>
        public int Del(string pId)
        {
            // The string pId is bound as the ValueID value, so all rows with that ValueID are
            // removed.
            return DelByField("ValueID", pId);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_Int_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Int_X字段名</param>
        /// <param name="val">SimFloor_Detail_Int_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val)
        {
            string sqlstr = string.Format("delete from SimFloor_Detail_Int_X where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_Int_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Int_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailIntX obj)
        {
            // The insert names no columns, so the table must hold exactly ValueID and IntValue in
            // that order.
            string sqlstr = "insert into SimFloor_Detail_Int_X values(@ValueID  , @IntValue ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 获取SimFloor_Detail_Int_X列表
        /// </summary>
        /// <param name="ds">DataSet数据</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailIntX> ToEntity(DataSet ds)
        {
            // An empty list, never null, is returned for a DataSet with no tables or no rows; only
            // Tables[0] is read.
            List<ModelSimFloorDetailIntX> sList = new List<ModelSimFloorDetailIntX>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorDetailIntX obj = new ModelSimFloorDetailIntX();
                        if (dt.Columns.Contains("ValueID"))
                        {
                            // A null ValueID becomes 0.
                            if (dr["ValueID"] == DBNull.Value) obj.ValueID = 0; else obj.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        if (dt.Columns.Contains("IntValue"))
                        {
                            // A null IntValue also becomes 0, so a stored 0 and a missing value
                            // look the same to callers.
                            if (dr["IntValue"] == DBNull.Value) obj.IntValue = 0; else obj.IntValue = Convert.ToInt32(dr["IntValue"]);
                        }

                        sList.Add(obj);
                    }
                }
            }
            return sList;
        }
        /// <summary>
        /// 获取SimFloor_Detail_Int_X列表
        /// </summary>
        /// <returns></returns>
        public List<ModelSimFloorDetailIntX> GetList(int id, int limitNum, int offsetNum)
        {
            // Uses the all-rows condition against SimFloor_Detail_Int_{id}, paged. For example,
            // limitNum 10 and offsetNum 0 return the first 10 rows the database yields.
            return GetByField("1", 1, id,limitNum, offsetNum);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Int_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Int_X字段名</param>
        /// <param name="val">SimFloor_Detail_Int_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailIntX> GetByField(string FieldName, object val,int id,int limitNum, int offsetNum)
        {
            // The table suffix, limit and offset are formatted in as numbers; with no ORDER BY,
            // page contents follow the order the database returns.
            string sqlstr = string.Format("select * from SimFloor_Detail_Int_" + id + " where {0}=@{0} limit {1} offset {2}", FieldName,limitNum,offsetNum);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过字段名和字段值获取SimFloor_Detail_Int_X对象列表
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Int_X字段名</param>
        /// <param name="val">SimFloor_Detail_Int_X字段值</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailIntX> GetList(string FieldName, object val, int id)
        {
            // Unpaged form of the keyed lookup: every row of SimFloor_Detail_Int_{id} whose field
            // equals val.
            string sqlstr = string.Format("select * from SimFloor_Detail_Int_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            DataSet ds = ExecuteDataSet(sqlstr, pm);
            return ToEntity(ds);
        }
        /// <summary>
        /// 通过ID获取ModelSimFloorDetailIntX对象
        /// </summary>
        /// <param name="val">ValueID值</param>
        /// <returns></returns>
        public ModelSimFloorDetailIntX GetById(object val, int id)
        {
            // Returns the first match or null, as GetById(object) does for the fixed table.
            List<ModelSimFloorDetailIntX> list = GetList("ValueID", val, id);
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }
        /// <summary>
        /// 修改SimFloor_Detail_Int_X字段信息
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Int_X对象</param>
        /// <returns></returns>
        public int Set(ModelSimFloorDetailIntX obj, int id)
        {
            // Binds the same two parameters as Set(obj); only the table name changes with id.
            string sqlstr = "update SimFloor_Detail_Int_" + id + " set IntValue=@IntValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
        /// <summary>
        /// 通过ID删除SimFloor_Detail_Int_X对象
        /// </summary>
        /// <param name="pId">ValueID值</param>
        /// <returns></returns>
        public int Del(string pId, int id)
        {
            return DelByField("ValueID", pId, id);

        }
        /// <summary>
        /// 通过字段名和字段值删除SimFloor_Detail_Int_X对象
        /// </summary>
        /// <param name="FieldName">SimFloor_Detail_Int_X字段名</param>
        /// <param name="val">SimFloor_Detail_Int_X字段值</param>
        /// <returns></returns>
        public int DelByField(string FieldName, object val, int id)
        {
            // Removes every row of the keyed table whose field equals val; FieldName "1" with val
            // 1 matches every row.
            string sqlstr = string.Format("delete from SimFloor_Detail_Int_" + id + " where {0}=@{0}", FieldName);
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@" + FieldName, val);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 通过 objID 删除 Int 变量
        /// </summary>
        /// <param name="objID"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public int DelByObjID(int objID, int id)
        {
            // AND binds before OR, so the inner condition reads (key>0 and key<=10000) or
            // key>60000, and the outer parentheses keep the objID test over both parts. Keys 1 and
            // 10000 are removed, 0, 10001 and 60000 are kept, and 60001 is removed. Run this
            // before deleting the matching SimFloor_Detail_{id} rows, because the subquery finds
            // the ValueIDs through them.
            string sqlstr = @"delete from SimFloor_Detail_Int_" + id + @" where valueid in 
				(select valueid from SimFloor_Detail_" + id + " where objID=@objID and (key >0 and key<=10000 or key>60000))";
            DbParameter[] pm = new DbParameter[1];
            pm[0] = _dbHelper.GetParam2("@objID", objID);
            return ExecuteNonQuery(sqlstr, pm);
        }
        /// <summary>
        /// 添加SimFloor_Detail_Int_X
        /// </summary>
        /// <param name="obj">SimFloor_Detail_Int_X对象</param>
        /// <returns></returns>
        public int Add(ModelSimFloorDetailIntX obj, int id)
        {
            // Inserts by position into SimFloor_Detail_Int_{id}, with the same column-order rule
            // as Add(obj).
            string sqlstr = "insert into SimFloor_Detail_Int_" + id + " values(@ValueID  , @IntValue ) ";
            return ExecuteNonQuery(sqlstr, GetParams(obj));
        }
    }
}
