/*
 * Maps rows of the axisshowinfo table to Modelaxisshowinfo objects and back, building SQL text for
 * reads, counts, updates, deletes and inserts, then running it through the execute helpers
 * inherited from DaoBasic. Single-field methods such as GetByField and DelByField put the field
 * name into the SQL and bind the value as one parameter of the same name. The dictionary overloads
 * hand their condition, value and sort inputs to the inherited Compose helpers, which append to a
 * shared parameter list. Every read ends in ToEntity, which turns each row into a new model
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Text;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// Daoaxisshowinfo
    /// axisshowinfo表的数据访问类
    /// </summary>
    public class Daoaxisshowinfo : DaoBasic
    {
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbHelper">数据库帮助对象</param>
        public Daoaxisshowinfo(DbHelper dbHelper)
        {
            // Stores the helper that GetParams, GetByField and DelByField use to create
            // parameters; it must be set before any query runs.
            _dbHelper = dbHelper;
            // Table and key names are kept on the base class, while the SQL strings below still
            // name the table and the id column directly.
            _tableName = "axisshowinfo";
            _primaryKey = "id";
        }
        

        /// <summary>
        /// 通过实例对象获取对应取执行参数 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>DbParameter数组</returns>
        public DbParameter[] GetParams(Modelaxisshowinfo obj)
        {
            // The parameter names match the placeholders in the insert and update statements, so
            // Add and Set can both use this array.
            DbParameter[] parms = new[]{
					_dbHelper.GetParam("@id",DbType.Int32),
					_dbHelper.GetParam("@proid",DbType.Int32),
					_dbHelper.GetParam("@floorid",DbType.Int32),
					_dbHelper.GetParam("@buffer",DbType.String),
			   };
            parms[0].Value = obj.id;
 			parms[1].Value = obj.proid;
 			parms[2].Value = obj.floorid;
 			// A null buffer is sent as DBNull.Value so the column is written as SQL NULL.
 			parms[3].Value = (object)obj.buffer ?? DBNull.Value;

 			return parms;
        }

        /// <summary>
        /// 获取全部信息
        /// </summary>
        /// <returns></returns>
        public List<Modelaxisshowinfo> Get()
        {
            // With fieldName "1" the SQL becomes "where 1=@1" and @1 is bound to 1, so the test is
            // true for every row and the whole table is returned.
            return GetByField("1", 1);
        }

        /// <summary> 
        /// 通过某个属性取对应的实例
        /// </summary>
        /// <param name="fieldName">属性名称</param>
        /// <param name="val">属性对应的值</param>
        /// <returns>T</returns>
        public List<Modelaxisshowinfo> GetByField(string fieldName, object val)
        {
            // The field name goes into the text twice, both as the column and as the parameter
            // name: fieldName "proid" gives "where proid=@proid".
            string sqlStr = string.Format("select id, proid, floorid, buffer from axisshowinfo where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] {
						_dbHelper.GetParam2("@" + fieldName,val)
						};
            // The reader is disposed when the using block ends, so ToEntity must read every row
            // before the method returns.
            using (DbDataReader dr = ExecuteDataReader(sqlStr, parms))
            {
                return ToEntity(dr);
            }
        }


        /// <summary> 
        /// 通过某个属性取对应的实例
        /// </summary>
        /// <param name="val">属性对应的值</param>
        /// <returns>T</returns>
        public Modelaxisshowinfo GetById(object val)
        {
			var list = GetByField("id", val);
			// When several rows share the id, only the first one read is returned; with no match
			// the result is null.
			return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 用条件表示符获取对应的数据
        /// </summary>
        /// <param name="conditions">条件表达式字典，用来构建Where语句。条件表达式：“key=Name” 取对应的值“val=张三” 拼凑语句：“Name=张三”</param>
        /// <param name="sortFields">排序字段字段</param>
        /// <returns>T列表</returns>
        public List<Modelaxisshowinfo> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            // ComposeCondition fills parms with the parameters its WHERE text refers to, so the
            // same list is passed on to the reader.
            string condition = ComposeCondition(conditions, parms);
            strSql.Append("select id, proid, floorid, buffer from axisshowinfo where");
            strSql.Append(condition);
            // Without sort fields the rows come back in whatever order the database gives.
            if (sortFields != null)
            {
                strSql.Append(ComposeSort(sortFields));
            }
            using (DbDataReader dr = ExecuteDataReader(strSql.ToString(), parms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 返回满足条件的记录数
        /// </summary>
        /// <param name="fieldName">属性名称</param>
        /// <param name="val">属性对应的值</param>
        /// <returns>满足条件的记录数</returns>
        public int GetCount(string fieldName, object val)
        {
            // Wraps the single field and value in a one-entry dictionary, so both overloads build
            // their SQL the same way.
            return GetCount(new Dictionary<string, object> { { fieldName, val } });
        }

        /// <summary>
        /// 返回满足条件的记录数
        /// </summary>
        /// <param name="conditions">sql</param>
        /// <returns>满足条件的记录数</returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string condition = ComposeCondition(conditions, parms);
            strSql.Append("select count(1) from axisshowinfo where");
            strSql.Append(condition);
            object temp = ExecuteScalar(strSql.ToString(), parms.ToArray());
            // A null or DBNull scalar result is treated as a count of 0 rather than passed to
            // Convert.
            if (temp != null && !(temp is DBNull))
            {
                return Convert.ToInt32(temp);
            }
            return 0;
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="pId">主键</param>
        /// <returns>存在返回true</returns>
        public bool IsExist(object pId)
        {
            // IsExist and its overloads only test whether GetCount is above zero, so they run a
            // count query and load no rows.
            return GetCount("id", pId) > 0;
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="fieldName">属性名称</param>
        /// <param name="val">属性对应的值</param>
        /// <returns>存在返回true</returns>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 用条件表示符是否存在
        /// </summary>
        /// <param name="conditions">条件表达式字典，用来构建Where语句。条件表达式：“key=Name” 取对应的值“val=张三” 拼凑语句：“Name=张三”</param>
        /// <returns>存在返回true</returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        /// <summary>
        /// 修改实体对象
        /// </summary>
        /// <param name="obj">实体对象</param>
        /// <returns>修改的行数</returns>
        public int Set(Modelaxisshowinfo obj)
        {
            // id appears both in the SET list and in the WHERE clause, bound to the same @id value
            // taken from obj.
            string strSql = @"update axisshowinfo set id=@id , proid=@proid , floorid=@floorid , buffer=@buffer where id=@id ";
            return ExecuteNonQuery(strSql, GetParams(obj));
        }

        /// <summary>
        /// 修改实体对象
        /// </summary>
        /// <param name="values">要修改的属性</param>
        /// <param name="conditions">条件表达式字典，用来构建Where语句。条件表达式：“key=Name” 取对应的值“val=张三” 拼凑语句：“Name=张三”</param>
        /// <returns>修改的行数</returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            // Conditions are composed before values, so their parameters come first in the shared
            // parms list, ahead of those added by ComposeValue.
            string condition = ComposeCondition(conditions, parms);
            string value = ComposeValue(values, parms);
            strSql.Append("update axisshowinfo set ");
            strSql.Append(value);
            strSql.Append(" where " + condition);
            return ExecuteNonQuery(strSql.ToString(), parms.ToArray());
        }

        /// <summary>
        /// 删除数据记录
        /// </summary>
        /// <param name="pId">主键</param>
        /// <returns>影响的行数</returns>
        public int Del(string pId)
        {
            return DelByField("id", pId);
        }

        /// <summary>
        /// 删除数据记录
        /// </summary>
        /// <param name="fieldName">属性名称</param>
        /// <param name="val">真实值</param>
        /// <returns>影响的行数</returns>
        public int DelByField(string fieldName, object val)
        {
            // Same text pattern as GetByField: fieldName "floorid" gives "delete from axisshowinfo
            // where floorid=@floorid".
            string sqlStr = string.Format("delete from axisshowinfo where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] {
						_dbHelper.GetParam2("@" + fieldName,val)
						};
            return ExecuteNonQuery(sqlStr, parms);
        }

        /// <summary>
        /// 用条件表示符删除
        /// </summary>
        /// <param name="conditions">条件表达式字典，用来构建Where语句。条件表达式：“key=Name” 取对应的值“val=张三” 拼凑语句：“Name=张三”</param>
        /// <returns></returns>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string condition = ComposeCondition(conditions, parms);
            strSql.Append("delete from axisshowinfo where ");
            strSql.Append(condition);
            return ExecuteNonQuery(strSql.ToString(), parms.ToArray());
        }

        /// <summary>
        /// 添加实体对象
        /// </summary>
        /// <param name="obj">实体对象</param>
        /// <returns>影响的行数</returns>
        public int Add(Modelaxisshowinfo obj)
        {
            // The id is supplied by the caller through @id together with the other three columns.
            string sqlStr = @"insert into axisshowinfo(id, proid, floorid, buffer) values ( @id , @proid , @floorid , @buffer )";
            return ExecuteNonQuery(sqlStr, GetParams(obj));
        }

        /// <summary>
        /// 把DataSet转为实体列表
        /// </summary>
        /// <param name="ds">数据集</param>
        /// <returns>实体列表</returns>
        public List<Modelaxisshowinfo> ToEntity(DataSet ds)
        {
            List<Modelaxisshowinfo> list = new List<Modelaxisshowinfo>();
            // An empty DataSet, or a first table with no rows, returns an empty list rather than
            // null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Each column is looked up once before the loop, so a result holding only some
                    // of the four columns still maps; missing fields keep whatever value a new
                    // Modelaxisshowinfo gives them.
                    bool isExistid = dt.Columns.Contains("id");
                    bool isExistproid = dt.Columns.Contains("proid");
                    bool isExistfloorid = dt.Columns.Contains("floorid");
                    bool isExistbuffer = dt.Columns.Contains("buffer");

                    foreach (DataRow dr in dt.Rows)
                    {
                        Modelaxisshowinfo obj = new Modelaxisshowinfo();
                        // A NULL integer column becomes 0, so a stored NULL and a stored 0 give
                        // the same result after mapping.
                        if (isExistid) { if (dr["id"] == DBNull.Value) obj.id = 0;else obj.id = Convert.ToInt32(dr["id"]); }
                        if (isExistproid) { if (dr["proid"] == DBNull.Value) obj.proid = 0;else obj.proid = Convert.ToInt32(dr["proid"]); }
                        if (isExistfloorid) { if (dr["floorid"] == DBNull.Value) obj.floorid = 0;else obj.floorid = Convert.ToInt32(dr["floorid"]); }
                        // Convert.ToString turns DBNull into an empty string, so a NULL buffer
                        // reads back as "" and not as null.
                        if (isExistbuffer) { obj.buffer = Convert.ToString(dr["buffer"]); }
                        list.Add(obj);
                    }
                }
            }
            return list;
        }

        

        /// <summary>
        /// 把DbDataReader转为实体列表
        /// </summary>
        /// <param name="dr">读取器</param>
        /// <returns>实体列表</returns>
        public List<Modelaxisshowinfo> ToEntity(DbDataReader dr)
        {
            List<Modelaxisshowinfo> list = new List<Modelaxisshowinfo>();
            try
            {
                // A null reader or one with no rows gives an empty list, which GetById checks with
                // Count.
                if (dr != null && dr.HasRows)
                {
                    // Column presence is checked once through the base-class helper before
                    // reading, matching the DataSet version so that partial SELECTs still map.
                    bool isExistid = IsExistColumn(dr, "id");
                    bool isExistproid = IsExistColumn(dr, "proid");
                    bool isExistfloorid = IsExistColumn(dr, "floorid");
                    bool isExistbuffer = IsExistColumn(dr, "buffer");
                    // Each Read moves to the next row and builds a fresh object, so the list keeps
                    // the row order the query returned.
                    while (dr.Read())
                    {
                        Modelaxisshowinfo obj = new Modelaxisshowinfo();
                        if (isExistid) { if (dr["id"] == DBNull.Value) obj.id = 0;else obj.id = Convert.ToInt32(dr["id"]); }
                        if (isExistproid) { if (dr["proid"] == DBNull.Value) obj.proid = 0;else obj.proid = Convert.ToInt32(dr["proid"]); }
                        if (isExistfloorid) { if (dr["floorid"] == DBNull.Value) obj.floorid = 0;else obj.floorid = Convert.ToInt32(dr["floorid"]); }
                        if (isExistbuffer) { obj.buffer = Convert.ToString(dr["buffer"]); }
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
    }
}
