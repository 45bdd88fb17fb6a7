/*
 * Reads and writes rows of gjjminfo_5D, where each row pairs a comid with one cadhandle piece plus
 * floorid, dingbg and dibg, and Initgjjminfo_5D builds that table from gjjminfo. Query methods
 * build SQL text, bind DbParameter objects made by _dbHelper, run them through DaoBasic's
 * ExecuteDataReader, ExecuteScalar or ExecuteNonQuery, and pass the open reader to ToEntity, which
 * turns each row into a Modelgjjminfo5D. Add and Set take their parameters from GetParams, so the
 * names there must stay in step with the placeholders in both statements. The single-value lookup,
 * count and existence overloads all funnel into GetByField or the dictionary-based GetCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 数据访问基础类(基于LOCALDB)
    /// 可以用户可以修改满足自己项目的需要。
    /// </summary>
    public class Daogjjminfo5D : DaoBasic
    {
        ///<summary>
        /// 构造函数
        ///</summary>
        /// <param name="dbHelper">数据库访问对象</param>
        public Daogjjminfo5D(DbHelper dbHelper)
        {
            // Get(limit, offset) reads _tableName, but every other statement in this class names
            // gjjminfo_5D directly, so renaming the table means changing both.
            this._dbHelper = dbHelper;
            _tableName = "gjjminfo_5D";
            _primaryKey = "comid";
        }
        /// <summary>
        /// 生成构件表的Parameter对象
        /// </summary>
        /// <param name="obj">构件表对象</param>
        /// <returns>Parameter对象数组</returns>
        public DbParameter[] GetParams(Modelgjjminfo5D obj)
        {
            // Each name here must match a placeholder in the Add and Set statements, since those
            // statements are bound with exactly this array.
            DbParameter[] arrParms = {
					_dbHelper.GetParam("@comid",DbType.Int32),
                    _dbHelper.GetParam("@cadhandle",DbType.String),
                    _dbHelper.GetParam("@floorid",DbType.Int32),
                    _dbHelper.GetParam("@dingbg",DbType.String),
                    _dbHelper.GetParam("@dibg",DbType.String)};
            arrParms[0].Value = obj.comid;
            // The cast to object lets ?? mix a string with DBNull.Value, so a null cadhandle,
            // dingbg or dibg is written as SQL NULL; comid and floorid are sent as given.
            arrParms[1].Value = (object)obj.cadhandle??DBNull.Value;
            arrParms[2].Value = obj.floorid;
            arrParms[3].Value = (object)obj.dingbg??DBNull.Value;
            arrParms[4].Value = (object)obj.dibg??DBNull.Value;
            return arrParms;
        }
        #region 查询数据

        /// <summary>
        /// 获得所有的记录.
        /// </summary>
        public List<Modelgjjminfo5D> Get()
        {
            // Passing "1" as the field name builds "where 1=@1" with @1 bound to 1, a condition
            // every row meets, so all rows come back.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 获得栏位值为val的记录
        /// </summary>
        /// <param name="fieldName">数据库栏位的名称</param>
        /// <param name="val">查询值</param>
        /// <returns></returns>
        public List<Modelgjjminfo5D> GetByField(string fieldName, object val)
        {
            // fieldName goes into the SQL text twice, as the column and as the placeholder name,
            // so it must be a plain column name; only val is bound as a parameter.
            string sqlCmd = string.Format("select comid, cadhandle, floorid, dingbg, dibg from gjjminfo_5D where {0}=@{0}", fieldName);
            DbParameter[] arrParms = {
					_dbHelper.GetParam2("@"+fieldName, val) };
            // The using block disposes the reader only after ToEntity has read it to the end, so
            // the returned list is complete before the reader closes.
            using (DbDataReader dr = this.ExecuteDataReader(sqlCmd, arrParms))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 根据comid得到构件表的单个对象
        /// </summary>
        /// <param name="val">comid</param>
        /// <returns></returns>
        public Modelgjjminfo5D GetById(object val)
        {
            List<Modelgjjminfo5D> arr = new List<Modelgjjminfo5D>();
            arr = this.GetByField("comid", val);
            // Returns the first match, or null when no row has this comid; after Initgjjminfo_5D
            // several rows can share one comid (one per handle piece), and the rest are dropped.
            return arr.Count > 0 ? arr[0] : null;
        }


        /// <summary>
        /// 获得条件符合conditions的所有记录
        /// </summary>
        /// <param name="conditions">查询条件(key是条件名称,value是条件值)</param>
        /// <param name="sortFields">排序的栏位</param>
        ///<returns></returns>
        public List<Modelgjjminfo5D> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sqlCmd = new StringBuilder();
            List<DbParameter> dbParms = new List<DbParameter>();
            // DaoBasic's ComposeCondition returns the WHERE text and appends its parameters to
            // dbParms, so the list is turned into an array only after it has run.
            string condition = ComposeCondition(conditions, dbParms);
            sqlCmd.Append("select comid, cadhandle, floorid, dingbg, dibg from gjjminfo_5D where");
            sqlCmd.Append(condition);
            // With a null sortFields nothing is appended and the row order is left to the
            // database.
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
            // Wrapping the single pair in a dictionary lets this overload and the IsExist
            // overloads built on it share one counting path.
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
            sqlCmd.Append("select count(1) from gjjminfo_5D where");
            sqlCmd.Append(condition);
            object obj = ExecuteScalar(sqlCmd.ToString(), dbParms.ToArray());
            // A null or DBNull scalar is treated as a count of 0 instead of being passed to
            // Convert.ToInt32.
            return (obj == null || obj is System.DBNull) ? 0 : Convert.ToInt32(obj);
        }
        /// <summary>
        /// 检查ID为pId的记录是否存在,存在返回true,否则返回false.
        /// </summary>
        /// <param name="pId">ID</param>        
        /// <returns></returns>
        public bool IsExist(object pId)
        {
            // Counts rows instead of loading them; true as soon as any row, including one of
            // several handle pieces, has this comid.
            return this.GetCount("comid", pId) > 0;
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
        /// <param name="obj">构件表对象</param>
        /// <returns>影响的记录数</returns>
        public int Set(Modelgjjminfo5D obj)
        {
            // If no row has this comid and cadhandle, no row matches and the call returns 0 instead of
            // inserting.
            string sqlCmd = "update gjjminfo_5D set comid=@comid , cadhandle=@cadhandle , floorid=@floorid , dingbg=@dingbg , dibg=@dibg where comid=@comid and cadhandle=@cadhandle ";
            // GetParams supplies both the SET values and the WHERE values, so comid and cadhandle
            // are written back unchanged, and every row sharing that pair is updated.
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
            // Condition parameters enter dbParms first and value parameters after them; the one
            // list carries both into ExecuteNonQuery.
            string sVal = this.ComposeValue(values, dbParms);
            sqlCmd.Append("update gjjminfo_5D set ");
            sqlCmd.Append(sVal);
            sqlCmd.Append(" where " + condition);
            return ExecuteNonQuery(sqlCmd.ToString(), dbParms.ToArray());
        }
        #endregion
        #region 删除数据

        /// <summary>
        /// 删除指定comid值的记录
        /// </summary>
        /// <param name="pId">comid</param>
        /// <returns>影响的记录数</returns>
        public int Del(string pId)
        {
            // Deletes every row with this comid, which after Initgjjminfo_5D can be several rows,
            // one per handle piece.
            return DelByField("comid", pId);
        }

        /// <summary>
        /// 删除栏位值为val的记录
        /// </summary>
        /// <param name="fieldName">数据库栏位的名称</param>
        /// <param name="val">查询值</param>
        /// <returns>影响的记录数</returns>
        public int DelByField(string fieldName, object val)
        {
            // As in GetByField, the field name fills both the column and the placeholder; the
            // result is the number of rows deleted, 0 when none match.
            string sqlCmd = string.Format("delete from gjjminfo_5D where {0}=@{0}", fieldName);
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
            sqlCmd.Append("delete from gjjminfo_5D where ");
            sqlCmd.Append(condition);
            return this.ExecuteNonQuery(sqlCmd.ToString(), dbParms.ToArray());
        }
        #endregion
        #region 添加数据
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="obj">构件表对象</param>
        /// <returns>影响的记录数</returns>
        public int Add(Modelgjjminfo5D obj)
        {
            // A table made by Initgjjminfo_5D has no key or constraints, so adding the same comid
            // and cadhandle twice stores two rows.
            string sqlCmd = "insert into gjjminfo_5D(comid, cadhandle, floorid, dingbg, dibg) values ( @comid , @cadhandle , @floorid , @dingbg , @dibg )";
            return ExecuteNonQuery(sqlCmd, GetParams(obj));
        }
        #endregion
        #region 实体生成

        /// <summary>
        /// Maps only the first table of the DataSet; no tables or no rows give an empty list.
        /// Column presence is checked once per table, so a result holding only some columns still
        /// maps and leaves the other properties at the model's defaults.
        /// </summary>
        public List<Modelgjjminfo5D> ToEntity(DataSet ds)
        {
            List<Modelgjjminfo5D> ret = new List<Modelgjjminfo5D>();
            if (ds.Tables.Count > 0)
            {
                var table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                    bool existcomid = table.Columns.Contains("comid");
                    bool existcadhandle = table.Columns.Contains("cadhandle");
                    bool existfloorid = table.Columns.Contains("floorid");
                    bool existdingbg = table.Columns.Contains("dingbg");
                    bool existdibg = table.Columns.Contains("dibg");
                    foreach (DataRow newRow in table.Rows)
                    {
                        Modelgjjminfo5D model = new Modelgjjminfo5D();
                        if(existcomid){
                          // A NULL comid or floorid becomes 0, so a stored 0 and a missing value
                          // look the same to callers.
                          if (newRow["comid"] == System.DBNull.Value)
          				      model.comid = 0;
                
          			       else
          				      model.comid = Convert.ToInt32(newRow["comid"]);
          
          		        }
                        // Convert.ToString turns DBNull into an empty string, so a NULL cadhandle,
                        // dingbg or dibg comes back as "" and is stored as "" rather than NULL if
                        // the model is written back.
                        if (existcadhandle)
          			           model.cadhandle = Convert.ToString(newRow["cadhandle"]);
                        if(existfloorid){
                          if (newRow["floorid"] == System.DBNull.Value)
          				      model.floorid = 0;
                
          			       else
          				      model.floorid = Convert.ToInt32(newRow["floorid"]);
          
          		        }
                        if (existdingbg)
          			           model.dingbg = Convert.ToString(newRow["dingbg"]);
                        if (existdibg)
          			           model.dibg = Convert.ToString(newRow["dibg"]);
                ret.Add(model);
            }
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds one model per row while advancing the reader; a null reader or one without rows
        /// gives an empty list. The reader is left for the caller's using block to close.
        /// </summary>
        public List<Modelgjjminfo5D> ToEntity(DbDataReader dr)
        {
            List<Modelgjjminfo5D> ret = new List<Modelgjjminfo5D>();

            try
            {
                if ((dr != null) && dr.HasRows)
                {
                    // Columns are checked once before the loop because every row of one reader has
                    // the same columns; this lets Get(limit, offset) pass a select * reader and
                    // still map by name.
                    bool existcomid = this.IsExistColumn(dr, "comid");
                    bool existcadhandle = this.IsExistColumn(dr, "cadhandle");
                    bool existfloorid = this.IsExistColumn(dr, "floorid");
                    bool existdingbg = this.IsExistColumn(dr, "dingbg");
                    bool existdibg = this.IsExistColumn(dr, "dibg");
                    while (dr.Read())
                    {
                        Modelgjjminfo5D model = new Modelgjjminfo5D();
                        if(existcomid){
                          if (dr["comid"] == System.DBNull.Value)
          				      model.comid = 0;
                
          			       else
          				      model.comid = Convert.ToInt32(dr["comid"]);
          
          		        }
                        if (existcadhandle)
          			           model.cadhandle = Convert.ToString(dr["cadhandle"]);
                        if(existfloorid){
                          if (dr["floorid"] == System.DBNull.Value)
          				      model.floorid = 0;
                
          			       else
          				      model.floorid = Convert.ToInt32(dr["floorid"]);
          
          		        }
                        if (existdingbg)
          			           model.dingbg = Convert.ToString(dr["dingbg"]);
                        if (existdibg)
          			           model.dibg = Convert.ToString(dr["dibg"]);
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
        /// <summary>
        /// Both numbers are formatted into the SQL; limit 20 and offset 40 return the 41st to 60th
        /// rows, in whatever order SQLite reads them, since no ORDER BY is given.
        /// </summary>
        public List<Modelgjjminfo5D> Get(int limitNum, int offsetNum)
        {
            string sqlCmd = string.Format("select * from {0} Limit {1} Offset {2}", this._tableName, limitNum, offsetNum);
            using (DbDataReader dr = this.ExecuteDataReader(sqlCmd, new DbParameter[] { }))
            {
                return ToEntity(dr);
            }
        }


        /// <summary>
        /// 由gjjminfo表创建gjjminfo_5D表，将以'|'分隔的cadhandle拆分为多条记录
        /// </summary>
        public void Initgjjminfo_5D()
        {
            // The recursive CTE peels one '|'-separated piece off lefthandle per step. For a
            // cadhandle "A|B" the anchor row is ('', "A|B", isneed 0); step one finds '|' at 2,
            // giving cadhandle "A" and lefthandle "B"; step two finds none, giving cadhandle "B"
            // and lefthandle ''; recursion stops on ''. Filtering on isneed = 1 drops the anchor,
            // leaving two rows with the same comid. A source cadhandle that is '' or NULL never
            // passes the lefthandle <> '' test and yields no rows.
            string sqlCmd = @"Create Table gjjminfo_5D as WITH RECURSIVE
                         gjjminfo_5d(comid,cadhandle,lefthandle,floorid,dingbg,dibg,pos,isneed) AS
                                    (SELECT comid,'',cadhandle,floorid,dingbg,dibg,0,0 FROM gjjminfo        
                                    UNION ALL          
                                    SELECT comid,CASE WHEN instr(lefthandle,'|') <> 0 
                                                      THEN substr(lefthandle,1,instr(lefthandle,'|')-1)
                                                      ELSE lefthandle END,                      
                                                 CASE WHEN instr(lefthandle,'|') <> 0 
                                                      THEN substr(lefthandle,instr(lefthandle,'|')+1,length(lefthandle))
                                                      ELSE '' END,floorid,dingbg,dibg,
                                                      instr(lefthandle,'|'),1
                                    FROM gjjminfo_5d          
                                    WHERE lefthandle <> '')          
                    SELECT comid,cadhandle,floorid,dingbg,dibg FROM gjjminfo_5d
                    WHERE isneed = 1;
                    ";
            // CREATE TABLE without IF NOT EXISTS means SQLite rejects the statement once
            // gjjminfo_5D exists, so a rebuild needs the table dropped first; the new table has
            // just the five selected columns and no key or constraints.
            this.ExecuteNonQuery(sqlCmd);
            
        }
        #endregion
    }
}
