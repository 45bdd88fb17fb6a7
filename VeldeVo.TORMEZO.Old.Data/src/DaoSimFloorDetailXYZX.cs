/*
 * Reads and writes point rows made of an integer ValueID and X, Y, Z coordinates as doubles,
 * mapped to ModelSimFloorDetailXYZX. ValueID is the key for lookup, update and delete. One set of
 * methods targets SimFloor_Detail_XYZ_X. A second set appends an integer to "SimFloor_Detail_XYZ_"
 * to reach a numbered table. Queries bind their value as a parameter and map the first result
 * table through ToEntity. DelByObjID links the point table to the matching SimFloor_Detail_{id}
 * table to delete points by object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using VeldeVo.TORMEZO.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;

namespace VeldeVo.TORMEZO.Old.Data
{
    public class DaoSimFloorDetailXYZX : DaoBasic
    {
       public DaoSimFloorDetailXYZX()
        {
            this._dbHelper = new DbHelper();
        }

       public DaoSimFloorDetailXYZX(DbHelper _helper)
       {
           this._dbHelper = _helper;
       }     

        private static string SafeName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^[A-Za-z0-9_\.\[\]]+$"))
                throw new ArgumentException("Invalid field name: " + name);
            return name;
        }
           
      #region 组合参数

        /// <summary>
        /// The order matches the placeholders in Set and Add: ValueID is typed Int32 and the three
        /// coordinates Double.
        /// </summary>
        public DbParameter[] GetParams(ModelSimFloorDetailXYZX obj)
        {
      		 DbParameter[] pa={		  
		  _dbHelper.GetParam("@ValueID",	 DbType.Int32),
		  _dbHelper.GetParam("@XValue",	 DbType.Double),
		  _dbHelper.GetParam("@YValue",	 DbType.Double),
		  _dbHelper.GetParam("@ZValue",	 DbType.Double)     	};
  	  
			    pa[0].Value=obj.ValueID;
			    pa[1].Value=obj.XValue;
			    pa[2].Value=obj.YValue;
			    pa[3].Value=obj.ZValue;
	  	    return  pa;
        }

        #endregion
        /// <summary>
        ///  查询所有
        /// </summary>
		public List<ModelSimFloorDetailXYZX> GetList()
        {
            // "where 1=@1" with @1 bound to 1 holds for every row, so the whole table comes back.
            return GetByField("1",1);
        }
        /// <summary>
        /// 根据不同的字段查询
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <param name="val">值</param>
        public List<ModelSimFloorDetailXYZX> GetByField(string FieldName, object val)
        {
            // The checked name is used as both column and parameter name, e.g. "XValue" gives
            // "where XValue=@XValue".
            string sql = string.Format("select * from SimFloor_Detail_XYZ_X where {0}=@{0}", SafeName(FieldName));
   		    DbParameter[] pa={
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, sql, pa);
            return ToEntity(ds);
        }


        public ModelSimFloorDetailXYZX GetById(object val)
        {
            // Looks up by ValueID, which is the key here, and returns the first match or null.
            List<ModelSimFloorDetailXYZX> list=GetByField("ValueID",val);
            if (list.Count > 0) return list[0];
            return null;
        }

        public int Set(ModelSimFloorDetailXYZX obj)
        {
            // Finds the row by ValueID and overwrites only the three coordinates.
            string sql = "update SimFloor_Detail_XYZ_X set XValue=@XValue,YValue=@YValue,ZValue=@ZValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        public int Del(string pId)
        {
            return DelByField("ValueID",pId);
        }
        public int DelByField(string FieldName, object val)
        {
            string sql = string.Format("delete from SimFloor_Detail_XYZ_X where {0}=@{0}", SafeName(FieldName));
   		    DbParameter[] pa={
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            return ExecuteNonQuery(sql,pa);
        }
      
       public int Add(ModelSimFloorDetailXYZX obj)
        {
            // This is a positional insert, so the table's columns must be in the order ValueID,
            // XValue, YValue, ZValue.
            string sql = "insert into SimFloor_Detail_XYZ_X values(@ValueID  , @XValue  , @YValue  , @ZValue ) ";
            return ExecuteNonQuery(sql, GetParams(obj));
		}
        public List<ModelSimFloorDetailXYZX> ToEntity(DataSet ds)
        {
            List<ModelSimFloorDetailXYZX> list = new List<ModelSimFloorDetailXYZX>();
	          if (ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                   
                    foreach (DataRow r in table.Rows)
                    {
					ModelSimFloorDetailXYZX obj=new ModelSimFloorDetailXYZX();
					 if (table.Columns.Contains("ValueID"))
                    {
					if (r["ValueID"] == DBNull.Value) obj.ValueID = 0;
					else obj.ValueID = Convert.ToInt32(r["ValueID"]);
                    }
					 if (table.Columns.Contains("XValue"))
                    {
                        obj.XValue = Convert.ToDouble(r["XValue"]);
                    }
					 if (table.Columns.Contains("YValue"))
                    {
                        obj.YValue = Convert.ToDouble(r["YValue"]);
                    }
					 if (table.Columns.Contains("ZValue"))
                    {
                        obj.ZValue = Convert.ToDouble(r["ZValue"]);
                    }
						list.Add(obj);
                    }
                }
            }
            return list;
        }

        #region 数据分组存储

        public List<ModelSimFloorDetailXYZX> GetList(int id, int limitNum, int offsetNum)
        {
            return GetByField("1", 1, id, limitNum, offsetNum);
        }

        public List<ModelSimFloorDetailXYZX> GetByField(string FieldName, object val, int id, int limitNum, int offsetNum)
        {
            // The table number, limit and offset go into the SQL as integers. For example, id 2,
            // limit 10 and offset 20 return up to 10 rows of SimFloor_Detail_XYZ_2 after skipping
            // 20.
            string sql = string.Format("select * from SimFloor_Detail_XYZ_" + id + " where {0}=@{0} limit {1} offset {2}", SafeName(FieldName), limitNum, offsetNum);
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            DataSet ds = ExecuteDataSet(sql, pa);
            return ToEntity(ds);
        }

        public List<ModelSimFloorDetailXYZX> GetList(string FieldName, object val, int id)
        {
            // Unpaged lookup on the numbered table; GetById(val, id) relies on it.
            string sql = string.Format("select * from SimFloor_Detail_XYZ_" + id + " where {0}=@{0}", SafeName(FieldName));
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            DataSet ds = ExecuteDataSet(sql, pa);
            return ToEntity(ds);
        }

        public ModelSimFloorDetailXYZX GetById(object val, int id)
        {
            // Searches the numbered table by ValueID and returns the first match or null.
            List<ModelSimFloorDetailXYZX> list = GetList("ValueID", val, id);
            if (list.Count > 0) return list[0];
            return null;
        }

        public int Set(ModelSimFloorDetailXYZX obj, int id)
        {
            // Applies the same ValueID-keyed coordinate update as Set(obj) to the numbered table.
            string sql = "update SimFloor_Detail_XYZ_" + id + " set XValue=@XValue,YValue=@YValue,ZValue=@ZValue where ValueID=@ValueID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        public int Del(string pId, int id)
        {
            return DelByField("ValueID", pId, id);
        }

        public int DelByField(string FieldName, object val, int id)
        {
            string sql = string.Format("delete from SimFloor_Detail_XYZ_" + id + " where {0}=@{0}", SafeName(FieldName));
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            return ExecuteNonQuery(sql, pa);
        }
      
        public int Add(ModelSimFloorDetailXYZX obj, int id)
        {
            // Positional insert, so the numbered table needs the column order ValueID, XValue,
            // YValue, ZValue.
            string sql = "insert into SimFloor_Detail_XYZ_" + id + " values(@ValueID  , @XValue  , @YValue  , @ZValue ) ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        public int DelByObjID(int objiD, int id)
        {

            // Deletes the points whose valueid belongs to a detail row of the given object whose
            // key lies above 20000 and at most 30000. For example, keys 20001 and 30000 qualify,
            // while 20000 and 30001 do not. The same id picks both the point table and the detail
            // table.
            string sql = string.Format(@"delete from SimFloor_Detail_XYZ_{0} where valueid in 
			(select valueid from SimFloor_Detail_{0} where objID=@objID and (key >20000 and key<=30000 ))",id);
               DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@objID",objiD)
	  	                     }; 
            return ExecuteNonQuery(sql, pa);
        }

        #endregion
    }
}
