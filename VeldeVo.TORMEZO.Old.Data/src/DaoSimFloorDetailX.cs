/*
 * Reads and writes rows of four integers (ID, ObjID, Key, ValueID) as ModelSimFloorDetailX
 * objects. One set of methods works on the table SimFloor_Detail_X. A second set takes an integer
 * and appends it to "SimFloor_Detail_" to reach one numbered table. Row-returning queries bind
 * their value as a parameter and map the first result table through ToEntity, and inserts and
 * updates take their values from GetParams. Any field name written into SQL text first passes
 * SafeName.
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
    public class DaoSimFloorDetailX : DaoBasic
    {
       public DaoSimFloorDetailX()
        {
            this._dbHelper = new DbHelper();
        }

       /// <summary>
       /// Uses a DbHelper supplied by the caller instead of creating a new one, so several objects
       /// can work through the same helper.
       /// </summary>
       public DaoSimFloorDetailX(DbHelper _helper)
       {
           this._dbHelper = _helper;
       }     

        /// <summary>
        /// Accepts only letters, digits, underscore, dot and square brackets, because the name goes
        /// into the SQL text and also into the parameter name; null or any other character throws
        /// ArgumentException. For example, "ObjID" and "[Key]" pass, while "ObjID;" throws.
        /// </summary>
        private static string SafeName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^[A-Za-z0-9_\.\[\]]+$"))
                throw new ArgumentException("Invalid field name: " + name);
            return name;
        }
           
      #region 组合参数

        /// <summary>
        /// The names and order match the placeholders used by Set and Add, and all four values are
        /// typed Int32.
        /// </summary>
        public DbParameter[] GetParams(ModelSimFloorDetailX obj)
        {
      		 DbParameter[] pa={
		  _dbHelper.GetParam("@ID",	 DbType.Int32),
		  _dbHelper.GetParam("@ObjID",	 DbType.Int32),
		  _dbHelper.GetParam("@Key",	 DbType.Int32),
		  _dbHelper.GetParam("@ValueID",	 DbType.Int32)	   	};
			    pa[0].Value=obj.ID;
			    pa[1].Value=obj.ObjID;
			    pa[2].Value=obj.Key;
			    pa[3].Value=obj.ValueID;
	  	    return  pa;
        }

        #endregion
        /// <summary>
        ///  查询所有
        /// </summary>
		public List<ModelSimFloorDetailX> GetList()
        {
            // The field "1" with value 1 builds "where 1=@1" with @1 bound to 1, a condition that
            // holds for every row, so the whole table is returned.
            return GetByField("1",1);
        }
        /// <summary>
        /// 根据不同的字段查询
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <param name="val">值</param>
        public List<ModelSimFloorDetailX> GetByField(string FieldName, object val)
        {
            // The checked name serves as both column and parameter name, so FieldName "ObjID"
            // gives "where ObjID=@ObjID".
            string sql = string.Format("select * from SimFloor_Detail_X where {0}=@{0}", SafeName(FieldName));
   		    DbParameter[] pa={
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, sql, pa);
            return ToEntity(ds);
        }


        /// <summary>
        /// Returns the first match, or null when no row has that ID; any further rows with the same
        /// ID are ignored.
        /// </summary>
        public ModelSimFloorDetailX GetById(object val)
        {
            List<ModelSimFloorDetailX> list=GetByField("ID",val);
            if (list.Count > 0) return list[0];
            return null;
        }

        public int Set(ModelSimFloorDetailX obj)
        {
            // Finds the row by ID and overwrites the other three columns. GetParams supplies all
            // four values, including the ID used in the where clause.
            string sql = "update SimFloor_Detail_X set ObjID=@ObjID,Key=@Key,ValueID=@ValueID where ID=@ID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        public int Del(string pId)
        {
            return DelByField("ID",pId);
        }
        public int DelByField(string FieldName, object val)
        {
            string sql = string.Format("delete from SimFloor_Detail_X where {0}=@{0}", SafeName(FieldName));
   		    DbParameter[] pa={
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            return ExecuteNonQuery(sql,pa);
        }
      
       public int Add(ModelSimFloorDetailX obj)
        {
            // No column list is given, so the table's columns must be in the order ID, ObjID, Key,
            // ValueID.
            string sql = "insert into SimFloor_Detail_X values(@ID  , @ObjID  , @Key  , @ValueID ) ";
            return ExecuteNonQuery(sql, GetParams(obj));
		}
        /// <summary>
        /// Reads only the first table of the DataSet, and returns an empty list when there is no
        /// table or no row. A column absent from the result leaves that property untouched, and a
        /// NULL value becomes 0.
        /// </summary>
        public List<ModelSimFloorDetailX> ToEntity(DataSet ds)
        {
            List<ModelSimFloorDetailX> list = new List<ModelSimFloorDetailX>();
	          if (ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                   
                    foreach (DataRow r in table.Rows)
                    {
					ModelSimFloorDetailX obj=new ModelSimFloorDetailX();
					 if (table.Columns.Contains("ID"))
                    {
					if (r["ID"] == DBNull.Value) obj.ID = 0;
					else obj.ID = Convert.ToInt32(r["ID"]);
                    }
					 if (table.Columns.Contains("ObjID"))
                    {
					if (r["ObjID"] == DBNull.Value) obj.ObjID = 0;
					else obj.ObjID = Convert.ToInt32(r["ObjID"]);
                    }
					 if (table.Columns.Contains("Key"))
                    {
					if (r["Key"] == DBNull.Value) obj.Key = 0;
					else obj.Key = Convert.ToInt32(r["Key"]);
                    }
					 if (table.Columns.Contains("ValueID"))
                    {
					if (r["ValueID"] == DBNull.Value) obj.ValueID = 0;
					else obj.ValueID = Convert.ToInt32(r["ValueID"]);
                    }
						list.Add(obj);
                    }
                }
            }
            return list;
        }

        #region 数据分组存储

        public List<ModelSimFloorDetailX> GetList(int id, int limitNum, int offsetNum)
        {
            return GetByField("1", 1, id, limitNum, offsetNum);
        }

        public List<ModelSimFloorDetailX> GetByField(string FieldName, object val, int id, int limitNum, int offsetNum)
        {
            // The table number, limit and offset are integers written directly into the SQL; only
            // the field value is bound. For example, id 3, limit 50 and offset 100 return at most
            // 50 rows of SimFloor_Detail_3, skipping the first 100 in the order the database
            // yields them.
            string sql = string.Format("select * from SimFloor_Detail_" + id + " where {0}=@{0} Limit {1} Offset {2}", SafeName(FieldName), limitNum, offsetNum);
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            DataSet ds = ExecuteDataSet(sql, pa);
            return ToEntity(ds);
        }

        public List<ModelSimFloorDetailX> GetList(string fieldName, object val, int id)
        {
            // Same lookup as the paged overload, but it returns every matching row of the numbered
            // table.
            string sql = string.Format("select * from SimFloor_Detail_" + id + " where {0}=@{0}", SafeName(fieldName));
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@" + fieldName,val)
	  	                     }; 
            DataSet ds = ExecuteDataSet(sql, pa);
            return ToEntity(ds);
        }

        public int Set(ModelSimFloorDetailX obj, int id)
        {
            // Applies the same ID-keyed update as Set(obj) to the numbered table.
            string sql = "update SimFloor_Detail_" + id + " set ObjID=@ObjID,Key=@Key,ValueID=@ValueID where ID=@ID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        public int Del(string pId, int id)
        {
            return DelByField("ID", pId, id);
        }

        public int DelByField(string FieldName, object val, int id)
        {
            string sql = string.Format("delete from SimFloor_Detail_" + id + " where {0}=@{0}", SafeName(FieldName));
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@" + FieldName,val)
	  	                     }; 
            return ExecuteNonQuery(sql, pa);
        }
      
        public int Add(ModelSimFloorDetailX obj, int id)
        {
            // This is a positional insert like Add(obj), so the numbered table needs the same
            // column order.
            string sql = "insert into SimFloor_Detail_" + id + " values(@ID  , @ObjID  , @Key  , @ValueID ) ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        public int GetMaxNum(string fieldName, int tableKey)
        {
            // Works on any column that passes SafeName, not only ID.
            string sql = string.Format("select max({0}) from SimFloor_Detail_" + tableKey, SafeName(fieldName));
            object maxObj = ExecuteScalar(sql, new DbParameter[] { });
            // max() over an empty table yields NULL, which arrives as DBNull and is returned as 0.
            // Otherwise the largest value is returned: stored values 4, 9 and 7 give 9.
            if (maxObj == null || maxObj is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(maxObj);
            }
        }

        /// <summary>
        /// 获取轴线网信息
        /// </summary>
        /// <param name="tableKey"></param>
        public List<ModelSimFloorDetailX> GetAxisNetwork(int tableKey)
        {
            // Joins each detail row to the object row with the same objid in SimFloor_{tableKey}
            // and keeps those whose comid is below zero. Only Detail columns are selected, so
            // ToEntity maps them as usual.
            string sql = string.Format(@"Select Detail.* from SimFloor_{0} Obj inner join SimFloor_Detail_{0} Detail
                                        on Obj.objid = Detail.objid Where Obj.comid < 0", tableKey);
            DataSet ds = ExecuteDataSet(sql, new DbParameter[] {});
            return ToEntity(ds);

        }

        public void EmptyData(int tableKey)
        {
            // Deletes every row of the numbered table but keeps the table, and the result of
            // ExecuteNonQuery is discarded.
            string sql = string.Format(@"delete from SimFloor_Detail_{0} ",tableKey);
            ExecuteNonQuery(sql, new DbParameter[]{});
        }

        #endregion
    }
}
