/*
 * Reads and writes rows of X, Y and Z values keyed by ValueID, either in the fixed table
 * SimFloor_Detail_XYZ_X or in a numbered table SimFloor_Detail_XYZ_{id} picked per call. Every
 * query funnels its rows through ToEntity, and every insert or update binds its values through
 * GetParams. Field lookups pass the column name into the SQL text and the value as a parameter
 * named after that column. GetList without a filter reuses GetByField with the pseudo-column "1",
 * so one query path serves both filtered and unfiltered reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
	public class DaoSimFloorDetailXYZX : DaoBasic
	{
		#region 对象
		public DaoSimFloorDetailXYZX()
		{
			_dbHelper = new DbHelper();
		}
		public DaoSimFloorDetailXYZX(DbHelper _helper)
		{
			_dbHelper = _helper;
		}
		#endregion

		#region 参数组装
		//参数组装

		public System.Data.Common.DbParameter[] GetParams(ModelSimFloorDetailXYZX obj){

			// The order here is fixed: the value assignments below write by index 0 to 3, so
			// adding or reordering a parameter means changing both lists together.
			System.Data.Common.DbParameter[] prams = {
			 _dbHelper.GetParam("@ValueID",System.Data.DbType.Int32),
			 _dbHelper.GetParam("@XValue",System.Data.DbType.Double),
			 _dbHelper.GetParam("@YValue",System.Data.DbType.Double),
			 _dbHelper.GetParam("@ZValue",System.Data.DbType.Double)        
			};
			prams[0].Value = obj.ValueID;
			prams[1].Value = obj.XValue;
			prams[2].Value = obj.YValue;
			prams[3].Value = obj.ZValue;
			return prams;
		}
		#endregion

		#region 对象方法
		/// <summary>
		/// 获取
		/// </summary>
		/// <returns></returns>
		public List<ModelSimFloorDetailXYZX> GetList(){
			// With FieldName "1" the query becomes "where 1=@1" with @1 bound to 1, which is true
			// for every row, so all rows of the table are returned.
			return GetByField("1",1);
		}
		/// <summary>
		/// 获取
		/// </summary>
		/// <param name="FieldName">字段名</param>
		/// <param name="val">值</param>
		/// <returns></returns>
		public List<ModelSimFloorDetailXYZX> GetByField(string FieldName, object val){
			// The column name goes into the SQL text while its value is bound as a parameter of
			// the same name, e.g. "ValueID" gives "where ValueID=@ValueID".
			string cmdText = string.Format("select * from SimFloor_Detail_XYZ_X where {0}=@{0}",FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
            System.Data.DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, cmdText,parms);        
            return ToEntity(ds);
		}

		/// <summary>
		/// 根据ID获取记录
		/// </summary>
		/// <param name="val">值</param>
		/// <returns></returns>
		public ModelSimFloorDetailXYZX GetById(object val){
			// Only the first match is returned, and null is returned when no row has that ValueID.
			List<ModelSimFloorDetailXYZX> ls = GetByField("ValueID",val);
			if( ls.Count>0 ) return ls[0];
			return null;
		}


		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int Set(ModelSimFloorDetailXYZX obj){
			// ValueID is used only to find the row and is never changed; the return value is the
			// count from ExecuteNonQuery.
			var cmdText = "update SimFloor_Detail_XYZ_X set XValue=@XValue,YValue=@YValue,ZValue=@ZValue where ValueID=@ValueID ";
			return ExecuteNonQuery(cmdText,GetParams(obj));
		}
		/// <summary>
		/// 根据ID删除
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public int Del(string pId){
			return DelByField("ValueID",pId);
		}
		/// <summary>
		/// 根据字段删除
		/// </summary>
		/// <param name="FieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public int DelByField(string FieldName, object val){
			string cmdText = string.Format("delete from SimFloor_Detail_XYZ_X where {0}=@{0}",FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
			return ExecuteNonQuery(cmdText,parms);
		}

		/// <summary>
		/// 添加
		/// </summary>
		/// <returns></returns>
		public int Add(ModelSimFloorDetailXYZX obj){
			// The insert has no column list, so the four values bind by position to the table's
			// column order: ValueID, XValue, YValue, ZValue.
			var cmdText = "insert into SimFloor_Detail_XYZ_X values(@ValueID  , @XValue  , @YValue  , @ZValue ) ";
			return  ExecuteNonQuery(cmdText,GetParams(obj));
		}


		/// <summary>
		/// 通过DataSet转为模型列表
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		public List<ModelSimFloorDetailXYZX> ToEntity(System.Data.DataSet ds){
			// Returns an empty list, never null, when the set has no tables or the first table has
			// no rows; only the first table is read.
			List<ModelSimFloorDetailXYZX> ls = new List<ModelSimFloorDetailXYZX>();
            if ( ds.Tables.Count>0 )
            {
                System.Data.DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach(System.Data.DataRow dr in dt.Rows)
					{
						ModelSimFloorDetailXYZX o = new ModelSimFloorDetailXYZX();
						// Each column is read only if the result contains it, so a partial select
						// leaves the missing properties at their defaults; a null ValueID becomes
						// 0.
						if(dt.Columns.Contains("ValueID")){
							if(dr["ValueID"]==DBNull.Value) o.ValueID = 0;
							else o.ValueID = Convert.ToInt32(dr["ValueID"]); ;
						}
						if(dt.Columns.Contains("XValue")){
							o.XValue = Convert.ToDouble(dr["XValue"]);
						}
						if(dt.Columns.Contains("YValue")){
							o.YValue = Convert.ToDouble(dr["YValue"]);
						}
						if(dt.Columns.Contains("ZValue")){
							o.ZValue = Convert.ToDouble(dr["ZValue"]);
						}
						ls.Add(o);
					}
                }
            }
            return ls;
		}
		
		public List<ModelSimFloorDetailXYZX> GetList(int id,int limitNum,int offsetNum){
			// Same "1=@1" pattern as GetList, but against the numbered table and paged.
			return GetByField("1",1,id,limitNum,offsetNum);
		}
		
		public List<ModelSimFloorDetailXYZX> GetByField(string FieldName, object val,int id,int limitNum,int offsetNum){
			// For id 7, limit 100 and offset 200 this reads SimFloor_Detail_XYZ_7 and returns rows
			// 201 to 300 of the matches; without an order by, which rows those are is up to the
			// database.
			string cmdText = string.Format("select * from SimFloor_Detail_XYZ_"+id.ToString()+" where {0}=@{0} limit "+limitNum+" offset "+offsetNum, FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
			// This and the other numbered-table reads go through the inherited ExecuteDataSet
			// rather than _dbHelper.ExecuteDataSet as GetByField does.
			System.Data.DataSet ds = ExecuteDataSet(cmdText, parms);
			return ToEntity(ds);
		}
		
		public List<ModelSimFloorDetailXYZX> GetList(string FieldName, object val,int id){
			// Unpaged counterpart of the paged GetByField, returning every matching row of the
			// numbered table.
			string cmdText = string.Format("select * from SimFloor_Detail_XYZ_"+id.ToString()+" where {0}=@{0}",FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
			System.Data.DataSet ds = ExecuteDataSet(cmdText, parms);
			return ToEntity(ds);
		}
		
		public ModelSimFloorDetailXYZX GetById(object val,int id){
			List<ModelSimFloorDetailXYZX> ls = GetList("ValueID",val,id);
			if( ls.Count>0 ) return ls[0];
			return null;
		}
		
		public int Set(ModelSimFloorDetailXYZX obj,int id){
			// The table suffix comes from id, while the row is still matched by obj.ValueID
			// through GetParams.
			var cmdText = "update SimFloor_Detail_XYZ_"+id.ToString()+" set XValue=@XValue,YValue=@YValue,ZValue=@ZValue where ValueID=@ValueID ";
			return ExecuteNonQuery(cmdText,GetParams(obj));
		}
		
		public int Del(string pId,int id){
			return DelByField("ValueID",pId,id);
		}
		
		public int DelByField(string FieldName, object val,int id){
			string cmdText = string.Format("delete from SimFloor_Detail_XYZ_"+id+" where {0}=@{0}",FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
			return ExecuteNonQuery(cmdText,parms);
		}
		
		public int Add(ModelSimFloorDetailXYZX obj,int id){
			// Positional insert into the numbered table, with the same column order as Add without
			// id.
			var cmdText = "insert into SimFloor_Detail_XYZ_"+id.ToString()+" values(@ValueID  , @XValue  , @YValue  , @ZValue ) ";
			return  ExecuteNonQuery(cmdText,GetParams(obj));
		}
		
		public int DelByObjID(int objiD,int id){
			// Deletes the XYZ rows of table {id} whose valueid belongs to objID in
			// SimFloor_Detail_{id} with key above 20000 and at most 30000; key 20001 and 30000
			// qualify, 20000 does not. Both table names share the same id.
			var cmdText = string.Format(@"delete from SimFloor_Detail_XYZ_{0} where valueid in 
			(select valueid from SimFloor_Detail_{0} where objID=@objID and (key >20000 and key<=30000 ))",id);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@objID",objiD)};
			return  ExecuteNonQuery(cmdText,parms);
		}
		#endregion
	}
	
}
