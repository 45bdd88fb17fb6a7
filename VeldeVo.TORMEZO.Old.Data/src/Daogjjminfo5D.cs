using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using VeldeVo.TORMEZO.Data;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// gjjminfo 数据访问对象基础类
    /// (文件由T4自动生成，不要修改)
    /// </summary>
    public  class Daogjjminfo5D : DaoBasic
    {
        /// <summary>
        /// Binds this object to the local table gjjminfo_5D with comid as key; GetCount builds its
        /// SQL from _tableName, so the table name must match the literal SQL used elsewhere in this
        /// class.
        /// </summary>
        public Daogjjminfo5D(DbHelper dbHelper)
        {
            this._dbHelper = dbHelper;
            this._tableName = "gjjminfo_5D";
            this._primaryKey = "comid";
        }

        #region 获取命令参数数组
     
        /// <summary>
        ///  获取命令参数数组
        /// </summary>
        /// <returns>命令参数数组</returns>
        /// <remarks>添加一个<see cref="Modelgjjminfo5D"/> 实体对象</remarks>
        /// <remarks>该方法只在 DaoGjjminfo 中私有使用</remarks>
        public DbParameter[] GetParams( Modelgjjminfo5D obj)
        {
            // Parameter order and names must match the @comid, @cadhandle, @floorid, @dingbg and
            // @dibg placeholders used by both Add and Set.
            DbParameter[] parms = new DbParameter[]
					{
						 _dbHelper.GetParam("@comid",DbType.Int32)
						,_dbHelper.GetParam("@cadhandle",DbType.String)
						,_dbHelper.GetParam("@floorid",DbType.Int32)
						,_dbHelper.GetParam("@dingbg",DbType.String)
						,_dbHelper.GetParam("@dibg",DbType.String)
                    };
			
			          parms[0].Value = obj.comid;
			          // A null string is sent as DBNull so the column is stored as SQL NULL. The
			          // integer fields are always sent as they are, so an unset comid or floorid
			          // is written as 0.
			          parms[1].Value = obj.cadhandle == null ? DBNull.Value : (object)obj.cadhandle;
			          parms[2].Value = obj.floorid;
			          parms[3].Value = obj.dingbg == null ? DBNull.Value : (object)obj.dingbg;
			          parms[4].Value = obj.dibg == null ? DBNull.Value : (object)obj.dibg;
			
            return parms;
        }
        #endregion

        #region 查询操作 Get

        #region 按主键获取gjjminfo对象列表

        /// <summary>
        /// 按主键获取gjjminfo对象列表
        /// </summary>
        /// <returns>gjjminfo对象列表</returns>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// 
        /// Gjjminfo obj=dao.GrtByKey();
        /// </code>
        /// </example>
        public List<Modelgjjminfo5D> Get()
        {
             // Passing "1" as the field name builds "where 1=@1" with @1 bound to 1. That
             // condition is true for every row, so this returns the whole table.
             return GetByField("1", 1);
        }

        #endregion

        #region 按指定单个字段值获取gjjminfo对象列表
        /// <summary>
        /// 按指定单个字段值获取gjjminfo对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段数据</param>
        /// <returns>gjjminfo对象列表</returns>
        /// <remarks>操作四个参数的 Get方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjjminfo对象列表,返回都是这种列表结果，不能做其他重载Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// string fieldName = ...;
        /// object val = ...;
        /// 
        /// Gjjminfo obj=dao.GrtByKey(fieldName,val);
        /// </code>
        /// </example>
        public List<Modelgjjminfo5D> GetByField(string fieldName, object val)
        {
            // The field name is inserted into the SQL text and also used as the parameter name.
            // For example, "floorid" gives "where floorid=@floorid", so it must be a plain column
            // name.
            string strCommandText = string.Format("select comid, cadhandle, floorid, dingbg, dibg from gjjminfo_5D where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] 
                    { 
                       _dbHelper.GetParam2("@" + fieldName, val)
                    };
            using (DbDataReader reader = base.ExecuteDataReader(strCommandText, parms))
            {
                // The reader is read to the end inside the using block, before it is disposed.
                return ToEntity(reader);
            }
        }

        /// <summary>
        /// 按指定单个字段值获取gjjminfo对象列表
        /// </summary>
        /// <param name="val">主键-数据</param>
        /// <returns>gjjminfo对象列表</returns>
        /// <remarks>操作四个参数的 Get方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjjminfo对象列表,返回都是这种列表结果，不能做其他重载Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// object val = ...;
        /// 
        /// Gjjminfo obj=dao.GrtById(val);
        /// </code>
        /// </example>
        public Modelgjjminfo5D GetById(object val)
        {
            List<Modelgjjminfo5D> lstT= GetByField("comid",val );
            // When more than one row shares the comid, only the first row the reader returns is
            // used. No match gives null.
            return lstT.Count > 0 ? lstT[0] : null;
        }

        #endregion

        #region 按条件获取对象列表

        /// <summary>
        /// 按指定条件字段值获取gjjminfo对象列表
        /// </summary>
        /// <param name="conditions">条件列表</param>
        /// <param name="values">值列表</param>
        /// <param name="sortFields">排序字段列表</param>
        /// <returns>gjjminfo对象列表</returns>
        /// <remarks>操作四个参数的 Get方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjjminfo对象列表,返回都是这种列表结果，不能做其他重载Get 方法的操作对象了</remarks>
        /// <remarks>该方法只在 DaoGjjminfo 中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// Dictionary<string, object> conditions = ...;
        /// List<Modelgjjminfo> sortFields = ...;
        /// Gjjminfo obj=dao.Get(conditions,sortFields);
        /// </code>
        /// </example>
        public List<Modelgjjminfo5D> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string left = base.ComposeCondition(conditions, parms);
            
            // "where" is written with no trailing space, so the text returned by ComposeCondition
            // is joined to it directly.
            sb.Append("select comid, cadhandle, floorid, dingbg, dibg from gjjminfo_5D where");
            sb.Append(left);

            if (sortFields != null)
            {
                // Sorting is appended only when a list is given. A null list leaves the row order
                // up to SQLite.
                sb.Append(base.ComposeSort(sortFields));
            }

            using (DbDataReader reader = base.ExecuteDataReader(sb.ToString(), parms.ToArray()))
            {
                return ToEntity(reader);
            }
        }


        #endregion

        #endregion

        #region 修改操作 Set

        /// <summary>
        /// 按指定单个字段值获取gjjminfo对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段值</param>
        /// <returns>gjjminfo对象总数</returns>
        /// <remarks>操作两个参数的 Set方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjjminfo对象总数,返回都是这种数字结果，不能做其他重载 Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// string fieldName = ...;
        /// object val = ...;
        /// 
        /// int count = dao.GetCount( fieldName, val );
        /// </code>
        /// </example>
        public int GetCount(string fieldName, object val)
        {
            // Wraps the single field/value pair in a one-entry dictionary so both overloads build
            // the same count query.
            return GetCount(new Dictionary<string,object>(){{fieldName, val}});
        }

        /// <summary>
        /// 按指定单个字段值获取gjjminfo对象列表数
        /// </summary>
        /// <param name="conditions">条件列表-数据</param>
        /// <returns>gjjminfo对象列表数</returns>
        /// <remarks>操作两个参数的 Set方法都是</remarks>
        /// <remarks>该方法只在 DaoGjjminfo 中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// Dictionary<string, object> conditions = ...;
        /// int count = dao.GetCount(conditions);
        /// </code>
        /// </example>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string left = base.ComposeCondition(conditions, parms);
            
            // Produces "select count(1) from gjjminfo_5D where" followed by the composed
            // condition.
            sb.Append(string.Format("{0} from {1} where", "select count(1)",_tableName));
            sb.Append(left);

            Object oCount = base.ExecuteScalar(sb.ToString(), parms.ToArray());
            // A null or DBNull scalar is treated as zero rows.
            if ((null == oCount) || (oCount is System.DBNull))
                return 0;
            else
                return Convert.ToInt32(oCount);
        }

        /// <summary>
        /// 按指定单个字段值获取gjjminfo对象列表数
        /// </summary>
        /// <param name="pId">主键-数据</param>
        /// <returns>gjjminfo对象列表数</returns>
        /// <remarks>操作两个参数的 Set方法都是</remarks>
        /// <remarks>按指定单个字段值获取gjjminfo对象列表数,返回都是这种数字结果，不能做其他重载 Get 方法的操作对象了</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// object val = ...;
        /// 
        /// int count = dao.GetCountById( val );
        /// </code>
        /// </example>
        public bool IsExist(object pId)
        {
            // True when at least one row has this comid. Duplicate comids also count as existing.
            return GetCount("comid",pId) >0;
        }

        #region IsExist

        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions)>0;
        }


        #endregion

        #endregion

        #region 更新 Set

        /// <summary>
        /// 更新一个gjjminfo实体对象
        /// </summary>
        /// <param name="obj">gjjminfo实体对象</param>
        /// <returns>受影响行数</returns>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// Gjjminfo obj = ...;
        /// int rows = dao.Set( obj );
        /// </code>
        /// </example>
        public int Set( Modelgjjminfo5D obj)
        {
            // comid and cadhandle appear both in the set list and in the where clause, so the row
            // is matched by the object's current comid and handle and that key never changes here.
            string strCommandText = "update gjjminfo_5D set comid=@comid , cadhandle=@cadhandle , floorid=@floorid , dingbg=@dingbg , dibg=@dibg where comid=@comid and cadhandle=@cadhandle ";
            return base.ExecuteNonQuery(strCommandText, GetParams(obj));
        }



        /// <summary>
        /// 按指定条件更新多个字段
        /// </summary>
        /// <param name="values">修改的字段</param>
        /// <param name="conditions">限定条件/Where</param>
        /// <returns>受影响行数</returns>
        /// <remarks>操作三个参数的 Set 方法都是</remarks>
        /// <remarks>该方法只在 DaoGjjminfo 中私有使用</remarks>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // Conditions are composed before values, so their parameters come first in the shared
            // list. The values then take the later positions.
            string left= base.ComposeCondition(conditions, parms);
            string right = base.ComposeValue(values, parms);

            sb.Append("update gjjminfo_5D set ");
            sb.Append(right);
            // The where text is added last even though its parameters were built first.
            sb.Append(" where "+left);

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
        /// <remarks>该方法在 DaoGjjminfo中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// Dictionary<string, object> conditions = ...;
        /// int rows = dao.Del(conditions );
        /// </code>
        /// </example>
        /// 
        public int Del(string pId)
        {
            // The id arrives as a string and is bound as it is, so SQLite compares it to comid
            // using its own type rules.
            return DelByField("comid", pId);
        }

        /// <summary>
        /// 按字段值删除gjjminfo对象列表
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">字段数据</param>
        /// <returns>受影响行数</returns>
        /// <remarks>操作两个参数的 Del 方法都是</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// string fieldName = ...;
        /// object val = ...;
        /// int rows = dao.Del( fieldName,val );
        /// </code>
        /// </example>
        public int DelByField(string fieldName, object val)
        {
            // As in GetByField, the field name becomes both the column and the parameter name.
            // Every row matching the value is deleted.
            string strCommandText = string.Format("delete from gjjminfo_5D where {0}=@{0}", fieldName);
            DbParameter[] parms = new DbParameter[] 
                    { 
                       _dbHelper.GetParam2("@" + fieldName, val) 
                    };
            return ExecuteNonQuery(strCommandText, parms);
        }

        /// <summary>
        /// 删除多条记录
        /// </summary>
        /// <param name="conditions">条件</param>
        /// <param name="values">值</param>
        /// <returns>受影响行数</returns>
        /// <remarks>该方法在 DaoGjjminfo 中私有使用</remarks>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// Dictionary<string, object> conditions = ...;
        /// int rows = dao.Del(conditions );
        /// </code>
        /// </example>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string left = base.ComposeCondition(conditions, parms);

            sb.Append("delete from gjjminfo_5D where ");
            sb.Append(left);

            return base.ExecuteNonQuery(sb.ToString(), parms.ToArray());
        }


        #endregion

        #region 添加

        /// <summary>
        /// 添加一个gjjminfo实体对象
        /// </summary>
        /// <param name="obj">gjjminfo实体对象</param>
        /// <returns>受影响行数</returns>
        /// <example>
        /// 演示代码：
        /// <code>
        /// DaoGjjminfo dao = new DaoGjjminfo();
        /// Gjjminfo obj = ...;
        /// int rows = dao.Add( obj );
        /// </code>
        /// </example>
        public int Add( Modelgjjminfo5D obj)
        {

            // No existence check is made. Whether a duplicate comid is rejected depends on the
            // table's constraints.
            string strCommandText = "insert into gjjminfo_5D(comid, cadhandle, floorid, dingbg, dibg) values ( @comid , @cadhandle , @floorid , @dingbg , @dibg )";
            return base.ExecuteNonQuery(strCommandText, GetParams(obj));
        }


        #endregion

        #region ToEntity

        /// <summary>
        /// 将<see cref="DataSet"/> 对象转换成实体对象列表
        /// </summary>
        /// <param name="ds"><see cref="DataSet"/> 对象</param>
        /// <returns><see cref="Modelgjjminfo5D"/> 实体对象列表</returns>
        /// <remarks>该方法只在 DaoGjjminfo 中私有使用</remarks>
        public List<Modelgjjminfo5D> ToEntity(DataSet ds)
        {
            List<Modelgjjminfo5D> lstT = new List<Modelgjjminfo5D>();
		
            // An empty DataSet or an empty first table yields an empty list, not null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
				
                    // Column presence is checked once per table, so a partial select still maps. A
                    // missing column leaves its property at the default value.
                    bool comidFieldExists =  dt.Columns.Contains("comid");
                    bool cadhandleFieldExists =  dt.Columns.Contains("cadhandle");
                    bool flooridFieldExists =  dt.Columns.Contains("floorid");
                    bool dingbgFieldExists =  dt.Columns.Contains("dingbg");
                    bool dibgFieldExists =  dt.Columns.Contains("dibg");

                    foreach (DataRow dr in dt.Rows)
                    {
                        Modelgjjminfo5D obj = new Modelgjjminfo5D();
				        if(comidFieldExists)
				        {
					        // A NULL integer column reads as 0, so a stored NULL cannot be told
					        // apart from a stored 0.
					        if(dr["comid"]==System.DBNull.Value) obj.comid = 0; else obj.comid = Convert.ToInt32(dr["comid"]);
				        }
				        if (cadhandleFieldExists)
				        {
					        // Convert.ToString turns DBNull into an empty string, so a NULL
					        // written by GetParams reads back as "" and not as null.
					        obj.cadhandle = Convert.ToString(dr["cadhandle"]);
				        }
				        if(flooridFieldExists)
				        {
					        if(dr["floorid"]==System.DBNull.Value) obj.floorid = 0; else obj.floorid = Convert.ToInt32(dr["floorid"]);
				        }
				        if (dingbgFieldExists)
				        {
					        obj.dingbg = Convert.ToString(dr["dingbg"]);
				        }
				        if (dibgFieldExists)
				        {
					        obj.dibg = Convert.ToString(dr["dibg"]);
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
        /// <returns><see cref="Modelgjjminfo5D"/>实体对象列表</returns>
        /// <remarks>该方法只在 DaoGjjminfo 中私有使用</remarks>
        public List<Modelgjjminfo5D> ToEntity(DbDataReader dr)
        {
            
            List<Modelgjjminfo5D> lstT=new List<Modelgjjminfo5D>();
        
            try
            {
                // A null reader or a reader with no rows returns an empty list without calling
                // Read.
                if ((null != dr) && (dr.HasRows))
                {
				
                    bool comidFieldExists =  IsExistColumn(dr, "comid");
                    bool cadhandleFieldExists =  IsExistColumn(dr, "cadhandle");
                    bool flooridFieldExists =  IsExistColumn(dr, "floorid");
                    bool dingbgFieldExists =  IsExistColumn(dr, "dingbg");
                    bool dibgFieldExists =  IsExistColumn(dr, "dibg");

                    while (dr.Read())
                    {
                        Modelgjjminfo5D obj = new Modelgjjminfo5D();
				        if(comidFieldExists)
				        {
					        if(dr["comid"]==System.DBNull.Value) obj.comid = 0; else obj.comid = Convert.ToInt32(dr["comid"]);
				        }
				        if (cadhandleFieldExists)
				        {
					        obj.cadhandle = Convert.ToString(dr["cadhandle"]);
				        }
				        if(flooridFieldExists)
				        {
					        if(dr["floorid"]==System.DBNull.Value) obj.floorid = 0; else obj.floorid = Convert.ToInt32(dr["floorid"]);
				        }
				        if (dingbgFieldExists)
				        {
					        obj.dingbg = Convert.ToString(dr["dingbg"]);
				        }
				        if (dibgFieldExists)
				        {
					        obj.dibg = Convert.ToString(dr["dibg"]);
				        }
                       lstT.Add(obj);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while mapping propagates to the caller. A partly built list is never
                // returned.
                throw e;
            }
            return lstT;
        }


        #endregion



        /// <summary>
        /// 分页方法
        /// </summary>
        /// <param name="limitNum">Limit 数量</param>
        /// <param name="offsetNum">Offset 数量</param>
        /// <returns>分页 后List</returns>
        public List<Modelgjjminfo5D> Get(int limitNum, int offsetNum)
        {
            // limitNum and offsetNum are formatted straight into the SQL. With no ORDER BY, pages
            // only line up across calls if SQLite keeps returning rows in the same order.
            string sql = string.Format("{0} Limit {1} Offset {2}", "select * from gjjminfo_5D", limitNum, offsetNum);
            using (DbDataReader reader = ExecuteDataReader(sql))
            {
                return ToEntity(reader);
            }
        }

        #region 加载完整楼家基信息 生成方法
        /// <summary>
        /// 加载完整楼家基信息 生成方法
        /// </summary>
        public void Initgjjminfo_5D()
        {
            // Builds the table from gjjminfo by splitting each '|'-separated cadhandle into one
            // row per handle. CREATE TABLE AS fails if gjjminfo_5D already exists, so it must be
            // dropped before this runs again.
            string strSql = @"Create Table gjjminfo_5D as WITH RECURSIVE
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

            ExecuteNonQuery(strSql);
        }
        #endregion
    }
}
