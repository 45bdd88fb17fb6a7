/*
 * Maps rows of the gjparminfo table to Modelgjparminfo objects and back, and compares parameter
 * rows in the local database with those in the schema named BB. The single-table calls build SQL
 * text, bind values through the inherited _dbHelper, and run the command through DaoBasic's
 * ExecuteDataReader, ExecuteScalar or ExecuteNonQuery. Every read goes through ToEntity, which
 * turns each row into one object. Count and existence checks all end in the dictionary form of
 * GetCount. The comparison methods run on a connection the caller supplies and join against
 * TempGjIndexInfo, so that table must already exist there. They read through ToCustomEntity, which
 * also fills oldcomid and handle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using VeldeVo.TORMEZO.Data;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// gjparminfo 数据访问对象基础类
    /// (文件由T4自动生成，不要修改)
    /// </summary>
    public class Daogjparminfo : DaoBasic
    {
        /// <summary>
        /// Binds this object to one DbHelper and records the table and key names in inherited
        /// fields. GetCount reads _tableName to build its query, so these values are in place
        /// before any method runs.
        /// </summary>
        public Daogjparminfo(DbHelper dbHelper)
        {
            this._dbHelper = dbHelper;
            this._tableName = "gjparminfo";
            this._primaryKey = "id";
        }
        #region 获取命令参数数组

        /// <summary>
        ///  获取命令参数数组
        /// </summary>
        /// <returns>命令参数数组</returns>
        /// <remarks>添加一个<see cref="Modelgjparminfo"/> 实体对象</remarks>
        /// <remarks>该方法只在 DaoGjparminfo 中私有使用</remarks>
        public DbParameter[] GetParams(Modelgjparminfo obj)
        {
            // GetParams fills this array by index, so positions 0 to 4 must stay in this order.
            // Set and Add refer to the same parameters by name, for example @id and @parmname.
            DbParameter[] parms = new DbParameter[]
					{
						 _dbHelper.GetParam("@id",DbType.Int32)
						,_dbHelper.GetParam("@gjid",DbType.Int32)
						,_dbHelper.GetParam("@parmtype",DbType.Int32)
						,_dbHelper.GetParam("@parmname",DbType.String)
						,_dbHelper.GetParam("@parmvalue",DbType.String)
                    };

            // id, gjid and parmtype are plain integers with no null case, so a model left at its
            // defaults sends 0 for each.
            parms[0].Value = obj.id;
            parms[1].Value = obj.gjid;
            parms[2].Value = obj.parmtype;
            // ADO.NET sends SQL NULL only for DBNull.Value, not for a C# null, so each null string
            // is swapped for DBNull.Value. parmvalue gets the same treatment on the next line.
            parms[3].Value = obj.parmname == null ? DBNull.Value : (object)obj.parmname;
            parms[4].Value = obj.parmvalue == null ? DBNull.Value : (object)obj.parmvalue;

            return parms;
        }
        #endregion

        #region 查询操作 Get

        #region 按主键获取gjparminfo对象列表

        /// <summary>
        /// 按主键获取gjparminfo对象列表
        /// </summary>
        /// <returns>gjparminfo对象列表</returns>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// 
        /// Gjparminfo obj=dao.GrtByKey();
        /// </code>
        /// </example>
        public List<Modelgjparminfo> Get()
        {
            // Passing "1" as the field name produces "where 1=@1" with @1 bound to 1. The
            // condition holds for every row, so the whole table is returned.
            return GetByField("1", 1);
        }

        #endregion

        #region 按指定单个字段值获取gjparminfo对象列表
        /// <summary>
        /// 按指定单个字段值获取gjparminfo对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段数据</param>
        /// <returns>gjparminfo对象列表</returns>
        /// <remarks>操作四个参数的 Get方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjparminfo对象列表,返回都是这种列表结果，不能做其他重载Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// string fieldName = ...;
        /// object val = ...;
        /// 
        /// Gjparminfo obj=dao.GrtByKey(fieldName,val);
        /// </code>
        /// </example>
        public List<Modelgjparminfo> GetByField(string fieldName, object val)
        {
            // The field name is written into the SQL text as it is, both as the column and as the
            // parameter name. For fieldName "gjid" this gives "where gjid=@gjid", and only the
            // value travels as a parameter, so fieldName must name a real column.
            string strCommandText = string.Format("select id, gjid, parmtype, parmname, parmvalue from gjparminfo where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] 
                    { 
                       _dbHelper.GetParam2("@" + fieldName, val)
                    };
            // The reader is disposed when this block exits, which is after ToEntity has already
            // copied every row into the returned list.
            using (DbDataReader reader = base.ExecuteDataReader(strCommandText, parms))
            {
                return ToEntity(reader);
            }
        }

        /// <summary>
        /// 按指定单个字段值获取gjparminfo对象列表
        /// </summary>
        /// <param name="val">主键-数据</param>
        /// <returns>gjparminfo对象列表</returns>
        /// <remarks>操作四个参数的 Get方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjparminfo对象列表,返回都是这种列表结果，不能做其他重载Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// object val = ...;
        /// 
        /// Gjparminfo obj=dao.GrtById(val);
        /// </code>
        /// </example>
        public Modelgjparminfo GetById(object val)
        {
            // Looks up rows by the primary key column "id" through GetByField.
            List<Modelgjparminfo> lstT = GetByField("id", val);
            // Returns null when nothing matches. If several rows match, the first one in reader
            // order is returned.
            return lstT.Count > 0 ? lstT[0] : null;
        }

        #endregion

        #region 按条件获取对象列表

        /// <summary>
        /// 按指定条件字段值获取gjparminfo对象列表
        /// </summary>
        /// <param name="conditions">条件列表</param>
        /// <param name="values">值列表</param>
        /// <param name="sortFields">排序字段列表</param>
        /// <returns>gjparminfo对象列表</returns>
        /// <remarks>操作四个参数的 Get方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjparminfo对象列表,返回都是这种列表结果，不能做其他重载Get 方法的操作对象了</remarks>
        /// <remarks>该方法只在 DaoGjparminfo 中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// Dictionary<string, object> conditions = ...;
        /// List<Modelgjparminfo> sortFields = ...;
        /// Gjparminfo obj=dao.Get(conditions,null);
        /// </code>
        /// </example>
        public List<Modelgjparminfo> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            // The statement text is built in sb, and the bound values collect in parms.
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // ComposeCondition appends its parameters to parms and returns the where-clause text,
            // so it must run before parms.ToArray() is called further down.
            string left = base.ComposeCondition(conditions, parms);

            sb.Append("select id, gjid, parmtype, parmname, parmvalue from gjparminfo where");
            // The condition text returned by ComposeCondition is appended directly after the
            // "where" keyword, with nothing added between them.
            sb.Append(left);

            // With no sort list the query has no ORDER BY clause, so rows come back in whatever
            // order the database yields them.
            if (sortFields != null)
            {
                sb.Append(base.ComposeSort(sortFields));
            }

            // The reader is disposed when the block exits, after ToEntity has materialised all
            // rows.
            using (DbDataReader reader = base.ExecuteDataReader(sb.ToString(), parms.ToArray()))
            {
                return ToEntity(reader);
            }
        }


        #endregion

        #endregion

        #region 修改操作 Set

        /// <summary>
        /// 按指定单个字段值获取gjparminfo对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段值</param>
        /// <returns>gjparminfo对象总数</returns>
        /// <remarks>操作两个参数的 Set方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjparminfo对象总数,返回都是这种数字结果，不能做其他重载 Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// string fieldName = ...;
        /// object val = ...;
        /// 
        /// int count = dao.GetCount( fieldName, val );
        /// </code>
        /// </example>
        public int GetCount(string fieldName, object val)
        {
            // Wraps the single field and value in a one-entry dictionary, so every count goes
            // through the same condition-building path.
            return GetCount(new Dictionary<string, object>() { { fieldName, val } });
        }

        /// <summary>
        /// 按指定单个字段值获取gjparminfo对象列表数
        /// </summary>
        /// <param name="conditions">条件列表-数据</param>
        /// <returns>gjparminfo对象列表数</returns>
        /// <remarks>操作两个参数的 Set方法都是</remarks>
        /// <remarks>该方法只在 DaoGjparminfo 中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// Dictionary<string, object> conditions = ...;
        /// int count = dao.GetCount(conditions);
        /// </code>
        /// </example>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // Only the condition parameters are bound here; no other values go into this query.
            string left = base.ComposeCondition(conditions, parms);

            // _tableName comes from the constructor. For this class the statement starts as
            // "select count(1) from gjparminfo where", followed by the condition text.
            sb.Append(string.Format("{0} from {1} where", "select count(1)", _tableName));
            sb.Append(left);

            // ExecuteScalar returns the first column of the first row, which here is the count.
            Object oCount = base.ExecuteScalar(sb.ToString(), parms.ToArray());
            // A null or DBNull result is treated as 0. Otherwise Convert.ToInt32 is used instead
            // of a cast, because providers may box the count as a 64-bit integer; a boxed long 3,
            // for example, becomes 3.
            if ((null == oCount) || (oCount is System.DBNull))
                return 0;
            else
                return Convert.ToInt32(oCount);
        }

        /// <summary>
        /// 按指定单个字段值获取gjparminfo对象列表数
        /// </summary>
        /// <param name="pId">主键-数据</param>
        /// <returns>gjparminfo对象列表数</returns>
        /// <remarks>操作两个参数的 Set方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjparminfo对象列表数,返回都是这种数字结果，不能做其他重载 Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// object val = ...;
        /// 
        /// int count = dao.GetCountById( val );
        /// </code>
        /// </example>
        public bool IsExist(object pId)
        {
            // Checks existence by primary key. The row exists when at least one row has this id.
            return GetCount("id", pId) > 0;
        }

        #region IsExist

        /// <summary>
        /// Treats any positive count for the field and value as existing.
        /// </summary>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// Treats any positive count under the combined conditions as existing.
        /// </summary>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        #endregion

        #endregion

        #region 更新 Set

        /// <summary>
        /// 更新一个gjparminfo实体对象
        /// </summary>
        /// <param name="obj">gjparminfo实体对象</param>
        /// <returns>受影响行数</returns>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// Gjparminfo obj = ...;
        /// int rows = dao.Set( obj );
        /// </code>
        /// </example>
        public int Set(Modelgjparminfo obj)
        {
            // The row is found by obj.id, and the single @id parameter serves both the set list
            // and the where clause, so the key is rewritten to its own value. The call returns 0
            // when no row has that id.
            string strCommandText = "update gjparminfo set id=@id , gjid=@gjid , parmtype=@parmtype , parmname=@parmname , parmvalue=@parmvalue where id=@id ";
            // GetParams supplies all five values, so every column is overwritten, including a null
            // string, which is stored as NULL.
            return base.ExecuteNonQuery(strCommandText, GetParams(obj));
        }



        /// <summary>
        /// 按指定条件更新多个字段
        /// </summary>
        /// <param name="values">修改的字段</param>
        /// <param name="conditions">限定条件/Where</param>
        /// <returns>受影响行数</returns>
        /// <remarks>操作三个参数的 Set 方法都是</remarks>
        /// <remarks>该方法只在 DaoGjparminfo 中私有使用</remarks>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // ComposeCondition and ComposeValue both append to the same parms list. The finished
            // command therefore carries the parameters for the where clause and the set list
            // together.
            string left = base.ComposeCondition(conditions, parms);
            string right = base.ComposeValue(values, parms);

            // The set text is placed before the where text in the statement, even though the
            // condition was composed first.
            sb.Append("update gjparminfo set ");
            sb.Append(right);
            sb.Append(" where " + left);

            // Returns the number of rows the update changed.
            return base.ExecuteNonQuery(sb.ToString(), parms.ToArray());
        }


        #endregion

        #region 删除操作 Del
        /// <summary>
        /// 删除多条记录
        /// </summary>
        /// <param name="conditions">条件</param>
        /// <param name="values">值</param>
        /// <returns>受影响行数</returns>
        /// <remarks>该方法在 DaoGjparminfo中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// Dictionary<string, object> conditions = ...;
        /// int rows = dao.Del(conditions );
        /// </code>
        /// </example>
        /// 
        public int Del(string pId)
        {
            // Deletes every row whose id equals pId, through DelByField, and returns how many rows
            // were removed.
            return DelByField("id", pId);
        }

        /// <summary>
        /// 按字段值删除gjparminfo对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段数据</param>
        /// <returns>受影响行数</returns>
        /// <remarks>操作两个参数的 Del 方法都是</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// string fieldName = ...;
        /// object val = ...;
        /// int rows = dao.Del( fieldName,val );
        /// </code>
        /// </example>
        public int DelByField(string fieldName, object val)
        {
            // As in GetByField, fieldName is placed in the SQL text as-is and only the value is
            // parameterised. Every row with a matching value is deleted.
            string strCommandText = string.Format("delete from gjparminfo where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] 
                    { 
                       _dbHelper.GetParam2("@" + fieldName, val) 
                    };
            // Returns the number of rows the database reports as deleted.
            return ExecuteNonQuery(strCommandText, parms);
        }

        /// <summary>
        /// 删除多条记录
        /// </summary>
        /// <param name="conditions">条件</param>
        /// <param name="values">值</param>
        /// <returns>受影响行数</returns>
        /// <remarks>该方法在 DaoGjparminfo 中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// Dictionary<string, object> conditions = ...;
        /// int rows = dao.Del(conditions );
        /// </code>
        /// </example>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // The rows removed are those matching the condition text that ComposeCondition
            // returns, combined in the way that helper defines.
            string left = base.ComposeCondition(conditions, parms);

            sb.Append("delete from gjparminfo where ");
            sb.Append(left);

            // Returns the number of rows deleted.
            return base.ExecuteNonQuery(sb.ToString(), parms.ToArray());
        }


        #endregion

        #region 添加

        /// <summary>
        /// 添加一个gjparminfo实体对象
        /// </summary>
        /// <param name="obj">gjparminfo实体对象</param>
        /// <returns>受影响行数</returns>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjparminfo dao = new DaoGjparminfo();
        /// Gjparminfo obj = ...;
        /// int rows = dao.Add( obj );
        /// </code>
        /// </example>
        public int Add(Modelgjparminfo obj)
        {

            // id is taken from the object and is not generated here, so the caller chooses the key
            // of the new row.
            string strCommandText = "insert into gjparminfo(id, gjid, parmtype, parmname, parmvalue) values ( @id , @gjid , @parmtype , @parmname , @parmvalue )";
            // Returns the number of rows inserted.
            return base.ExecuteNonQuery(strCommandText, GetParams(obj));
        }


        #endregion

        #region ToEntity

        /// <summary>
        /// 将<see cref="DataSet"/> 对象转换成实体对象列表
        /// </summary>
        /// <param name="ds"><see cref="DataSet"/> 对象</param>
        /// <returns><see cref="Modelgjparminfo"/> 实体对象列表</returns>
        /// <remarks>该方法只在 DaoGjparminfo 中私有使用</remarks>
        public List<Modelgjparminfo> ToEntity(DataSet ds)
        {
            List<Modelgjparminfo> lstT = new List<Modelgjparminfo>();

            // Only the first table of the DataSet is read. A DataSet with no tables yields an
            // empty list.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {

                    // Column presence is checked once per table and not for every row. A column
                    // the table lacks leaves the matching property at its default.
                    bool idFieldExists = dt.Columns.Contains("id");
                    bool gjidFieldExists = dt.Columns.Contains("gjid");
                    bool parmtypeFieldExists = dt.Columns.Contains("parmtype");
                    bool parmnameFieldExists = dt.Columns.Contains("parmname");
                    bool parmvalueFieldExists = dt.Columns.Contains("parmvalue");

                    foreach (DataRow dr in dt.Rows)
                    {
                        Modelgjparminfo obj = new Modelgjparminfo();
                        if (idFieldExists)
                        {
                            // A NULL id becomes 0, so a NULL and a real 0 look the same in the
                            // model. gjid and parmtype below follow the same rule.
                            if (dr["id"] == System.DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(dr["id"]);
                        }
                        if (gjidFieldExists)
                        {
                            if (dr["gjid"] == System.DBNull.Value) obj.gjid = 0; else obj.gjid = Convert.ToInt32(dr["gjid"]);
                        }
                        if (parmtypeFieldExists)
                        {
                            if (dr["parmtype"] == System.DBNull.Value) obj.parmtype = 0; else obj.parmtype = Convert.ToInt32(dr["parmtype"]);
                        }
                        if (parmnameFieldExists)
                        {
                            // Convert.ToString turns DBNull into an empty string. A NULL parmname
                            // therefore comes back as "", and saving the object again writes ""
                            // instead of NULL. parmvalue behaves the same way.
                            obj.parmname = Convert.ToString(dr["parmname"]);
                        }
                        if (parmvalueFieldExists)
                        {
                            obj.parmvalue = Convert.ToString(dr["parmvalue"]);
                        }
                        lstT.Add(obj);
                    }
                }
            }

            return lstT;
        }

        /// <summary>
        /// 将<see cref="DbDataReader"/>转换成实体对象
        /// </summary>
        /// <param name="dr"><see cref="DbDataReader"/>数据读取器</param>
        /// <returns><see cref="Modelgjparminfo"/>实体对象列表</returns>
        /// <remarks>该方法只在 DaoGjparminfo 中私有使用</remarks>
        public List<Modelgjparminfo> ToEntity(DbDataReader dr)
        {

            List<Modelgjparminfo> lstT = new List<Modelgjparminfo>();

            try
            {
                // A null reader, or one with no rows, returns an empty list without reading
                // anything.
                if ((null != dr) && (dr.HasRows))
                {

                    // IsExistColumn is called once for each column before the loop, so the lookup
                    // cost does not grow with the row count.
                    bool idFieldExists = IsExistColumn(dr, "id");
                    bool gjidFieldExists = IsExistColumn(dr, "gjid");
                    bool parmtypeFieldExists = IsExistColumn(dr, "parmtype");
                    bool parmnameFieldExists = IsExistColumn(dr, "parmname");
                    bool parmvalueFieldExists = IsExistColumn(dr, "parmvalue");

                    // Each call to Read advances one row, and each row becomes one model, so the
                    // list keeps the reader's row order.
                    while (dr.Read())
                    {
                        Modelgjparminfo obj = new Modelgjparminfo();
                        if (idFieldExists)
                        {
                            // Mirrors the DataSet version: a NULL id becomes 0, and string columns
                            // below become "" when NULL.
                            if (dr["id"] == System.DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(dr["id"]);
                        }
                        if (gjidFieldExists)
                        {
                            if (dr["gjid"] == System.DBNull.Value) obj.gjid = 0; else obj.gjid = Convert.ToInt32(dr["gjid"]);
                        }
                        if (parmtypeFieldExists)
                        {
                            if (dr["parmtype"] == System.DBNull.Value) obj.parmtype = 0; else obj.parmtype = Convert.ToInt32(dr["parmtype"]);
                        }
                        if (parmnameFieldExists)
                        {
                            obj.parmname = Convert.ToString(dr["parmname"]);
                        }
                        if (parmvalueFieldExists)
                        {
                            obj.parmvalue = Convert.ToString(dr["parmvalue"]);
                        }
                        lstT.Add(obj);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading is passed on to the caller, and no partial list is
                // returned.
                throw e;
            }
            return lstT;
        }

        #endregion
        #region 分页
        /// <summary>
        /// 获取分页 gjparminfo实体对象列表
        /// </summary>
        /// <returns>分页gjparminfo对象列表</returns>
        public List<Modelgjparminfo> GetList(int limitNum, int offsetNum)
        {
            // For example, limitNum 20 and offsetNum 40 give "select * from gjparminfo Limit 20
            // Offset 40 ", which skips 40 rows and returns up to 20. There is no ORDER BY, so
            // which rows fall on a page follows the database's row order.
            string sql = string.Format
                ("{0} Limit {1} Offset {2} ", "select * from gjparminfo", limitNum, offsetNum);
            // This overload runs without parameters, because both numbers are already formatted
            // into the text.
            using (DbDataReader reader = ExecuteDataReader(sql))
            {
                return ToEntity(reader);
            }
        }
        #endregion

        #region SycnGjIndexInfo

        /// <summary>
        /// 找到本地库里面多余的构件属性信息
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="proguid"></param>
        /// <returns></returns>
        public List<Modelgjparminfo> FindDeleteInfo(DbConnection conn, string proguid)
        {
            // Joins each local parameter row to its component in TempGjIndexInfo to get that
            // component's oldcomid and handle. It then left-joins BB's rows on oldcomid, handle,
            // parmtype and parmname. Rows with no BB partner, where result2.oldcomid is NULL, are
            // returned. For example, local (oldcomid 5, handle "A", parmtype 1, parmname "x") with
            // no BB row sharing all four values is listed. parmvalue is not compared, so a row
            // whose value differs does not count as missing.
            string strSql = @"SELECT result1.*
                              FROM (
                                       SELECT g.*,
                                              [temp].oldcomid,
                                              [temp].handle
                                         FROM TempGjIndexInfo AS [temp]
                                              INNER JOIN
                                              gjparminfo AS g ON [temp].id = g.gjid
                                   )
                                   result1
                                   LEFT JOIN
                                   (
                                       SELECT bp.*,
                                              bg.oldcomid,
                                              bg.handle
                                         FROM BB.gjindexinfo AS bg
                                              INNER JOIN
                                              BB.gjparminfo bp ON bg.id = bp.gjid
                                   )
                                   result2 ON Result1.oldcomid = result2.oldcomid AND 
                                              result1.handle = result2.handle AND 
                                              result1.parmtype = result2.parmtype AND 
                                              result1.parmname = result2.parmname
                             WHERE result2.oldcomid is NULL;";
            // The query runs on the caller's connection, where both the BB schema and
            // TempGjIndexInfo must be reachable. The reader is disposed after ToCustomEntity has
            // read it.
            DbDataReader dr = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// 找到新法库新增的构件属性
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="proguid"></param>
        /// <returns></returns>
        public List<Modelgjparminfo> FindAddInfo(DbConnection conn, string proguid)
        {
            // Does the reverse of FindDeleteInfo. BB parameter rows, with their component's
            // oldcomid and handle, are left-joined to local rows on the same four keys, and BB
            // rows without a local partner are returned.
            string strSql = @"SELECT result1.*
                              FROM (
                                       SELECT bp.*,
                                              bg.oldcomid,
                                              bg.handle
                                         FROM BB.gjindexinfo AS bg
                                              INNER JOIN
                                              BB.gjparminfo bp ON bg.id = bp.gjid
                                   )
                                   result1
                                   LEFT JOIN
                                   (
                                       SELECT g.*,
                                              [temp].oldcomid,
                                              [temp].handle
                                         FROM TempGjIndexInfo AS [temp]
                                              INNER JOIN
                                              gjparminfo AS g ON [temp].id = g.gjid
                                   )
                                   result2 ON Result1.oldcomid = result2.oldcomid AND 
                                              result1.handle = result2.handle AND 
                                              result1.parmtype = result2.parmtype AND 
                                              result1.parmname = result2.parmname
                             WHERE result2.oldcomid IS NULL;";
            // This also runs on the caller's connection, and the reader is closed once the list is
            // built.
            DbDataReader dr = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// 找到需要更新构件属性的信息
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="proguid"></param>
        /// <returns></returns>
        public List<Modelgjparminfo> FinUpdateInfo(DbConnection conn, string proguid)
        {
            // Builds a temporary copy of BB's parameter rows together with their component's
            // oldcomid and handle. Both copies are keyed on id, so two source rows with the same
            // id would fail the insert. If a table of this name still exists, the create statement
            // fails.
            string sourceTableSql =
                @"CREATE TEMP TABLE  TempSourceParmInfo( id int,gjid int,parmtype int,parmname text,parmvalue text,oldcomid,handle,primary key (id));";
            // The temp tables are created and filled through the inherited ExecuteNonQuery. The
            // final select reads them through conn, so both paths must reach the same database
            // session.
            ExecuteNonQuery(sourceTableSql);
            // Fills the source copy by inner joining BB.gjindexinfo with BB.gjparminfo. Parameter
            // rows whose gjid has no component row are left out.
            string sourceImportDataSql =
                @"insert into TempSourceParmInfo(id,gjid,parmtype,parmname,parmvalue,oldcomid,handle) select bp.id,bp.gjid,bp.parmtype,bp.parmname,bp.parmvalue,bg.oldcomid,bg.handle  FROM BB.gjindexinfo AS bg
                                              INNER JOIN
                                              BB.gjparminfo bp ON bg.id = bp.gjid";
            ExecuteNonQuery(sourceImportDataSql);

            // Builds the local copy in the same shape, limited to the components listed in
            // TempGjIndexInfo.
            string localTableSql =
                @"CREATE TEMP TABLE  TempLocalParmInfo( id int,gjid int,parmtype int,parmname text,parmvalue text,oldcomid,handle,primary key (id));";
            ExecuteNonQuery(localTableSql);
            string localParmInfoSql =
                @"insert into TempLocalParmInfo(id,gjid,parmtype,parmname,parmvalue,oldcomid,handle) select bp.id,bp.gjid,bp.parmtype,bp.parmname,bp.parmvalue,[temp].oldcomid,[temp].handle FROM TempGjIndexInfo AS [temp]
                                              INNER JOIN
                                              gjparminfo AS bp ON [temp].id = bp.gjid";
            ExecuteNonQuery(localParmInfoSql);

            // Pairs source and local rows on oldcomid, handle, parmtype and parmname, and keeps
            // only pairs whose parmvalue differs. The source side (result1) is returned, so the
            // values carried are the BB ones. If either parmvalue is NULL, the <> test is not
            // true, so that pair is not listed.
            string strSql =
                @"select result1.* from TempSourceParmInfo result1 inner join TempLocalParmInfo result2 on result1.oldcomid = result2.oldcomid AND 
                                              result1.handle = result2.handle AND 
                                              result1.parmtype = result2.parmtype AND 
                                              result1.parmname = result2.parmname AND
                                              result1.parmvalue <> result2.parmvalue";
            // The reader is disposed after ToCustomEntity has copied the rows.
            DbDataReader dr = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// Returns every BB parameter row joined to its component's oldcomid and handle, with no
        /// filtering, so the caller can compare in memory instead of in SQL.
        /// </summary>
        public List<Modelgjparminfo> FindSourceUpdateInfo(DbConnection conn)
        {
            string strSql = @" SELECT bp.*,
                                              bg.oldcomid,
                                              bg.handle
                                         FROM BB.gjindexinfo AS bg
                                              INNER JOIN
                                              BB.gjparminfo bp ON bg.id = bp.gjid   ";
            // Runs on the caller's connection, where the BB schema must be reachable.
            DbDataReader dr = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql);
            using (dr) return ToCustomEntity(dr);
        }
        /// <summary>
        /// The local counterpart to FindSourceUpdateInfo. It covers only the parameter rows of
        /// components present in TempGjIndexInfo.
        /// </summary>
        public List<Modelgjparminfo> FindLocalUpdateInfo(DbConnection conn)
        {
            string strSql =
                @" SELECT g.*,
                                              [temp].oldcomid,
                                              [temp].handle
                                         FROM TempGjIndexInfo AS [temp]
                                              INNER JOIN
                                              gjparminfo AS g ON [temp].id = g.gjid  ";
            // The reader is disposed once the list has been built.
            DbDataReader dr = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// 将<see cref="DbDataReader"/> 转换成实体对象
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public List<Modelgjparminfo> ToCustomEntity(DbDataReader dr)
        {

            // Works like ToEntity(DbDataReader) but also reads oldcomid and handle. The comparison
            // queries add these columns by joining the component tables.
            List<Modelgjparminfo> lstT = new List<Modelgjparminfo>();

            try
            {
                // An empty or null reader yields an empty list.
                if ((null != dr) && (dr.HasRows))
                {

                    bool idFieldExists = IsExistColumn(dr, "id");
                    bool gjidFieldExists = IsExistColumn(dr, "gjid");
                    bool parmtypeFieldExists = IsExistColumn(dr, "parmtype");
                    bool parmnameFieldExists = IsExistColumn(dr, "parmname");
                    bool parmvalueFieldExists = IsExistColumn(dr, "parmvalue");
                    // These two columns exist only in the joined result sets. In a plain
                    // gjparminfo read they are absent, and OldComId and Handle keep their
                    // defaults.
                    bool oldComIdFieldExists = IsExistColumn(dr, "oldcomid");
                    bool handleFieldExists = IsExistColumn(dr, "handle");

                    while (dr.Read())
                    {
                        Modelgjparminfo obj = new Modelgjparminfo();
                        if (idFieldExists)
                        {
                            if (dr["id"] == System.DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(dr["id"]);
                        }
                        if (gjidFieldExists)
                        {
                            if (dr["gjid"] == System.DBNull.Value) obj.gjid = 0; else obj.gjid = Convert.ToInt32(dr["gjid"]);
                        }
                        if (parmtypeFieldExists)
                        {
                            if (dr["parmtype"] == System.DBNull.Value) obj.parmtype = 0; else obj.parmtype = Convert.ToInt32(dr["parmtype"]);
                        }
                        if (parmnameFieldExists)
                        {
                            obj.parmname = Convert.ToString(dr["parmname"]);
                        }
                        if (parmvalueFieldExists)
                        {
                            obj.parmvalue = Convert.ToString(dr["parmvalue"]);
                        }
                        if (oldComIdFieldExists)
                        {
                            // A NULL oldcomid becomes 0, in the same way as the other integer
                            // columns.
                            if (dr["oldcomid"] == System.DBNull.Value) obj.OldComId = 0; else obj.OldComId = Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (handleFieldExists)
                        {
                            // A NULL handle becomes an empty string through Convert.ToString.
                            obj.Handle = Convert.ToString(dr["handle"]);
                        }
                        lstT.Add(obj);
                    }
                }
            }
            catch (Exception e)
            {
                // Any error while reading propagates to the comparison method that called this
                // one.
                throw e;
            }
            // The list keeps the order in which the query returned its rows.
            return lstT;
        }
        #endregion

      
    }
}
