/*
 * Reads and writes the showenttable table as Modelshowenttable objects. Queries go through
 * ExecuteDataReader and ToEntity; writes either bind the eight columns via GetParams or build
 * clauses with ComposeCondition and ComposeValue. Beyond the basic methods, it pages rows with
 * LIMIT/OFFSET, reads the highest rev from this table or from RevsionSetting, and fills a
 * per-project temp table. The Find methods take a ready-made IN list and look up rows by gjid,
 * either in the local table or in the BB schema, so one gjid list can be checked on both sides.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;


namespace VeldeVo.TORMEZO.Data
{
	public class Daoshowenttable: DaoBasic
	{
		
		/// <summary>
		/// Sets the inherited table name and key column. All SQL here runs through the given
		/// helper.
		/// </summary>
		public Daoshowenttable(DbHelper dbHelper)
		{
			_dbHelper= dbHelper;
			_tableName= "showenttable";
			_primaryKey= "id";
		}



		/// <summary>
		/// The eight parameters follow the column order of the insert and update texts and are
		/// matched there by name. None of these values is swapped for DBNull, so a null buffer or
		/// modelext array is assigned as it is.
		/// </summary>
		public DbParameter[] GetParams(Modelshowenttable obj)
		{
			DbParameter[] param= new DbParameter[] {
				_dbHelper.GetParam("@id", DbType.Int32),
				_dbHelper.GetParam("@proid", DbType.Int32),
				_dbHelper.GetParam("@gjid", DbType.Int32),
				_dbHelper.GetParam("@buffer", DbType.Binary),
				_dbHelper.GetParam("@modelext", DbType.Binary),
				_dbHelper.GetParam("@privategj", DbType.Int32),
				_dbHelper.GetParam("@rev", DbType.Int32),
				_dbHelper.GetParam("@delrev", DbType.Int32)
			};

			param[0].Value= obj.id;
			param[1].Value= obj.proid;
			param[2].Value= obj.gjid;
			param[3].Value= obj.buffer;
			param[4].Value= obj.modelext;
			param[5].Value= obj.privategj;
			param[6].Value= obj.rev;
			param[7].Value= obj.delrev;

			return param;
		}


		#region 基础方法

		/// <summary>
		/// 获取所有数据
		/// </summary>
		/// <returns></returns>
		public List<Modelshowenttable> Get()
		{
			// Field "1" with value 1 gives where 1=@1, which is true for every row, so the whole
			// table is returned.
			return GetByField("1", 1);
		}


		/// <summary>
		/// 获取指定字段的值
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public List<Modelshowenttable> GetByField(string fieldName, object val)
		{
			// The column name is formatted into the text twice, as column and as parameter name.
			// For "gjid" and 12, the text ends with where gjid=@gjid and @gjid is bound to 12.
			string strSQL = string.Format(@"select id, proid, gjid, buffer, modelext, privategj, rev, delrev from showenttable where {0}=@{0}", fieldName);
			DbParameter[] param = new DbParameter[] {
				_dbHelper.GetParam2("@" + fieldName, val),
			};
			using (DbDataReader dr = ExecuteDataReader(strSQL, param))
			{
				return ToEntity(dr);
			}
		}


		/// <summary>
		/// 获取指定ID的属性
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public Modelshowenttable GetById(object val)
		{
			List<Modelshowenttable> list= GetByField("id", val);
			// Returns the first matching row, or null when there is none.
			return list.Count>0 ? list[0] : null;
		}


		/// <summary>
		/// 根据条件获取指定字段的值
		/// </summary>
		/// <param name="conditions"></param>
		/// <param name="sortFields"></param>
		/// <returns></returns>
		public List<Modelshowenttable> Get(Dictionary<string,object> conditions, List<string> sortFields= null)
		{
			StringBuilder strSQL= new StringBuilder();
			List<DbParameter> param= new List<DbParameter>();

			// param goes to ComposeCondition and then to the reader call, so the clause's
			// parameters travel with the finished text.
			string where= ComposeCondition(conditions, param);

			strSQL.Append(@"select id, proid, gjid, buffer, modelext, privategj, rev, delrev from showenttable where");
			strSQL.Append(where);
			// Sorting is added only when sortFields is given.
			if (sortFields!=null)
			{
				strSQL.Append(ComposeSort(sortFields));
			}

			using (DbDataReader dr = ExecuteDataReader(strSQL.ToString(), param.ToArray()))
			{
				return ToEntity(dr);
			}
		}


		/// <summary>
		/// 获取记录数
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public int GetCount(string fieldName, object val)
		{
			return GetCount(new Dictionary<string,object> { { fieldName, val } });
		}


		/// <summary>
		/// 获取记录数
		/// </summary>
		/// <param name="conditions"></param>
		/// <returns></returns>
		public int GetCount(Dictionary<string,object> conditions)
		{
			StringBuilder strSQL= new StringBuilder();
			List<DbParameter> param= new List<DbParameter>();

			string where= ComposeCondition(conditions, param);

			strSQL.Append(@"select count(1) from showenttable where");
			strSQL.Append(where);

			object obj= ExecuteScalar(strSQL.ToString(), param.ToArray());
			// A null or DBNull scalar maps to 0.
			if(obj == null || obj is DBNull) 
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}


		/// <summary>
		/// 判断记录是否已经存在
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public bool IsExist(object pId)
		{
			// True when at least one row has this id.
			return GetCount("id", pId) > 0;
		}


		/// <summary>
		/// 判断记录是否已经存在
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public bool IsExist(string fieldName, object val)
		{
			return GetCount(fieldName, val) > 0;
		}


		/// <summary>
		/// 判断记录是否已经存在
		/// </summary>
		/// <param name="conditions"></param>
		/// <returns></returns>
		public bool IsExist(Dictionary<string,object> conditions)
		{
			return GetCount(conditions) > 0;
		}


		/// <summary>
		/// 更新数据
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int Set(Modelshowenttable obj)
		{
			// Matches on id and rewrites every column from the object, including id with its own
			// value and both revision fields.
			string strSQL= @"update showenttable set id=@id , proid=@proid , gjid=@gjid , buffer=@buffer , modelext=@modelext , privategj=@privategj , rev=@rev , delrev=@delrev where id=@id ";
			return ExecuteNonQuery(strSQL, GetParams(obj));
		}


		/// <summary>
		/// 更新数据
		/// </summary>
		/// <param name="values"></param>
		/// <param name="conditions"></param>
		/// <returns></returns>
		public int Set(Dictionary<string,object> values, Dictionary<string,object> conditions)
		{
			StringBuilder strSQL= new StringBuilder();
			List<DbParameter> param= new List<DbParameter>();

			// Condition parameters go into the shared list before the value parameters.
			string where= ComposeCondition(conditions, param);
			string value= ComposeValue(values, param);

			strSQL.Append(@"update showenttable set ");
			strSQL.Append(value);
			strSQL.Append(" where " + where);

			return ExecuteNonQuery(strSQL.ToString(), param.ToArray());
		}


		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public int Del(string pId)
		{
			// Delegates to DelByField with the id column.
			return DelByField("id", pId);
		}


		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public int DelByField(string fieldName, object val)
		{
			// Only val is bound; fieldName becomes part of the SQL text.
			string strSQL = string.Format(@"delete from showenttable where {0}=@{0}", fieldName);

			DbParameter[] param = new DbParameter[] {
				_dbHelper.GetParam2("@" + fieldName, val),
			};

			return ExecuteNonQuery(strSQL, param);
		}


		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="conditions"></param>
		/// <returns></returns>
		public int Del(Dictionary<string,object> conditions)
		{
			StringBuilder strSQL= new StringBuilder();
			List<DbParameter> param= new List<DbParameter>();

			string where= ComposeCondition(conditions, param);

			strSQL.Append(@"delete from showenttable where ");
			strSQL.Append(where);

			return ExecuteNonQuery(strSQL.ToString(), param.ToArray());
		}


		/// <summary>
		/// 插入数据
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int Add(Modelshowenttable obj)
		{
			// The caller supplies id along with the other seven columns.
			string strSQL= @"insert into showenttable(id, proid, gjid, buffer, modelext, privategj, rev, delrev) values ( @id , @proid , @gjid , @buffer , @modelext , @privategj , @rev , @delrev )";
			return ExecuteNonQuery(strSQL, GetParams(obj));
		}
		#endregion


		#region 转换方法

		/// <summary>
		///  从DataSet中提取实体对象
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		public List<Modelshowenttable> ToEntity(DataSet ds)
		{
			List<Modelshowenttable> list= new List<Modelshowenttable>();
			// Reads only Tables[0]. No tables, or no rows, give an empty list.
			if (ds.Tables.Count > 0)
			{
				DataTable dt= ds.Tables[0];
				if (dt.Rows.Count > 0)
				{
					// Each column is checked once. A missing column leaves its property at the
					// default on every object.
					var existId = dt.Columns.Contains("id");
					var existProid = dt.Columns.Contains("proid");
					var existGjid = dt.Columns.Contains("gjid");
					var existBuffer = dt.Columns.Contains("buffer");
					var existModelext = dt.Columns.Contains("modelext");
					var existPrivategj = dt.Columns.Contains("privategj");
					var existRev = dt.Columns.Contains("rev");
					var existDelrev = dt.Columns.Contains("delrev");
					foreach (DataRow row in dt.Rows)
					{
						Modelshowenttable obj= new Modelshowenttable();
						
						if (existId)
						{
							// Integer columns map SQL NULL to 0, so a NULL rev and a rev of 0 read
							// back the same.
							if (row["id"]==DBNull.Value) obj.id=0; else obj.id= Convert.ToInt32(row["id"]);
						}
						if (existProid)
						{
							if (row["proid"]==DBNull.Value) obj.proid=0; else obj.proid= Convert.ToInt32(row["proid"]);
						}
						if (existGjid)
						{
							if (row["gjid"]==DBNull.Value) obj.gjid=0; else obj.gjid= Convert.ToInt32(row["gjid"]);
						}
						if (existBuffer)
						{
							// Blob columns map NULL to null and otherwise cast to byte[].
							if (row["buffer"]==DBNull.Value) obj.buffer=null; else obj.buffer= (byte[])row["buffer"];
						}
						if (existModelext)
						{
							if (row["modelext"]==DBNull.Value) obj.modelext=null; else obj.modelext= (byte[])row["modelext"];
						}
						if (existPrivategj)
						{
							if (row["privategj"]==DBNull.Value) obj.privategj=0; else obj.privategj= Convert.ToInt32(row["privategj"]);
						}
						if (existRev)
						{
							if (row["rev"]==DBNull.Value) obj.rev=0; else obj.rev= Convert.ToInt32(row["rev"]);
						}
						if (existDelrev)
						{
							if (row["delrev"]==DBNull.Value) obj.delrev=0; else obj.delrev= Convert.ToInt32(row["delrev"]);
						}
						list.Add(obj);
					}
				}
			}
			return list;
		}


		/// <summary>
		///  从DataReader中提取实体对象
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public List<Modelshowenttable> ToEntity(DbDataReader dr)
		{
			List<Modelshowenttable> list= new List<Modelshowenttable>();

			try
			{
				// A null reader or an empty result returns an empty list.
				if (dr != null && dr.HasRows)
				{
					// Columns are looked up once per call. GetList and the Find methods use select
					// *, so any of these columns the queried table lacks stays at its default.
					var existId = IsExistColumn(dr, "id");
					var existProid = IsExistColumn(dr, "proid");
					var existGjid = IsExistColumn(dr, "gjid");
					var existBuffer = IsExistColumn(dr, "buffer");
					var existModelext = IsExistColumn(dr, "modelext");
					var existPrivategj = IsExistColumn(dr, "privategj");
					var existRev = IsExistColumn(dr, "rev");
					var existDelrev = IsExistColumn(dr, "delrev");
					// Reads every row. Disposing the reader is left to the caller's using block.
					while (dr.Read())
					{
						Modelshowenttable obj = new Modelshowenttable();
						
						if (existId)
						{
							// A NULL id becomes 0.
							if (dr["id"]==DBNull.Value) obj.id=0; else obj.id= Convert.ToInt32(dr["id"]);
						}
						if (existProid)
						{
							if (dr["proid"]==DBNull.Value) obj.proid=0; else obj.proid= Convert.ToInt32(dr["proid"]);
						}
						if (existGjid)
						{
							if (dr["gjid"]==DBNull.Value) obj.gjid=0; else obj.gjid= Convert.ToInt32(dr["gjid"]);
						}
						if (existBuffer)
						{
							if (dr["buffer"]==DBNull.Value) obj.buffer=null; else obj.buffer= (byte[])dr["buffer"];
						}
						if (existModelext)
						{
							if (dr["modelext"]==DBNull.Value) obj.modelext=null; else obj.modelext= (byte[])dr["modelext"];
						}
						if (existPrivategj)
						{
							if (dr["privategj"]==DBNull.Value) obj.privategj=0; else obj.privategj= Convert.ToInt32(dr["privategj"]);
						}
						if (existRev)
						{
							if (dr["rev"]==DBNull.Value) obj.rev=0; else obj.rev= Convert.ToInt32(dr["rev"]);
						}
						if (existDelrev)
						{
							if (dr["delrev"]==DBNull.Value) obj.delrev=0; else obj.delrev= Convert.ToInt32(dr["delrev"]);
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
		#endregion


		/// <summary>
		/// Pages with LIMIT and OFFSET: limitNum 50 and offsetNum 100 skip 100 rows and return up
		/// to the next 50. There is no ORDER BY, so which rows land on a page follows SQLite's scan
		/// order.
		/// </summary>
		public List<Modelshowenttable> GetList(int limitNum, int offsetNum)
		{
			var strSQL = string.Format("select * from showenttable limit {0} offset {1}", limitNum,offsetNum);
			using (var dr = ExecuteDataReader(strSQL)){
				return ToEntity(dr);
			}
		}

		/// <summary>
		/// Queries RevsionSetting through the helper passed in, not this object's own helper. It
		/// returns 1 when no rev is found, since max over no rows is NULL.
		/// </summary>
		public int GetMaxVer(DbHelper dbhelper)
		{
			var strSQL = "SELECT max(rev) rev FROM RevsionSetting;";
			var val = dbhelper.ExecuteScalar(strSQL);
			return (val == null || val == DBNull.Value) ? 1 : Convert.ToInt32(val);
		}

		/// <summary>
		/// Returns the highest rev in showenttable. An empty table makes max return NULL, which
		/// maps to 1.
		/// </summary>
		public int GetMaxVer()
		{
			var strSQL = "SELECT max(rev) rev FROM showenttable;";
			var val= ExecuteScalar(strSQL);
			if(val != DBNull.Value)	return Convert.ToInt32(ExecuteScalar(strSQL));
			else return 1;
		}

		/// <summary>
		/// 检查本地数据库中是否存在showenttable表
		/// </summary>
		/// <returns></returns>
		public int GetShowEntTableCount()
		{
			// Returns 0 when the table does not exist and its row count otherwise, so a missing
			// table and an empty one give the same answer.
			if(_dbHelper.IsExist("showenttable") == false)
			{
				//不存在showenttable表
				return 0;
			}
			//存在showenttable表
			var strSQL = "select count(*) from showenttable";
			return ExecuteIntScalar(strSQL);

		}
		/// <summary>
		/// 创建临时表记录查询结果
		/// </summary>
		/// <param name="proId"></param>
		public void CreateTempGjIndexInfo(int proId)
		{
			// Creates a temp table keyed by id, holding the showenttable columns except modelext.
			// SQLite keeps TEMP tables per connection, and without IF NOT EXISTS a second call on
			// the same connection fails at this statement.
			var strSQL= @"CREATE TEMP TABLE  TempGjEntInfo( id int,proid int,gjid int,buffer blob, privategj int,rev int, delrev int, primary key(id)) ";
			ExecuteNonQuery(strSQL);

			// proId is formatted into the text twice as an integer. For each gjid of that project,
			// the subquery finds its highest rev; only rows whose rev equals that maximum and is
			// also 0 are copied. Example: a gjid with rows at rev 0 and rev 3 contributes nothing,
			// while a gjid whose only rev is 0 contributes that row.
			var insertSQL = string.Format(@"INSERT INTO TempGjEntInfo (
                              id,
                              proid,
                              gjid,
                              buffer,
                              privategj,
                              rev,
                              delrev
                          )
                          WITH ent AS (
                            SELECT *
                              FROM showenttable
                             WHERE proid = {0}
                        )
                        SELECT e.id, e.proid, e.gjid, e.buffer, e.privategj, e.rev, e.delrev
                          FROM ent AS e
                               INNER JOIN
                               (
                                   SELECT gjid,
                                          max(rev) AS rev
                                     FROM showenttable
                                    WHERE proid = {1}
                                    GROUP BY gjid
                               )
                               AS p ON e.gjid = p.gjid AND 
                                       e.rev = p.rev AND 
                                       e.rev = 0;
                        ", proId, proId);

			ExecuteNonQuery(insertSQL);


		}

		/// <summary>
		/// 返回本地showenttable表中指定关键字的记录
		/// </summary>
		/// <param name="deleteString"></param>
		/// <returns></returns>
		public List<Modelshowenttable> FindDeleteEntInfo(string deleteString)
		{
			// deleteString is pasted after "in", so it must be a parenthesised list such as
			// (4,9,15). The result is the local rows whose gjid appears in that list.
			var strSQL = string.Format("Select * from showenttable where gjid in {0} ", deleteString);

			using(var dr = ExecuteDataReader(strSQL))
			{
				return ToEntity(dr);
			}
		}
		/// <summary>
		/// 返回BB库showenttable表中指定关键字的记录
		/// </summary>
		/// <param name="updateSouceString"></param>
		/// <returns></returns>
		public List<Modelshowenttable> FindUpdateSourceEntInfo(string updateSouceString)
		{
			// Runs the same kind of lookup against showenttable in the BB schema, with the caller
			// building the list text.
			var strSQL = string.Format("Select * from BB.showenttable where gjid in {0} ", updateSouceString);

			using (var dr = ExecuteDataReader(strSQL))
			{
				return ToEntity(dr);
			}
		}

		/// <summary>
		/// 返回本地showenttable表中指定关键字的记录
		/// </summary>
		/// <param name="updateLocalString"></param>
		/// <returns></returns>
		public List<Modelshowenttable> FindUpdateLocalEntInfo(string updateLocalString)
		{
			// Looks up the local table by the given gjid list, using the same query text as
			// FindDeleteEntInfo.
			var strSQL = string.Format("Select * from showenttable where gjid in {0} ", updateLocalString);

			using (var dr = ExecuteDataReader(strSQL))
			{
				return ToEntity(dr);
			}
		}

		/// <summary>
		/// Looks up the BB copy of the rows whose gjid is in addString, which must also be a
		/// bracketed list.
		/// </summary>
		public List<Modelshowenttable> FindAddEntInfo(string addString)
		{
			var strSQL = string.Format("Select * from BB.showenttable  where gjid in {0} ", addString);

			using (var dr = ExecuteDataReader(strSQL))
			{
				return ToEntity(dr);
			}
		}
	}
}
