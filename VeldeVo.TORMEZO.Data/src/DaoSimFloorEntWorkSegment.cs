/*
 * Stores work-segment entity records (ID, ObjID, SubObjID, WorkSegmentID, MD5, Tag and a binary
 * EntInfo) in SimFloorEnt_WorkSegment or in per-floor tables SimFloorEnt_WorkSegment_{key} that
 * CreateTable builds. Writes bind their values through GetParams, and data-set reads map their
 * rows through ToEntity. The per-floor tables are also joined to SimFloor_{key}, Components and
 * ComponentEntityRel to stream the entities of one floor and project. Those join queries return
 * open readers on a connection the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;


namespace VeldeVo.TORMEZO.Data
{
	public class DaoSimFloorEntWorkSegment : DaoBasic
	{
		#region 对象
        public DaoSimFloorEntWorkSegment()
		{
			_dbHelper = new DbHelper();
		}
        public DaoSimFloorEntWorkSegment(DbHelper _helper)
		{
			_dbHelper = _helper;
		}
		#endregion

		#region 参数组装
		//参数组装

        public System.Data.Common.DbParameter[] GetParams(ModelSimFloorEntWorkSegment obj){

			System.Data.Common.DbParameter[] prams = {
			 _dbHelper.GetParam("@ID",System.Data.DbType.Int32),
			 _dbHelper.GetParam("@ObjID",System.Data.DbType.Int32),
			 _dbHelper.GetParam("@SubObjID",System.Data.DbType.String),
             _dbHelper.GetParam("@WorkSegmentID",System.Data.DbType.Int32),
			 _dbHelper.GetParam("@MD5",System.Data.DbType.String),
			 _dbHelper.GetParam("@Tag",System.Data.DbType.Int32),
			 _dbHelper.GetParam("@EntInfo",System.Data.DbType.Binary)        
			};
			// Values are written by index, so they must stay in the same order as the parameter
			// list above.
			prams[0].Value = obj.ID;
			prams[1].Value = obj.ObjID;
			// A null SubObjID or MD5 is sent as DBNull so the column is stored as null.
			prams[2].Value = (object)obj.SubObjID??DBNull.Value;
            prams[3].Value = obj.WorkSegmentID;
            prams[4].Value = (object)obj.MD5 ?? DBNull.Value;
            prams[5].Value = obj.Tag;
            prams[6].Value = obj.EntInfo;
			return prams;
		}
		#endregion

		#region 对象方法
		/// <summary>
		/// 获取
		/// </summary>
		/// <returns></returns>
        public List<ModelSimFloorEntWorkSegment> GetList(){
			// "1=@1" with @1 bound to 1 matches every row, giving an unfiltered read through
			// GetByField.
			return GetByField("1",1);
		}
		/// <summary>
		/// 获取
		/// </summary>
		/// <param name="FieldName">字段名</param>
		/// <param name="val">值</param>
		/// <returns></returns>
        public List<ModelSimFloorEntWorkSegment> GetByField(string FieldName, object val){
			string cmdText = string.Format("select * from SimFloorEnt_WorkSegment where {0}=@{0}",FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
            System.Data.DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, cmdText,parms);        
            return ToEntity(ds);
		}

		/// <summary>
		/// 根据ID获取记录
		/// </summary>
		/// <param name="val">值</param>
		/// <returns></returns>
        public ModelSimFloorEntWorkSegment GetById(object val){
            List<ModelSimFloorEntWorkSegment> ls = GetByField("ID",val);
			if( ls.Count>0 ) return ls[0];
			return null;
		}


		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
        public int Set(ModelSimFloorEntWorkSegment obj)
        {
			var cmdText = "update SimFloorEnt_WorkSegment set ObjID=@ObjID,SubObjID=@SubObjID,WorkSegmentID=@WorkSegmentID,MD5=@MD5,Tag=@Tag,EntInfo=@EntInfo where ID=@ID ";
			return ExecuteNonQuery(cmdText,GetParams(obj));
		}
       
		/// <summary>
		/// 根据ID删除
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		public int Del(string pId){
			return DelByField("ID",pId);
		}
		/// <summary>
		/// 根据字段删除
		/// </summary>
		/// <param name="FieldName"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		public int DelByField(string FieldName,object val){
			string cmdText = string.Format("delete from SimFloorEnt_WorkSegment where {0}=@{0}",FieldName);
			System.Data.Common.DbParameter[] parms={_dbHelper.GetParam2("@"+FieldName, val)};
			return ExecuteNonQuery(cmdText,parms);
		}

		/// <summary>
		/// 添加
		/// </summary>
		/// <returns></returns>
        public int Add(ModelSimFloorEntWorkSegment obj)
        {
			// The insert has no column list, so the seven values bind by position to the table's
			// column order as laid out in CreateTable.
			var cmdText = "insert into SimFloorEnt_WorkSegment values(@ID  , @ObjID  , @SubObjID  , @WorkSegmentID  , @MD5  , @Tag  , @EntInfo ) ";
			return  ExecuteNonQuery(cmdText,GetParams(obj));
		}


		/// <summary>
		/// 通过DataSet转为模型列表
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
        public List<ModelSimFloorEntWorkSegment> ToEntity(System.Data.DataSet ds){
            List<ModelSimFloorEntWorkSegment> ls = new List<ModelSimFloorEntWorkSegment>();
            if ( ds.Tables.Count>0 )
            {
                System.Data.DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach(System.Data.DataRow dr in dt.Rows)
					{
                        ModelSimFloorEntWorkSegment o = new ModelSimFloorEntWorkSegment();
						// Every field is set only when its column is present; nullable integer
						// columns become 0 and a null EntInfo becomes null, while SubObjID and MD5
						// come through Convert.ToString.
						if(dt.Columns.Contains("ID")){
							if(dr["ID"]==DBNull.Value) o.ID = 0;
							else o.ID = Convert.ToInt32(dr["ID"]); ;
						}
						if(dt.Columns.Contains("ObjID")){
							if(dr["ObjID"]==DBNull.Value) o.ObjID = 0;
							else o.ObjID = Convert.ToInt32(dr["ObjID"]); ;
						}
						if(dt.Columns.Contains("SubObjID")){
							o.SubObjID = Convert.ToString(dr["SubObjID"]);
						}
						if(dt.Columns.Contains("WorkSegmentID")){
							if(dr["WorkSegmentID"]==DBNull.Value) o.WorkSegmentID = 0;
							else o.WorkSegmentID = Convert.ToInt32(dr["WorkSegmentID"]); ;
						}
						if(dt.Columns.Contains("MD5")){
							o.MD5 = Convert.ToString(dr["MD5"]);
						}
						if(dt.Columns.Contains("Tag")){
							if(dr["Tag"]==DBNull.Value) o.Tag = 0;
							else o.Tag = Convert.ToInt32(dr["Tag"]); ;
						}
						if(dt.Columns.Contains("EntInfo")){
							if(dr["EntInfo"]==DBNull.Value) o.EntInfo = null;
							else o.EntInfo = (byte[])dr["EntInfo"]; ;
						}
						ls.Add(o);
					}
                }
            }
            return ls;
		}
		
        public void CreateTable(int tableKey)
        {
            // tableKey is appended to the table name, e.g. key 5 creates
            // SimFloorEnt_WorkSegment_5, the table that the tableKey and floorId methods below
            // read and write.
            string sql = "Create table SimFloorEnt_WorkSegment_" + tableKey + "(ID int primary key,ObjID int,SubObjID text,WorkSegmentID int, MD5 text, Tag int,EntInfo Blob);";
           
            ExecuteNonQuery(sql, null);
        }

        public List<ModelSimFloorEntWorkSegment> GetAllItem(int tableKey)
        {
            // Only four columns are selected, so ToEntity leaves SubObjID and EntInfo null and Tag
            // 0 in each returned item.
            string sql = string.Format("select ID,ObjID,WorkSegmentID,MD5 from SimFloorEnt_WorkSegment_{0}",tableKey);
            System.Data.DataSet ds = ExecuteDataSet(sql,null);
            return ToEntity(ds);
        }

        public int Add(ModelSimFloorEntWorkSegment obj,int tableKey)
        {
            // Positional insert into the per-key table; its columns come from CreateTable in the
            // same order as GetParams.
            var cmdText = @"insert into SimFloorEnt_WorkSegment_" + tableKey + " values(@ID  , @ObjID  , @SubObjID  , @WorkSegmentID  , @MD5  , @Tag  , @EntInfo ) ";
            return ExecuteNonQuery(cmdText, GetParams(obj));
        }

        public int UpdateData(ModelSimFloorEntWorkSegment obj, int tableKey)
        {
            // Rows are matched by ObjID and WorkSegmentID, not by ID, and every row with that pair
            // gets the new MD5, Tag and EntInfo; the other values from GetParams take no part.
            var cmdText = string.Format("update SimFloorEnt_WorkSegment_{0} set MD5=@MD5,Tag=@Tag,EntInfo=@EntInfo where ObjID=@ObjID and WorkSegmentID=@WorkSegmentID ",tableKey);
            return ExecuteNonQuery(cmdText, GetParams(obj));
        }

        /// <summary>
        /// 查询指定楼层的构件附加信息
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="floorId"></param>
        /// <param name="proGuid"></param>
        /// <param name="aliasName"></param>
        /// <returns></returns>
        public DbDataReader GetAllCutEntByFloorId(DbConnection conn, int floorId, string proGuid,string aliasName)
        {
            // floorId chooses both per-floor tables and aliasName qualifies ComponentEntityRel.
            // Rows are kept only when both dates fall after 1970-01-01; a date that Date() cannot
            // parse yields null and also drops the row.
            string sql = String.Format(@"select sfe.ObjID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo,cer.StartDate, cer.FinishDate 
                    from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                    inner join Components com on com.[ID] = sf.ComID 
                    inner join {1}.ComponentEntityRel cer on sf.ObjID=cer.ObjID 
                    where sf.ProGuid=@ProGuid and Date(cer.StartDate)>date('1970-01-01') and Date(cer.FinishDate)>date('1970-01-01')", floorId,aliasName);

             DbParameter[] parms={ _dbHelper.GetParam2("@ProGuid", proGuid)};
             // The reader depends on the caller's open connection, so the caller must finish and
             // close it while conn is still open.
             return _dbHelper.ExecuteReader(conn, CommandType.Text, sql, parms);

        }

        public DbDataReader GetAllCutEntByFloorId(DbConnection conn, int floorId, string proGuid)
        {
            // SubObjID is returned under the name ObjID, so readers of this result see the
            // sub-object id in that column. Unlike the overload with aliasName, there is no
            // ComponentEntityRel join and no date filter.
            string sql = String.Format(@"select sfe.SubObjID as ObjID,sfe.WorkSegmentID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo 
                        from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                        inner join Components com on com.ID = sf.ComID 
                        where sf.ProGuid=@ProGuid", floorId);

            DbParameter[] parms = { _dbHelper.GetParam2("@ProGuid", proGuid) };
            return _dbHelper.ExecuteReader(conn, CommandType.Text, sql, parms);
        }

        public int GetAllCutEntCountByFloorId(int floorId, string proGuid)
        {
            // count(sfe.SubObjID) skips rows whose SubObjID is null, so the result can be lower
            // than the number of rows the matching reader returns.
            string sql = String.Format(@"select count(sfe.SubObjID)
                        from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                        inner join Components com on com.[ID] = sf.ComID 
                        where sf.ProGuid=@ProGuid", floorId);

            DbParameter[] parms = { _dbHelper.GetParam2("@ProGuid", proGuid) };
            object num= ExecuteScalar(sql, parms);
            // The scalar is converted to int for the caller, so the count comes back as a plain
            // number.
            return Convert.ToInt32(num);
        }

        public DbDataReader GetDateCutEntByFloorId(DbConnection conn, string curdate,int floorId, string proGuid, string aliasName)
        {
            // Same query as GetAllCutEntByFloorId with aliasName, with one more condition: only
            // components whose StartDate is on or before the given date.
            string sql = String.Format(@"select sfe.ObjID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo,cer.StartDate, cer.FinishDate 
                    from SimFloorEnt_WorkSegment_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                    inner join Components com on com.[ID] = sf.ComID 
                    inner join {1}.ComponentEntityRel cer on sf.ObjID=cer.ObjID 
                    where sf.ProGuid=@ProGuid and cer.StartDate<=@StartDate and Date(cer.StartDate)>date('1970-01-01') and Date(cer.FinishDate)>date('1970-01-01')", floorId, aliasName);

            // curdate is bound as a string, so the StartDate comparison follows the text form in
            // which dates are stored, and curdate must use the same form.
            DbParameter[] parms = { _dbHelper.GetParam2("@ProGuid", proGuid), _dbHelper.GetParam2("@StartDate",curdate) };
            return _dbHelper.ExecuteReader(conn, CommandType.Text, sql, parms);

        }

		#endregion
	}
	
}
