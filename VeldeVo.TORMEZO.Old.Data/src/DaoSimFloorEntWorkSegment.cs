/*
 * Maps SimFloorEnt_WorkSegment and its numbered copies SimFloorEnt_WorkSegment_{n} to
 * ModelSimFloorEntWorkSegment objects with ID, ObjID, SubObjID, WorkSegmentID, MD5, Tag and a
 * binary EntInfo. Single-field methods put a SafeName-checked name into the SQL. The dictionary
 * overloads pass their maps to ComposeCondition, ComposeValue and ComposeSort, which collect
 * parameters into one list. Results are mapped from a DbDataReader or from a DataSet by the two
 * ToEntity overloads. The numbered-table methods create, fill and update one table per key, and
 * the cut-entity queries join it to SimFloor_{n} and Components and return an open reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using VeldeVo.TORMEZO.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace VeldeVo.TORMEZO.Old.Data
{
    public class DaoSimFloorEntWorkSegment : DaoBasic
    {
       /// <summary>
       /// Records the base table and its key column in the fields shared with DaoBasic. There is no
       /// parameterless constructor, so a DbHelper must always be supplied.
       /// </summary>
       public DaoSimFloorEntWorkSegment(DbHelper dbHelper)
       {
           this._dbHelper = dbHelper;
           this._tableName = "SimFloorEnt_WorkSegment";
           this._primaryKey = "ID";
       }

        /// <summary>
        /// Allows only letters, digits, underscore, dot and square brackets, because the name is
        /// written into SQL text; it checks both field names and the database alias in the
        /// cut-entity queries, and null or any other character throws ArgumentException.
        /// </summary>
        private static string SafeName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^[A-Za-z0-9_\.\[\]]+$"))
                throw new ArgumentException("Invalid name: " + name);
            return name;
        }

       #region 组合参数

        /// <summary>
        /// The names match the placeholders of every insert and update here. A null SubObjID or MD5
        /// is sent as DBNull so the column stores NULL, and EntInfo is passed as given.
        /// </summary>
        public DbParameter[] GetParams(ModelSimFloorEntWorkSegment obj)
        {
      		 DbParameter[] pa={
		  _dbHelper.GetParam("@ID",	 DbType.Int32),
		  _dbHelper.GetParam("@ObjID",	 DbType.Int32),
		  _dbHelper.GetParam("@SubObjID",	 DbType.String),
		  _dbHelper.GetParam("@WorkSegmentID",	 DbType.Int32),
		  _dbHelper.GetParam("@MD5",	 DbType.String),
		  _dbHelper.GetParam("@Tag",	 DbType.Int32),
		  _dbHelper.GetParam("@EntInfo",	 DbType.Binary)	   	};
			    pa[0].Value=obj.ID;
			    pa[1].Value=obj.ObjID;
			    pa[2].Value=(object)obj.SubObjID ?? DBNull.Value; 
			    pa[3].Value=obj.WorkSegmentID;
			    pa[4].Value=(object)obj.MD5 ?? DBNull.Value; 
			    pa[5].Value=obj.Tag;
			    pa[6].Value=obj.EntInfo;
	  	    return  pa;
        }

        #endregion
        /// <summary>
        ///  查询所有
        /// </summary>
		public List<ModelSimFloorEntWorkSegment> Get()
        {
            // "where 1=@1" with @1 bound to 1 holds for every row, so all rows are returned.
            return GetByField("1",1);
        }
        /// <summary>
        /// 根据不同的字段查询
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        public List<ModelSimFloorEntWorkSegment> GetByField(string fieldName, object val)
        {
            // Lists all seven columns explicitly, so ToEntity finds every one of them.
            string sql = string.Format("select ID, ObjID, SubObjID, WorkSegmentID, MD5, Tag, EntInfo from SimFloorEnt_WorkSegment where {0}=@{0}", SafeName(fieldName));
   		    DbParameter[] pa={
	  	                     _dbHelper.GetParam2("@" + fieldName,val)
	  	                     }; 
            // The reader is disposed only after ToEntity has read it to the end and built the
            // list.
            using (DbDataReader dr = ExecuteDataReader(sql, pa))
            {

                return ToEntity(dr);
            }
        }


        public ModelSimFloorEntWorkSegment GetById(object val)
        {
            List<ModelSimFloorEntWorkSegment> list=GetByField("ID",val);
          // Returns the first row with that ID, or null when none matches.
          return list.Count>0 ? list[0]:null;
        }

        public List<ModelSimFloorEntWorkSegment> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
          StringBuilder sbSql = new StringBuilder();
          List<DbParameter> pas = new List<DbParameter>();
            // ComposeCondition returns the condition text and adds the parameters it refers to
            // into pas, which is then passed to the query.
            var condiSql= ComposeCondition(conditions, pas);
          sbSql.Append("select ID, ObjID, SubObjID, WorkSegmentID, MD5, Tag, EntInfo from SimFloorEnt_WorkSegment where");
          sbSql.Append(condiSql);

            // ComposeSort is appended only when sort fields are given; with null, the database's
            // own row order applies.
            if(sortFields!=null)
            {
                sbSql.Append(ComposeSort(sortFields));
            }
            using (DbDataReader dr = ExecuteDataReader(sbSql.ToString(), pas.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        public int GetCount(string fieldName,object val)
        {
            // Wraps the single field and value in a one-entry dictionary so the same
            // condition-building path is used.
            return GetCount(new Dictionary<string, object> { { fieldName, val } });
        }

        public int GetCount(Dictionary<string,object> conditions)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> pas = new List<DbParameter>();
            var condiSql = ComposeCondition(conditions, pas);

            sbSql.Append("select count(1) from SimFloorEnt_WorkSegment where");
            sbSql.Append(condiSql);
            // count(1) always yields a number; the NULL check only guards against an empty scalar
            // result.
            object maxObj = ExecuteScalar(sbSql.ToString(), pas.ToArray());
            if (maxObj == null || maxObj is DBNull)
            {
                return 0;
            }
            else return Convert.ToInt32(maxObj);
        }

        public bool IsExist(object pId)
        {
            // True when at least one row has this ID, judged by a count rather than by loading the
            // row.
            return GetCount("ID", pId) > 0;
        }

        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        public int Set(ModelSimFloorEntWorkSegment obj)
        {
            // Writes all seven columns of the row whose ID matches, setting ID to the value it
            // already has.
            string sql = "update SimFloorEnt_WorkSegment set ID=@ID , ObjID=@ObjID , SubObjID=@SubObjID , WorkSegmentID=@WorkSegmentID , MD5=@MD5 , Tag=@Tag , EntInfo=@EntInfo where ID=@ID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> pas=new List<DbParameter>();
            // The conditions are composed before the values, so their parameters come first in
            // pas, and both SQL fragments refer to entries in that one list.
            string  condiSql=ComposeCondition(conditions, pas);
            string valueSql = ComposeValue(values, pas);
            sbSql.Append("update SimFloorEnt_WorkSegment set ");
            sbSql.Append(valueSql);
            // Unlike the select and count builders, this inserts a space after "where" itself.
            sbSql.Append(" where "+condiSql);
            return ExecuteNonQuery(sbSql.ToString(), pas.ToArray());
        }

        public int Del(string pId)
        {
            return DelByField("ID",pId);
        }

        public int DelByField(string fieldName, object val)
        {
            string sql = string.Format("delete from SimFloorEnt_WorkSegment where {0}=@{0}", SafeName(fieldName));
   		    DbParameter[] pa={
	  	                     _dbHelper.GetParam2("@" + fieldName,val)
	  	                     }; 
            return ExecuteNonQuery(sql,pa);
        }

        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sbSql = new StringBuilder();
            List<DbParameter> pas = new List<DbParameter>();
            string condiSql = ComposeCondition(conditions, pas);
            // Deletes every row matching all the given conditions.
            sbSql.Append("delete from SimFloorEnt_WorkSegment where ");
            sbSql.Append(condiSql);
            return ExecuteNonQuery(sbSql.ToString(), pas.ToArray());
        }

       public int Add(ModelSimFloorEntWorkSegment obj)
        {
            // Names its columns, so this insert does not depend on the table's column order,
            // unlike Add(obj, tableKey).
            string sql = "insert into SimFloorEnt_WorkSegment(ID, ObjID, SubObjID, WorkSegmentID, MD5, Tag, EntInfo) values ( "
                + "@ID , @ObjID , @SubObjID , @WorkSegmentID , @MD5 , @Tag , @EntInfo )";
            return ExecuteNonQuery(sql, GetParams(obj));
		}
        /// <summary>
        /// Checks which columns are present once per table instead of once per row. Absent columns
        /// leave properties untouched. A NULL integer becomes 0, and a NULL SubObjID or MD5 comes
        /// back from Convert.ToString as an empty string, not null. EntInfo becomes null when NULL
        /// and must otherwise be a byte array.
        /// </summary>
        public List<ModelSimFloorEntWorkSegment> ToEntity(DataSet ds)
        {
            List<ModelSimFloorEntWorkSegment> list = new List<ModelSimFloorEntWorkSegment>();
	          if (ds.Tables.Count > 0)
            {
                DataTable table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                    bool IsExistID=table.Columns.Contains("ID");
                    bool IsExistObjID = table.Columns.Contains("ObjID");
                    bool IsExistSubObjID = table.Columns.Contains("SubObjID");
                    bool IsExistWorkSegmentID = table.Columns.Contains("WorkSegmentID");
                    bool IsExistMD5 = table.Columns.Contains("MD5");
                    bool IsExistTag = table.Columns.Contains("Tag");
                    bool IsExistEntInfo = table.Columns.Contains("EntInfo");
                    foreach (DataRow r in table.Rows)
                    {
					ModelSimFloorEntWorkSegment obj=new ModelSimFloorEntWorkSegment();
					 if (IsExistID)
                    {
					if (r["ID"] == DBNull.Value) obj.ID = 0;
					else obj.ID = Convert.ToInt32(r["ID"]);
                    }
					 if (IsExistObjID)
                    {
					if (r["ObjID"] == DBNull.Value) obj.ObjID = 0;
					else obj.ObjID = Convert.ToInt32(r["ObjID"]);
                    }
					 if (IsExistSubObjID)
                    {
                        obj.SubObjID = Convert.ToString(r["SubObjID"]);
                    }
					 if (IsExistWorkSegmentID)
                    {
					if (r["WorkSegmentID"] == DBNull.Value) obj.WorkSegmentID = 0;
					else obj.WorkSegmentID = Convert.ToInt32(r["WorkSegmentID"]);
                    }
					 if (IsExistMD5)
                    {
                        obj.MD5 = Convert.ToString(r["MD5"]);
                    }
					 if (IsExistTag)
                    {
					if (r["Tag"] == DBNull.Value) obj.Tag = 0;
					else obj.Tag = Convert.ToInt32(r["Tag"]);
                    }
					 if (IsExistEntInfo)
                    {
					if (r["EntInfo"] == DBNull.Value) obj.EntInfo = null;
					else obj.EntInfo = (byte[])r["EntInfo"];
                    }
						list.Add(obj);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// A null reader or one without rows gives an empty list. Otherwise the rows are read
        /// forward to the end with the same rules as the DataSet overload. Disposing the reader is
        /// left to the caller.
        /// </summary>
        public List<ModelSimFloorEntWorkSegment> ToEntity(DbDataReader dr)
        {
            List<ModelSimFloorEntWorkSegment> list = new List<ModelSimFloorEntWorkSegment>();
            try
            {
                if (dr != null && dr.HasRows )
                {
                    bool IsExistID = IsExistColumn(dr, "ID");
                    bool IsExistObjID = IsExistColumn(dr, "ObjID");
                    bool IsExistSubObjID = IsExistColumn(dr, "SubObjID");
                    bool IsExistWorkSegmentID = IsExistColumn(dr, "WorkSegmentID");
                    bool IsExistMD5 = IsExistColumn(dr, "MD5");
                    bool IsExistTag = IsExistColumn(dr, "Tag");
                    bool IsExistEntInfo = IsExistColumn(dr, "EntInfo");
                    while (dr.Read())
                    {
                        ModelSimFloorEntWorkSegment obj = new ModelSimFloorEntWorkSegment();
                        if (IsExistID)
                        {
                            if (dr["ID"] == DBNull.Value) obj.ID = 0;
                            else obj.ID = Convert.ToInt32(dr["ID"]);
                        }
                        if (IsExistObjID)
                        {
                            if (dr["ObjID"] == DBNull.Value) obj.ObjID = 0;
                            else obj.ObjID = Convert.ToInt32(dr["ObjID"]);
                        }
                        if (IsExistSubObjID)
                        {
                            obj.SubObjID = Convert.ToString(dr["SubObjID"]);
                        }
                        if (IsExistWorkSegmentID)
                        {
                            if (dr["WorkSegmentID"] == DBNull.Value) obj.WorkSegmentID = 0;
                            else obj.WorkSegmentID = Convert.ToInt32(dr["WorkSegmentID"]);
                        }
                        if (IsExistMD5)
                        {
                            obj.MD5 = Convert.ToString(dr["MD5"]);
                        }
                        if (IsExistTag)
                        {
                            if (dr["Tag"] == DBNull.Value) obj.Tag = 0;
                            else obj.Tag = Convert.ToInt32(dr["Tag"]);
                        }
                        if (IsExistEntInfo)
                        {
                            if (dr["EntInfo"] == DBNull.Value) obj.EntInfo = null;
                            else obj.EntInfo = (byte[])dr["EntInfo"];
                        }
                        list.Add(obj);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return list;
        }

        #region SimFloorEnt_WorkSegment_X
        public void CreateTable(int tableKey)
        {
            // The ID primary key rejects a second insert with the same ID. Add(obj, tableKey)
            // depends on this column order.
            string sql = "Create table SimFloorEnt_WorkSegment_" + tableKey + "(ID int primary key,ObjID int,SubObjID text,"
                + "WorkSegmentID int, MD5 text, Tag int,EntInfo Blob);";
            ExecuteNonQuery(sql, null);
        }

        public List<ModelSimFloorEntWorkSegment> GetAllItem(int tableKey)
        {
            // Selects only four columns, so ToEntity leaves SubObjID, Tag and EntInfo unset on the
            // returned objects.
            string cmdText = string.Format("select ID,ObjID,WorkSegmentID,MD5 from SimFloorEnt_WorkSegment_{0}", tableKey);
            DataSet ds = ExecuteDataSet(cmdText, null);
            return ToEntity(ds);
        }

        public int Add(ModelSimFloorEntWorkSegment obj, int tableKey)
        {
            // This is a positional insert, so it depends on the column order set by CreateTable.
            string sql = string.Format("insert into SimFloorEnt_WorkSegment_{0} values(@ID  , @ObjID  , @SubObjID  , @WorkSegmentID  , @MD5  , @Tag  , @EntInfo ) ", tableKey);
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        public int UpdateData(ModelSimFloorEntWorkSegment obj, int tableKey)
        {
            // Matches on the pair ObjID and WorkSegmentID rather than on ID and rewrites MD5, Tag
            // and EntInfo. Every row sharing that pair is updated.
            string sql = string.Format("update SimFloorEnt_WorkSegment_{0} set MD5=@MD5,Tag=@Tag,EntInfo=@EntInfo where ObjID=@ObjID and WorkSegmentID=@WorkSegmentID ", tableKey);
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        #endregion

        /// <summary>
        /// 获取构件造型数据同时查询日期
        /// </summary>
        public DbDataReader GetAllCutEntByFloorId(DbConnection conn, int floorId, string proGuid,string aliasName)
        {
            // floorId selects both SimFloorEnt_WorkSegment_{floorId} and SimFloor_{floorId}.
            // aliasName, checked by SafeName, is the prefix under which ComponentEntityRel must be
            // reachable on the given connection. Rows are kept only when both dates come after the
            // cutoff date in the filter.
            string cmdText = string.Format(@"select sfe.ObjID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo,cer.StartDate, cer.FinishDate 
                    from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                    inner join Components com on com.[ID] = sf.ComID 
                    inner join {1}.ComponentEntityRel cer on sf.ObjID=cer.ObjID 
                    where sf.ProGuid=@ProGuid and Date(cer.StartDate)>date('1970-01-01') and Date(cer.FinishDate)>date('1970-01-01')", floorId, SafeName(aliasName));
            DbParameter[] pa = { 
	  	                     _dbHelper.GetParam2("@ProGuid",proGuid)
	  	                     }; 
            // Returns a reader that is still open on the caller's connection, so the caller must
            // keep that connection open, read the rows and dispose the reader.
            return _dbHelper.ExecuteReader(conn, CommandType.Text, cmdText, pa);
        }

        public DbDataReader GetAllCutEntByFloorId(DbConnection conn, int floorId, string proGuid)
        {
            // SubObjID is returned under the column name ObjID, next to WorkSegmentID. This
            // variant has no ComponentEntityRel join and no date filter.
            string cmdText = string.Format(@"select sfe.SubObjID as ObjID,sfe.WorkSegmentID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo 
                        from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                        inner join Components com on com.ID = sf.ComID 
                        where sf.ProGuid=@ProGuid", floorId);
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@ProGuid",proGuid)
	  	                     }; 
            return _dbHelper.ExecuteReader(conn, CommandType.Text, cmdText, pa);
        }

        public int GetAllCutEntCountByFloorId(int floorId, string proGuid)
        {
            // count(sfe.SubObjID) skips rows whose SubObjID is NULL, so it can be lower than the
            // number of rows the matching reader query returns.
            string cmdText = string.Format(@"select count(sfe.SubObjID)
                        from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                        inner join Components com on com.[ID] = sf.ComID 
                        where sf.ProGuid=@ProGuid", floorId);
            DbParameter[] pa = {
	  	                     _dbHelper.GetParam2("@ProGuid",proGuid)
	  	                     }; 
            object count = ExecuteScalar(cmdText, pa);
            // A count query always returns a number, so the conversion receives a value even when
            // nothing matches.
            return Convert.ToInt32(count);
        }
        /// <summary>
        /// 根据日期查询造型数据
        /// </summary>
        public DbDataReader GetDateCutEntByFloorId(DbConnection conn,string curdate, int floorId, string proGuid, string aliasName)
        {
            // Adds cer.StartDate<=@StartDate to the dated query, keeping only elements whose start
            // date is on or before curdate. curdate is bound as text, so its format must compare
            // correctly with the stored dates.
            string cmdText = string.Format(@"select sfe.ObjID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo,cer.StartDate, cer.FinishDate 
                    from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                    inner join Components com on com.[ID] = sf.ComID 
                    inner join {1}.ComponentEntityRel cer on sf.ObjID=cer.ObjID 
                    where sf.ProGuid=@ProGuid and cer.StartDate<=@StartDate and Date(cer.StartDate)>date('1970-01-01') and Date(cer.FinishDate)>date('1970-01-01')", floorId, SafeName(aliasName));
            DbParameter[] pa = { 
	  	                     _dbHelper.GetParam2("@ProGuid",proGuid),
                             _dbHelper.GetParam2("@StartDate",curdate)
	  	                     }; 
            return _dbHelper.ExecuteReader(conn, CommandType.Text, cmdText, pa);
        }
    }
}
