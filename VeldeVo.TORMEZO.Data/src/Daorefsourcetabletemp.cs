/*
 * Maps rows of the refsourcetabletemp table to Modelrefsourcetabletemp objects and back, using the
 * query helpers inherited from DaoBasic. Reads build a select, run it through ExecuteDataReader
 * and turn the reader into a list with ToEntity. Writes either bind the five columns through
 * GetParams or build clauses with ComposeCondition and ComposeValue. FillTempData copies
 * refsourcetable from the BB schema into this table, so that schema must be reachable on the same
 * connection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;


namespace VeldeVo.TORMEZO.Data
{
	public class Daorefsourcetabletemp: DaoBasic
	{
		
		/// <summary>
		/// Stores the helper and fills the inherited table name and key column. Every query in this
		/// class goes through that helper.
		/// </summary>
		public Daorefsourcetabletemp(DbHelper dbHelper)
		{
			_dbHelper= dbHelper;
			_tableName= "refsourcetabletemp";
			_primaryKey= "id";
		}



		/// <summary>
		/// Builds the five parameters in the column order used by Add and Set. Both SQL texts refer
		/// to them by name, so these names must match the @ placeholders there.
		/// </summary>
		public DbParameter[] GetParams(Modelrefsourcetabletemp obj)
		{
			DbParameter[] param= new DbParameter[] {
				_dbHelper.GetParam("@id", DbType.Int32),
				_dbHelper.GetParam("@datatype", DbType.String),
				_dbHelper.GetParam("@modelext", DbType.Binary),
				_dbHelper.GetParam("@buffer", DbType.Binary),
				_dbHelper.GetParam("@detail", DbType.String)
			};

			param[0].Value= obj.id;
			// A null string is bound as DBNull so the column receives SQL NULL. The byte arrays on
			// the following lines are assigned without that substitution.
			param[1].Value= obj.datatype ?? (object)System.DBNull.Value;
			param[2].Value= obj.modelext;
			param[3].Value= obj.buffer;
			param[4].Value= obj.detail ?? (object)System.DBNull.Value;

			return param;
		}


		#region 基础方法

		/// <summary>
		/// 获取所有数据
		/// </summary>
		/// <returns></returns>
		public List<Modelrefsourcetabletemp> Get()
		{
			// Passing "1" as the field name produces the text where 1=@1, with @1 bound to 1. That
			// condition holds for each row, so the whole table is returned.
			return GetByField("1", 1);
		}


		/// <summary>
		/// 获取指定字段的值
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public List<Modelrefsourcetabletemp> GetByField(string fieldName, object val)
		{
			// fieldName goes into the SQL text both as the column and as the parameter name, so it
			// must be a plain column name; only val is bound. For fieldName "datatype" the text
			// ends with where datatype=@datatype.
			string strSQL = string.Format(@"select id, datatype, modelext, buffer, detail from refsourcetabletemp where {0}=@{0}", fieldName);
			DbParameter[] param = new DbParameter[] {
				_dbHelper.GetParam2("@" + fieldName, val),
			};
			// The using block disposes the reader after ToEntity has read every row into the
			// in-memory list.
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
		public Modelrefsourcetabletemp GetById(object val)
		{
			List<Modelrefsourcetabletemp> list= GetByField("id", val);
			// Returns the first match, or null when no row has that id. Any further rows with the
			// same id are ignored.
			return list.Count>0 ? list[0] : null;
		}


		/// <summary>
		/// 根据条件获取指定字段的值
		/// </summary>
		/// <param name="conditions"></param>
		/// <param name="sortFields"></param>
		/// <returns></returns>
		public List<Modelrefsourcetabletemp> Get(Dictionary<string,object> conditions, List<string> sortFields= null)
		{
			StringBuilder strSQL= new StringBuilder();
			List<DbParameter> param= new List<DbParameter>();

			// param is handed to ComposeCondition and then to the query, so the parameters the
			// clause needs must be added to this list there.
			string where= ComposeCondition(conditions, param);

			strSQL.Append(@"select id, datatype, modelext, buffer, detail from refsourcetabletemp where");
			strSQL.Append(where);
			// Without sortFields, rows come back in whatever order SQLite returns them.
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
			// Wraps the single field/value pair in a dictionary so both overloads share one
			// counting path.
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

			strSQL.Append(@"select count(1) from refsourcetabletemp where");
			strSQL.Append(where);

			object obj= ExecuteScalar(strSQL.ToString(), param.ToArray());
			// A null or DBNull scalar is mapped to 0 before any conversion is attempted.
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
			// Existence is simply a count above zero, so an id held by several rows still counts
			// as existing.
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
		public int Set(Modelrefsourcetabletemp obj)
		{
			// The row is found by its current id, and id is written back with that same value, so
			// this cannot change a row's key. If no row matches, nothing is updated.
			string strSQL= @"update refsourcetabletemp set id=@id , datatype=@datatype , modelext=@modelext , buffer=@buffer , detail=@detail where id=@id ";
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

			// Condition parameters are collected first and value parameters second, into the one
			// list that is executed.
			string where= ComposeCondition(conditions, param);
			string value= ComposeValue(values, param);

			strSQL.Append(@"update refsourcetabletemp set ");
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
			// The key arrives as a string and is bound as given in the id comparison.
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
			// As in GetByField, fieldName is pasted into the text and only val is bound.
			string strSQL = string.Format(@"delete from refsourcetabletemp where {0}=@{0}", fieldName);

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

			strSQL.Append(@"delete from refsourcetabletemp where ");
			strSQL.Append(where);

			return ExecuteNonQuery(strSQL.ToString(), param.ToArray());
		}


		/// <summary>
		/// 插入数据
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int Add(Modelrefsourcetabletemp obj)
		{
			// Inserts all five columns including id, so the caller supplies the key.
			string strSQL= @"insert into refsourcetabletemp(id, datatype, modelext, buffer, detail) values ( @id , @datatype , @modelext , @buffer , @detail )";
			return ExecuteNonQuery(strSQL, GetParams(obj));
		}
		#endregion


		#region 转换方法

		/// <summary>
		///  从DataSet中提取实体对象
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		public List<Modelrefsourcetabletemp> ToEntity(DataSet ds)
		{
			List<Modelrefsourcetabletemp> list= new List<Modelrefsourcetabletemp>();
			// Only the first table of the DataSet is read. A DataSet with no tables, or a first
			// table with no rows, gives an empty list.
			if (ds.Tables.Count > 0)
			{
				DataTable dt= ds.Tables[0];
				if (dt.Rows.Count > 0)
				{
					// Column presence is checked once before the loop. A column missing from the
					// result leaves that property at its default on every object.
					var existId = dt.Columns.Contains("id");
					var existDatatype = dt.Columns.Contains("datatype");
					var existModelext = dt.Columns.Contains("modelext");
					var existBuffer = dt.Columns.Contains("buffer");
					var existDetail = dt.Columns.Contains("detail");
					foreach (DataRow row in dt.Rows)
					{
						Modelrefsourcetabletemp obj= new Modelrefsourcetabletemp();
						
						if (existId)
						{
							// A NULL id becomes 0.
							if (row["id"]==DBNull.Value) obj.id=0; else obj.id= Convert.ToInt32(row["id"]);
						}
						if (existDatatype)
						{
							// Convert.ToString turns DBNull into an empty string, so a NULL
							// datatype reads back as "" rather than null.
							obj.datatype= Convert.ToString(row["datatype"]);
						}
						if (existModelext)
						{
							// For binary columns, SQL NULL stays null and any other value is cast
							// straight to byte[].
							if (row["modelext"]==DBNull.Value) obj.modelext=null; else obj.modelext= (byte[])row["modelext"];
						}
						if (existBuffer)
						{
							if (row["buffer"]==DBNull.Value) obj.buffer=null; else obj.buffer= (byte[])row["buffer"];
						}
						if (existDetail)
						{
							obj.detail= Convert.ToString(row["detail"]);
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
		public List<Modelrefsourcetabletemp> ToEntity(DbDataReader dr)
		{
			List<Modelrefsourcetabletemp> list= new List<Modelrefsourcetabletemp>();

			try
			{
				// A null reader, or one without rows, yields an empty list without calling Read.
				if (dr != null && dr.HasRows)
				{
					// IsExistColumn is asked once per column before the loop, so the schema is not
					// checked again for each row.
					var existId = IsExistColumn(dr, "id");
					var existDatatype = IsExistColumn(dr, "datatype");
					var existModelext = IsExistColumn(dr, "modelext");
					var existBuffer = IsExistColumn(dr, "buffer");
					var existDetail = IsExistColumn(dr, "detail");
					// Reads forward to the last row. Disposing the reader is left to the caller.
					while (dr.Read())
					{
						Modelrefsourcetabletemp obj = new Modelrefsourcetabletemp();
						
						if (existId)
						{
							if (dr["id"]==DBNull.Value) obj.id=0; else obj.id= Convert.ToInt32(dr["id"]);
						}
						if (existDatatype)
						{
							obj.datatype= Convert.ToString(dr["datatype"]);
						}
						if (existModelext)
						{
							if (dr["modelext"]==DBNull.Value) obj.modelext=null; else obj.modelext= (byte[])dr["modelext"];
						}
						if (existBuffer)
						{
							if (dr["buffer"]==DBNull.Value) obj.buffer=null; else obj.buffer= (byte[])dr["buffer"];
						}
						if (existDetail)
						{
							obj.detail= Convert.ToString(dr["detail"]);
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
		/// 从BB库复制数据到临时表
		/// </summary>
		public void FillTempData()
		{
			// Copies every row of refsourcetable in the BB schema into this table in a single
			// statement, with no filter.
			string strSQL= @"Insert into refsourcetabletemp(id,datatype,modelext,buffer,detail) 
                           select id,datatype,modelext,buffer,detail from BB.refsourcetable";
			ExecuteNonQuery(strSQL);
		}

	}
}
