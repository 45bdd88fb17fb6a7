/*
 * Maps the two-column showenttablestatus table, an id and an integer state, to
 * Modelshowenttablestatus objects. Row reads build a select through GetByField or ComposeCondition
 * and hand the reader to ToEntity, while counts go through ExecuteScalar. Writes either bind id
 * and state via GetParams or build value and condition clauses. All SQL runs through the DbHelper
 * given to the constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;


namespace VeldeVo.TORMEZO.Data
{
	public class Daoshowenttablestatus: DaoBasic
	{
		
		/// <summary>
		/// Sets the inherited table name and key column.
		/// </summary>
		public Daoshowenttablestatus(DbHelper dbHelper)
		{
			_dbHelper= dbHelper;
			_tableName= "showenttablestatus";
			_primaryKey= "id";
		}



		/// <summary>
		/// Binds id and state as Int32 in the order used by Add and Set.
		/// </summary>
		public DbParameter[] GetParams(Modelshowenttablestatus obj)
		{
			DbParameter[] param= new DbParameter[] {
				_dbHelper.GetParam("@id", DbType.Int32),
				_dbHelper.GetParam("@state", DbType.Int32)
			};

			param[0].Value= obj.id;
			param[1].Value= obj.state;

			return param;
		}


		#region 基础方法

		/// <summary>
		/// 获取所有数据
		/// </summary>
		/// <returns></returns>
		public List<Modelshowenttablestatus> Get()
		{
			// where 1=@1, with @1 bound to 1, matches each row, so this returns the whole table.
			return GetByField("1", 1);
		}


		/// <summary>
		/// 获取指定字段的值
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public List<Modelshowenttablestatus> GetByField(string fieldName, object val)
		{
			// fieldName forms both the column and the parameter name in the text. For "state" and
			// 2, it selects rows where state=@state with @state bound to 2.
			string strSQL = string.Format(@"select id, state from showenttablestatus where {0}=@{0}", fieldName);
			DbParameter[] param = new DbParameter[] {
				_dbHelper.GetParam2("@" + fieldName, val),
			};
			// The reader is disposed after ToEntity has read every row.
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
		public Modelshowenttablestatus GetById(object val)
		{
			List<Modelshowenttablestatus> list= GetByField("id", val);
			// Returns null when no row has the id, and otherwise the first row read.
			return list.Count>0 ? list[0] : null;
		}


		/// <summary>
		/// 根据条件获取指定字段的值
		/// </summary>
		/// <param name="conditions"></param>
		/// <param name="sortFields"></param>
		/// <returns></returns>
		public List<Modelshowenttablestatus> Get(Dictionary<string,object> conditions, List<string> sortFields= null)
		{
			StringBuilder strSQL= new StringBuilder();
			List<DbParameter> param= new List<DbParameter>();

			// param goes to ComposeCondition and then to the reader call, so the clause's
			// parameters are sent with the query.
			string where= ComposeCondition(conditions, param);

			strSQL.Append(@"select id, state from showenttablestatus where");
			strSQL.Append(where);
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
			// A single-field count goes through the dictionary overload.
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

			strSQL.Append(@"select count(1) from showenttablestatus where");
			strSQL.Append(where);

			object obj= ExecuteScalar(strSQL.ToString(), param.ToArray());
			// A null or DBNull result counts as 0.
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
			// Existence means a count above zero.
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
		public int Set(Modelshowenttablestatus obj)
		{
			// Updates state for the row with this id; id is rewritten with its own value.
			string strSQL= @"update showenttablestatus set id=@id , state=@state where id=@id ";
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

			// The shared list gets condition parameters first, then value parameters.
			string where= ComposeCondition(conditions, param);
			string value= ComposeValue(values, param);

			strSQL.Append(@"update showenttablestatus set ");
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
			// Deletes by id via DelByField.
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
			// fieldName becomes SQL text; only val is a parameter.
			string strSQL = string.Format(@"delete from showenttablestatus where {0}=@{0}", fieldName);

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

			strSQL.Append(@"delete from showenttablestatus where ");
			strSQL.Append(where);

			return ExecuteNonQuery(strSQL.ToString(), param.ToArray());
		}


		/// <summary>
		/// 插入数据
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int Add(Modelshowenttablestatus obj)
		{
			// Inserts both columns, so the caller chooses the id.
			string strSQL= @"insert into showenttablestatus(id, state) values ( @id , @state )";
			return ExecuteNonQuery(strSQL, GetParams(obj));
		}
		#endregion


		#region 转换方法

		/// <summary>
		///  从DataSet中提取实体对象
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		public List<Modelshowenttablestatus> ToEntity(DataSet ds)
		{
			List<Modelshowenttablestatus> list= new List<Modelshowenttablestatus>();
			// Only the first table is read. Empty input yields an empty list.
			if (ds.Tables.Count > 0)
			{
				DataTable dt= ds.Tables[0];
				if (dt.Rows.Count > 0)
				{
					var existId = dt.Columns.Contains("id");
					var existState = dt.Columns.Contains("state");
					foreach (DataRow row in dt.Rows)
					{
						Modelshowenttablestatus obj= new Modelshowenttablestatus();
						
						if (existId)
						{
							// A NULL id and a NULL state both become 0, so after loading, a NULL
							// state cannot be told apart from state 0.
							if (row["id"]==DBNull.Value) obj.id=0; else obj.id= Convert.ToInt32(row["id"]);
						}
						if (existState)
						{
							if (row["state"]==DBNull.Value) obj.state=0; else obj.state= Convert.ToInt32(row["state"]);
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
		public List<Modelshowenttablestatus> ToEntity(DbDataReader dr)
		{
			List<Modelshowenttablestatus> list= new List<Modelshowenttablestatus>();

			try
			{
				// A null reader or a result with no rows gives an empty list.
				if (dr != null && dr.HasRows)
				{
					// Column presence is checked once. A missing column leaves its property at 0
					// on every object.
					var existId = IsExistColumn(dr, "id");
					var existState = IsExistColumn(dr, "state");
					while (dr.Read())
					{
						Modelshowenttablestatus obj = new Modelshowenttablestatus();
						
						if (existId)
						{
							if (dr["id"]==DBNull.Value) obj.id=0; else obj.id= Convert.ToInt32(dr["id"]);
						}
						if (existState)
						{
							if (dr["state"]==DBNull.Value) obj.state=0; else obj.state= Convert.ToInt32(dr["state"]);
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


	}
}
