/*
 * Reads and writes rows of gjparminfo, which ties a gjid to proid, parmtype and the ids of a
 * parameter name and value, and resolves those ids to text by joining parmtextid and gjindexinfo.
 * The basic methods follow the same pattern as Daogjjminfo5D: SQL text and parameters from
 * _dbHelper go through DaoBasic's execute methods, readers go to ToEntity, and Add and Set bind
 * through GetParams. Queries that return names, values and handles rather than ids go through
 * ToCustomEntity, which also fills ParmName, ParmValue, ComId and Handle. Id lists arrive as
 * strings and pass through ToIdList before being placed in IN clauses; DeleteParm and one GetList
 * overload run on a transaction or connection the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Globalization;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 数据访问基础类(基于LOCALDB)
    /// 可以用户可以修改满足自己项目的需要。
    /// </summary>
    public class Daogjparminfo : DaoBasic
    {
        ///<summary>
        /// 构造函数
        ///</summary>
        /// <param name="dbHelper">数据库访问对象</param>
        public Daogjparminfo(DbHelper dbHelper)
        {
            // GetList(limit, offset) names gjparminfo in its SQL directly rather than reading
            // _tableName, so a table rename has to touch both.
            this._dbHelper = dbHelper;
            _tableName = "gjparminfo";
            _primaryKey = "id";
        }
        /// <summary>
        /// 生成构件参数对应表，不包括工程参数的Parameter对象
        /// </summary>
        /// <param name="obj">构件参数对应表对象</param>
        /// <returns>Parameter对象数组</returns>
        public DbParameter[] GetParams(Modelgjparminfo obj)
        {
            // All six values are bound as Int32 and sent as given with no null check; the names
            // must match the placeholders in Add and Set.
            DbParameter[] arrParms = {
					_dbHelper.GetParam("@id",DbType.Int32),
                    _dbHelper.GetParam("@proid",DbType.Int32),
                    _dbHelper.GetParam("@gjid",DbType.Int32),
                    _dbHelper.GetParam("@parmtype",DbType.Int32),
                    _dbHelper.GetParam("@parmnameid",DbType.Int32),
                    _dbHelper.GetParam("@parmvalueid",DbType.Int32)};
            arrParms[0].Value = obj.id;
            arrParms[1].Value = obj.proid;
            arrParms[2].Value = obj.gjid;
            arrParms[3].Value = obj.parmtype;
            arrParms[4].Value = obj.parmnameid;
            arrParms[5].Value = obj.parmvalueid;
            return arrParms;
        }
        #region 查询数据

        /// <summary>
        /// 获得所有的记录.
        /// </summary>
        public List<Modelgjparminfo> Get()
        {
            // Builds "where 1=@1" with @1 bound to 1, a condition every row meets, so the whole
            // table is returned.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 获得栏位值为val的记录
        /// </summary>
        /// <param name="fieldName">数据库栏位的名称</param>
        /// <param name="val">查询值</param>
        /// <returns></returns>
        public List<Modelgjparminfo> GetByField(string fieldName, object val)
        {
            // fieldName is spliced in as both the column and the placeholder name; only val is
            // bound.
            string sqlCmd = string.Format("select id, proid, gjid, parmtype, parmnameid, parmvalueid from gjparminfo where {0}=@{0}", fieldName);
            DbParameter[] arrParms = {
					_dbHelper.GetParam2("@"+fieldName, val) };
            using (DbDataReader dr = this.ExecuteDataReader(sqlCmd, arrParms))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 根据id得到构件参数对应表的单个对象
        /// </summary>
        /// <param name="val">id</param>
        /// <returns></returns>
        public Modelgjparminfo GetById(object val)
        {
            List<Modelgjparminfo> arr = new List<Modelgjparminfo>();
            arr = this.GetByField("id", val);
            // Returns the first row whose id equals val, or null when there is none.
            return arr.Count > 0 ? arr[0] : null;
        }


        /// <summary>
        /// 获得条件符合conditions的所有记录
        /// </summary>
        /// <param name="conditions">查询条件(key是条件名称,value是条件值)</param>
        /// <param name="sortFields">排序的栏位</param>
        ///<returns></returns>
        public List<Modelgjparminfo> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sqlCmd = new StringBuilder();
            List<DbParameter> dbParms = new List<DbParameter>();
            // ComposeCondition appends its parameters to dbParms while returning the WHERE text,
            // so the array is taken only after it has run.
            string condition = ComposeCondition(conditions, dbParms);
            sqlCmd.Append("select id, proid, gjid, parmtype, parmnameid, parmvalueid from gjparminfo where");
            sqlCmd.Append(condition);
            // A null sortFields leaves the row order to the database.
            if (sortFields != null)
            {
                sqlCmd.Append(ComposeSort(sortFields));
            }
            using (DbDataReader dr = this.ExecuteDataReader(sqlCmd.ToString(), dbParms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 统计符合条件的记录数
        /// </summary>
        /// <param name="fieldName">条件名称</param>
        /// <param name="val">查询值</param>
        /// <returns></returns>
        public int GetCount(string fieldName, object val)
        {
            // The single-field count reuses the dictionary overload, and the three IsExist
            // overloads sit on top of these two.
            return this.GetCount(new Dictionary<string, object> { { fieldName, val } });
        }

        /// <summary>
        /// 统计符合条件 conditions的记录数
        /// </summary>
        /// <param name="conditions">查询条件(key是条件名称,value是条件)</param>
        /// <returns></returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sqlCmd = new StringBuilder();
            List<DbParameter> dbParms = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dbParms);
            sqlCmd.Append("select count(1) from gjparminfo where");
            sqlCmd.Append(condition);
            object obj = ExecuteScalar(sqlCmd.ToString(), dbParms.ToArray());
            // A null or DBNull scalar counts as 0.
            return (obj == null || obj is System.DBNull) ? 0 : Convert.ToInt32(obj);
        }
        /// <summary>
        /// 检查ID为pId的记录是否存在,存在返回true,否则返回false.
        /// </summary>
        /// <param name="pId">ID</param>        
        /// <returns></returns>
        public bool IsExist(object pId)
        {
            return this.GetCount("id", pId) > 0;
        }

        /// <summary>
        /// 检查栏位为val的记录是否存在,存在返回true,否则返回false.
        /// </summary>
        /// <param name="fieldName">数据库栏位的名称</param>
        /// <param name="val">查询值</param>
        /// <returns></returns>
        public bool IsExist(string fieldName, object val)
        {
            return this.GetCount(fieldName, val) > 0;
        }

        /// <summary>
        ///  检查栏位值为values的记录是否存在,存在返回true,否则返回false.
        /// </summary>
        /// <param name="conditions">查询条件(key是条件名称,value是条件值)</param>
        /// <returns></returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return this.GetCount(conditions) > 0;
        }
        #endregion
        #region 更新数据
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="obj">构件参数对应表对象</param>
        /// <returns>影响的记录数</returns>
        public int Set(Modelgjparminfo obj)
        {
            // Writes all six columns of the row whose id equals obj.id; id is set to its own
            // value, and 0 comes back when no row has that id.
            string sqlCmd = "update gjparminfo set id=@id , proid=@proid , gjid=@gjid , parmtype=@parmtype , parmnameid=@parmnameid , parmvalueid=@parmvalueid where id=@id ";
            return ExecuteNonQuery(sqlCmd, GetParams(obj));
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="Values">需要更新的栏位(key是条件名称,value是条件值)</param>
        /// <param name="Conditions">需要满足的条件(key是条件名称,value是条件值)</param>
        /// <returns>影响的记录数</returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sqlCmd = new StringBuilder();
            List<DbParameter> dbParms = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dbParms);
            // Condition parameters go into dbParms first and value parameters after them, in one
            // list.
            string sVal = this.ComposeValue(values, dbParms);
            sqlCmd.Append("update gjparminfo set ");
            sqlCmd.Append(sVal);
            sqlCmd.Append(" where " + condition);
            return ExecuteNonQuery(sqlCmd.ToString(), dbParms.ToArray());
        }
        #endregion
        #region 删除数据

        /// <summary>
        /// 删除指定id值的记录
        /// </summary>
        /// <param name="pId">id</param>
        /// <returns>影响的记录数</returns>
        public int Del(string pId)
        {
            // pId is bound as the string it is given and compared with id.
            return DelByField("id", pId);
        }

        /// <summary>
        /// 删除栏位值为val的记录
        /// </summary>
        /// <param name="fieldName">数据库栏位的名称</param>
        /// <param name="val">查询值</param>
        /// <returns>影响的记录数</returns>
        public int DelByField(string fieldName, object val)
        {
            // Returns the number of rows deleted, 0 when none match.
            string sqlCmd = string.Format("delete from gjparminfo where {0}=@{0}", fieldName);
            DbParameter[] dbParms = {
					_dbHelper.GetParam2("@"+fieldName, val) };
            return this.ExecuteNonQuery(sqlCmd, dbParms);
        }
        /// <summary>
        /// 删除符合条件的记录
        /// </summary>
        /// <param name="conditions">查询条件(key是条件名称,value是条件值)</param>
        /// <returns>影响的记录数</returns>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sqlCmd = new StringBuilder();
            List<DbParameter> dbParms = new List<DbParameter>();
            string condition = ComposeCondition(conditions, dbParms);
            sqlCmd.Append("delete from gjparminfo where ");
            sqlCmd.Append(condition);
            return this.ExecuteNonQuery(sqlCmd.ToString(), dbParms.ToArray());
        }
        #endregion
        #region 添加数据
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="obj">构件参数对应表对象</param>
        /// <returns>影响的记录数</returns>
        public int Add(Modelgjparminfo obj)
        {
            // The caller supplies id; nothing here generates one.
            string sqlCmd = "insert into gjparminfo(id, proid, gjid, parmtype, parmnameid, parmvalueid) values ( @id , @proid , @gjid , @parmtype , @parmnameid , @parmvalueid )";
            return ExecuteNonQuery(sqlCmd, GetParams(obj));
        }
        #endregion
        #region 实体生成

        /// <summary>
        /// Maps only the first table; every column is an integer, NULL becomes 0, and a column
        /// missing from the table leaves its property at the model's default.
        /// </summary>
        public List<Modelgjparminfo> ToEntity(DataSet ds)
        {
            List<Modelgjparminfo> ret = new List<Modelgjparminfo>();
            if (ds.Tables.Count > 0)
            {
                var table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                    bool existid = table.Columns.Contains("id");
                    bool existproid = table.Columns.Contains("proid");
                    bool existgjid = table.Columns.Contains("gjid");
                    bool existparmtype = table.Columns.Contains("parmtype");
                    bool existparmnameid = table.Columns.Contains("parmnameid");
                    bool existparmvalueid = table.Columns.Contains("parmvalueid");
                    foreach (DataRow newRow in table.Rows)
                    {
                        Modelgjparminfo model = new Modelgjparminfo();
                        if(existid){
                          if (newRow["id"] == System.DBNull.Value)
          				      model.id = 0;
                
          			       else
          				      model.id = Convert.ToInt32(newRow["id"]);
          
          		        }
                        if(existproid){
                          if (newRow["proid"] == System.DBNull.Value)
          				      model.proid = 0;
                
          			       else
          				      model.proid = Convert.ToInt32(newRow["proid"]);
          
          		        }
                        if(existgjid){
                          if (newRow["gjid"] == System.DBNull.Value)
          				      model.gjid = 0;
                
          			       else
          				      model.gjid = Convert.ToInt32(newRow["gjid"]);
          
          		        }
                        if(existparmtype){
                          if (newRow["parmtype"] == System.DBNull.Value)
          				      model.parmtype = 0;
                
          			       else
          				      model.parmtype = Convert.ToInt32(newRow["parmtype"]);
          
          		        }
                        if(existparmnameid){
                          if (newRow["parmnameid"] == System.DBNull.Value)
          				      model.parmnameid = 0;
                
          			       else
          				      model.parmnameid = Convert.ToInt32(newRow["parmnameid"]);
          
          		        }
                        if(existparmvalueid){
                          if (newRow["parmvalueid"] == System.DBNull.Value)
          				      model.parmvalueid = 0;
                
          			       else
          				      model.parmvalueid = Convert.ToInt32(newRow["parmvalueid"]);
          
          		        }
                ret.Add(model);
            }
                }
            }
            return ret;
        }

        /// <summary>
        /// A null reader or one without rows gives an empty list; the reader is read to the end
        /// here but closed by the caller's using block.
        /// </summary>
        public List<Modelgjparminfo> ToEntity(DbDataReader dr)
        {
            List<Modelgjparminfo> ret = new List<Modelgjparminfo>();

            try
            {
                if ((dr != null) && dr.HasRows)
                {
                    // Checking columns once lets select * readers, such as the ones from GetList,
                    // map by name and ignore any extra columns.
                    bool existid = this.IsExistColumn(dr, "id");
                    bool existproid = this.IsExistColumn(dr, "proid");
                    bool existgjid = this.IsExistColumn(dr, "gjid");
                    bool existparmtype = this.IsExistColumn(dr, "parmtype");
                    bool existparmnameid = this.IsExistColumn(dr, "parmnameid");
                    bool existparmvalueid = this.IsExistColumn(dr, "parmvalueid");
                    while (dr.Read())
                    {
                        Modelgjparminfo model = new Modelgjparminfo();
                        if(existid){
                          if (dr["id"] == System.DBNull.Value)
          				      model.id = 0;
                
          			       else
          				      model.id = Convert.ToInt32(dr["id"]);
          
          		        }
                        if(existproid){
                          if (dr["proid"] == System.DBNull.Value)
          				      model.proid = 0;
                
          			       else
          				      model.proid = Convert.ToInt32(dr["proid"]);
          
          		        }
                        if(existgjid){
                          if (dr["gjid"] == System.DBNull.Value)
          				      model.gjid = 0;
                
          			       else
          				      model.gjid = Convert.ToInt32(dr["gjid"]);
          
          		        }
                        if(existparmtype){
                          if (dr["parmtype"] == System.DBNull.Value)
          				      model.parmtype = 0;
                
          			       else
          				      model.parmtype = Convert.ToInt32(dr["parmtype"]);
          
          		        }
                        if(existparmnameid){
                          if (dr["parmnameid"] == System.DBNull.Value)
          				      model.parmnameid = 0;
                
          			       else
          				      model.parmnameid = Convert.ToInt32(dr["parmnameid"]);
          
          		        }
                        if(existparmvalueid){
                          if (dr["parmvalueid"] == System.DBNull.Value)
          				      model.parmvalueid = 0;
                
          			       else
          				      model.parmvalueid = Convert.ToInt32(dr["parmvalueid"]);
          
          		        }
                        ret.Add(model);
            
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }
        #endregion

        #region 扩展方法
        public List<Modelgjparminfo> GetList(int limitNum, int offsetNum)
        {
            // Both numbers are formatted into the SQL; limit 10 and offset 30 return the 31st to
            // 40th rows in the order SQLite reads them, since no ORDER BY is given.
            string sqlCmd = string.Format("select * from gjparminfo Limit {0} Offset {1} ", limitNum, offsetNum);
            using (DbDataReader dr = this.ExecuteDataReader(sqlCmd, new DbParameter[] { }))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Maps joined query results: besides id, proid, gjid and parmtype it fills ParmName and
        /// ParmValue from text columns and ComId and Handle from gjindexinfo columns. parmnameid
        /// and parmvalueid are never read and stay at their defaults, and each other property is
        /// set only when its column is in the reader.
        /// </summary>
        public List<Modelgjparminfo> ToCustomEntity(DbDataReader dr)
        {
            List<Modelgjparminfo> ret = new List<Modelgjparminfo>();

            try
            {
                if ((dr != null) && dr.HasRows)
                {
                    bool existid = this.IsExistColumn(dr, "id");
                    bool existproid = this.IsExistColumn(dr, "proid");
                    bool existgjid = this.IsExistColumn(dr, "gjid");
                    bool existparmtype = this.IsExistColumn(dr, "parmtype");
                    bool existparmname = this.IsExistColumn(dr, "parmname");
                    bool existparmvalue = this.IsExistColumn(dr, "parmvalue");
                    bool existcomid = this.IsExistColumn(dr, "comid");
                    bool existhandle = this.IsExistColumn(dr, "handle");
                    while (dr.Read())
                    {
                        Modelgjparminfo model = new Modelgjparminfo();
                        if (existid)
                        {
                            if (dr["id"] == System.DBNull.Value)
                                model.id = 0;
                            else
                                model.id = Convert.ToInt32(dr["id"]);

                        }
                        if (existproid)
                        {
                            if (dr["proid"] == System.DBNull.Value)
                                model.proid = 0;

                            else
                                model.proid = Convert.ToInt32(dr["proid"]);

                        }
                        if (existgjid)
                        {
                            if (dr["gjid"] == System.DBNull.Value)
                                model.gjid = 0;

                            else
                                model.gjid = Convert.ToInt32(dr["gjid"]);

                        }
                        if (existparmtype)
                        {
                            if (dr["parmtype"] == System.DBNull.Value)
                                model.parmtype = 0;

                            else
                                model.parmtype = Convert.ToInt32(dr["parmtype"]);

                        }
                        // Convert.ToString turns a NULL name or value into an empty string.
                        if (existparmname)
                            model.ParmName = Convert.ToString(dr["parmname"]);
                        if(existparmvalue)
                            model.ParmValue = Convert.ToString(dr["parmvalue"]);
                        if (existcomid)
                        {
                            if (dr["comid"] == System.DBNull.Value)
                                model.ComId = 0;

                            else
                                model.ComId = Convert.ToInt32(dr["comid"]);

                        }
                        if (existhandle)
                            model.Handle = Convert.ToString(dr["handle"]);
                        ret.Add(model);

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// 删除构件参数对应表中指定构件的数据
        /// </summary>
        /// <param name="tran">事务对象</param>
        /// <param name="deleteStr">删除构件的字符串</param>
        public void DeleteParm(DbTransaction tran,string deleteStr)
        {
            // Runs inside the caller's transaction, so the delete commits or rolls back with it,
            // and the scalar result is discarded. A string such as "(4,5)" is rebuilt by ToIdList,
            // which throws on a non-integer item before any SQL runs.
            string sqlCmd = string.Format(@"delete from gjparminfo where gjid in {0}", ToIdList(deleteStr));
            this._dbHelper.ExecuteScalar(tran, CommandType.Text, sqlCmd);
        }

        /// <summary>
        /// 查询某个连接下面的构件表的参数值对应表
        /// </summary>
        /// <param name="conn">数据库连接对象</param>
        /// <param name="addStr">构件ID字符串</param>
        /// <returns></returns>
        public List<Modelgjparminfo> GetList(DbConnection conn,string addStr)
        {
            string sqlCmd = string.Format(@"select * from gjparminfo where gjid in {0}", ToIdList(addStr));
            // Uses the connection the caller passes rather than one from DaoBasic; the reader is
            // disposed here once ToEntity has read it.
            using (DbDataReader dr = this._dbHelper.ExecuteReader(conn, CommandType.Text, sqlCmd))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 查询构件的参数值对应表
        /// </summary>
        /// <param name="addStr"></param>
        /// <returns></returns>
        public List<Modelgjparminfo> GetList(string addStr)
        {
            // Same query on the helper's own connection; a null or blank id string becomes "()"
            // and returns no rows.
            string sqlCmd = string.Format(@"select * from gjparminfo where gjid in {0}", ToIdList(addStr));
            using (DbDataReader dr = this.ExecuteDataReader(sqlCmd))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 查询构件参数值对应表
        /// </summary>
        /// <returns></returns>
        public List<Modelgjparminfo> FindParmValue(string parmname)
        {
            // The CTE keeps gjparminfo rows whose name id resolves to @parmname in parmtextid and
            // swaps both ids for their text; the outer join to gjindexinfo on id = gjid adds comid
            // and handle. The id returned is gjindexinfo's, so it equals gjid, and ToCustomEntity
            // fills id, ComId, Handle, ParmName and ParmValue while proid, gjid and parmtype stay
            // at their defaults.
            string sqlcmd = @"with parm as
                            (
                             select g.gjid,g.parmtype,pn.name as parmname,pv.name as parmvalue from gjparminfo g inner join parmtextid pn on g.parmnameid=pn.id and pn.name=@parmname
                             inner join parmtextid pv on g.parmvalueid=pv.id  

                            )
                            select id,comid,handle,parmname,parmvalue from gjindexinfo g inner join parm p on g.id=p.gjid";
            DbParameter[] parms = { this._dbHelper.GetParam2("@parmname", parmname) };
            using (DbDataReader dr = this.ExecuteDataReader(sqlcmd, parms))
            {
                return ToCustomEntity(dr);
            }
        }

        /// <summary>
        /// 查询某个构件Id的所有参数
        /// </summary>
        /// <returns></returns>
        public List<Modelgjparminfo> FindParmValue(int objid)
        {
            // objid is an int, so only its digits enter the SQL text. The reader has gjid,
            // parmtype, parmname and parmvalue but no id, so these models carry the component in
            // gjid rather than id.
            string sqlcmd = string.Format(@"select g.gjid,g.parmtype,pn.name as parmname,pv.name as parmvalue from gjparminfo g inner join parmtextid pn on g.parmnameid=pn.id and g.gjid={0}
                             inner join parmtextid pv on g.parmvalueid=pv.id and g.gjid={0}", objid);
            try
            {
                using (DbDataReader dr = this.ExecuteDataReader(sqlcmd))
                {
                    return ToCustomEntity(dr);
                }
            }
            catch(Exception ex)
            {
                // Any exception yields an empty list, so callers get the same result for a failed
                // query as for a component with no parameters.
                return new List<Modelgjparminfo>();
            }
        }

        /// <summary>
        /// 将构件ID字符串(如"(1,2,3)")整理为只含整数的IN列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Accepts a list with or without enclosing parentheses and strips quotes around items.
            // For "(1, '2', 007)" the body becomes "1, '2', 007", the items parse to 1, 2 and 7,
            // and the result is "(1,2,7)". Empty items, as in "1,,2", are skipped, and null or
            // blank input gives "()", an empty list that SQLite accepts and that matches nothing.
            string body = (ids ?? string.Empty).Trim();
            if (body.StartsWith("(") && body.EndsWith(")"))
                body = body.Substring(1, body.Length - 2);
            List<string> items = new List<string>();
            foreach (string part in body.Split(','))
            {
                string item = part.Trim().Trim('\'', '"').Trim();
                if (item.Length == 0)
                    continue;
                // long.Parse throws FormatException for a non-integer item and OverflowException
                // outside the long range, so one bad item stops the whole call; formatting the
                // parsed value with the invariant culture drops leading zeros and a plus sign.
                items.Add(long.Parse(item, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return "(" + string.Join(",", items) + ")";
        }

        /// <summary>
        /// Finds the gjindexinfo row with this handle and comid and joins components on comid to
        /// add comname, comtype and floorid. Returns the first row of the result, with columns id,
        /// handle, comid, comname, comtype and floorid, or null when the DataSet is null, has no
        /// table or has no rows.
        /// </summary>
        public DataRow GetModelInfo(string handle,string comid)
        {
            string sqlcmd = @"SELECT  g.id id,
                                   g.handle handle,
                                   g.comid comid,
                                   c.comname comname,
                                   c.comtype comtype,
                                   c.floorid floorid
                              FROM gjindexinfo g
                                   INNER JOIN
                                   components c ON g.comid = c.id
                             WHERE g.comid = @comdid AND 
                                   g.handle = @handle;";
            // The placeholder is spelled @comdid both here and in the SQL, and the two spellings
            // must stay identical; comid is bound as the string passed in.
            DbParameter[] parms = { this._dbHelper.GetParam2("@comdid", comid),
                                   this._dbHelper.GetParam2("@handle", handle)};
            DataSet ds = this.ExecuteDataSet(sqlcmd, parms);
            if(ds != null && ds.Tables.Count>0)
            {
                DataTable dt = ds.Tables[0];
                if(dt.Rows.Count > 0)
                    return dt.Rows[0];
            }
            return null;
        }
        #endregion
    }
}
