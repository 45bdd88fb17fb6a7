/*
 * Reads and writes rows of the GraphicsResultv2 table through the DaoBasic helpers, mapping each
 * row to a ModelGraphicsResultv2. The insert and the full-row update both take their values from
 * GetParams, which turns one model into fourteen named parameters. Condition-based reads, counts,
 * updates and deletes build their WHERE text with ComposeCondition, which fills a parameter list
 * passed along with the SQL. Every read ends in one of the two ToEntity overloads, which map only
 * the columns a result really contains, so grouped and joined queries that return a subset still
 * produce models. Two queries run on a connection supplied by the caller because they read from
 * the BB schema.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;

#endregion

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// Data access class for the GraphicsResultv2 table. It keeps no state of its own beyond what
    /// the constructor hands to the DaoBasic fields.
    /// </summary>
    public class DaoGraphicsResultv2 : DaoBasic
    {
        /// <summary>
        /// The helper supplies parameter creation and, through the base class, query execution, so
        /// it must be set before any other member is called.
        /// </summary>
        public DaoGraphicsResultv2(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            // Table and key names are stored in base-class fields; the SQL in this class writes
            // the table name and the ID column out literally rather than reading them back.
            _tableName = "GraphicsResultv2";
            _primaryKey = "ID";
        }
        #region 字段值参数填充

        ///<summary>
        ///GraphicsResultv2的所有属性进行赋值   object格式传入实体类
        ///</summary>
        /// <param name="obj">对象实体类传入</param> 
        public DbParameter[] GetParams(ModelGraphicsResultv2 obj)
        {
            // Parameter order here fixes the indexes used below: index 0 is @ID and index 13 is
            // @WorkSegmentName, so adding a column means extending both lists in step.
            DbParameter[] dbParams = new DbParameter[]{
                    _dbHelper.GetParam("@ID",DbType.Int32),
                    _dbHelper.GetParam("@ComID",DbType.Int32),
                    _dbHelper.GetParam("@CadHandle",DbType.String),
                    _dbHelper.GetParam("@Positions",DbType.String),
                    _dbHelper.GetParam("@GJLX",DbType.String),
                    _dbHelper.GetParam("@GJLB",DbType.String),
                    _dbHelper.GetParam("@GJJB",DbType.String),
                    _dbHelper.GetParam("@ZJ",DbType.Double),
                    _dbHelper.GetParam("@ZZ",DbType.Double),
                    _dbHelper.GetParam("@CD",DbType.Double),
                    _dbHelper.GetParam("@DJXS",DbType.Int32),
                    _dbHelper.GetParam("@JTGS",DbType.Int32),
                    _dbHelper.GetParam("@FloorId",DbType.Int32),
                    _dbHelper.GetParam("@WorkSegmentName",DbType.String)}; 
            // Value-type members are always written as they are, so an unset numeric member goes
            // to the database as 0, not NULL.
            dbParams[0].Value = obj.ID;
            dbParams[1].Value = obj.ComID;
            // Null strings become DBNull.Value, because a parameter whose value is null is not the
            // same as SQL NULL in ADO.NET.
            dbParams[2].Value = obj.CadHandle ?? (object)DBNull.Value;
            dbParams[3].Value = obj.Positions ?? (object)DBNull.Value;
            dbParams[4].Value = obj.GJLX ?? (object)DBNull.Value;
            dbParams[5].Value = obj.GJLB ?? (object)DBNull.Value;
            dbParams[6].Value = obj.GJJB ?? (object)DBNull.Value;
            dbParams[7].Value = obj.ZJ;
            dbParams[8].Value = obj.ZZ;
            dbParams[9].Value = obj.CD;
            dbParams[10].Value = obj.DJXS;
            dbParams[11].Value = obj.JTGS;
            dbParams[12].Value = obj.FloorId;
            dbParams[13].Value = obj.WorkSegmentName ?? (object)DBNull.Value;
            return dbParams;
        }
        #endregion

        #region 根据不同的条件查询

        /// <summary>
        /// 获取全部的表记录
        /// </summary>
        /// <returns>数据表所以记录实体类列表</returns>
        public List<ModelGraphicsResultv2> Get()
        {
            // Passing "1" as the field name builds "where 1=@1" with @1 bound to 1. The test holds
            // for every row, so the whole table comes back through the same code path as a normal
            // field lookup.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 根据指定的字段名称及其值进行查询
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">指定的值</param>
        public List<ModelGraphicsResultv2> GetByField(string fieldName, object val)
        {
            // fieldName is placed into the text twice, as the column and as the parameter name.
            // For example GetByField("FloorId", 3) runs "... where FloorId=@FloorId" with @FloorId
            // = 3.
            string strSql = string.Format("select ID, ComID, CadHandle, Positions, GJLX, GJLB, GJJB, ZJ, ZZ, CD, DJXS, JTGS, FloorId, WorkSegmentName from GraphicsResultv2 where {0}=@{0}", fieldName);  
            var dbParams = new[]
	        {
		         _dbHelper.GetParam2("@" + fieldName, val)
	        };

            // ToEntity reads the reader to its end before the using block disposes it, so the
            // returned list does not depend on the reader afterwards.
            using (DbDataReader sdr = ExecuteDataReader(strSql, dbParams))
            {
                return ToEntity(sdr);
            }
        }

        /// <summary>
        /// 根据相应的Id 获得表的实体类(只查询第一条记录)
        /// </summary>
        public ModelGraphicsResultv2 GetById(object val)
        {
            // Looks the key up like any other field; a key value that matches several rows still
            // yields just the first one read.
            var lstData = GetByField("ID", val);
            // An empty result returns null rather than throwing, so callers must check for null.
            return lstData.Count > 0 ? lstData[0] : null;
        }

        /// <summary>
        /// Returns the rows matching every entry in conditions, in the order sortFields gives when
        /// that list is supplied.
        /// </summary>
        public List<ModelGraphicsResultv2> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> paramList = new List<DbParameter>();

            // ComposeCondition returns the WHERE text and adds its parameters to paramList, which
            // is then passed whole to the query.
            string condition = ComposeCondition(conditions, paramList);

            //拼接查询基础语句
            strSql.Append("select ID, ComID, CadHandle, Positions, GJLX, GJLB, GJJB, ZJ, ZZ, CD, DJXS, JTGS, FloorId, WorkSegmentName from GraphicsResultv2 where");
            strSql.Append(condition);

            //拼接排序
            if (sortFields != null)
            {
                // The sort clause is appended after the condition; with no sort list, row order is
                // left to the database.
                strSql.Append(ComposeSort(sortFields));
            }
            using (var sdr = ExecuteDataReader(strSql.ToString(), paramList.ToArray()))
            {

                return ToEntity(sdr);
            }
        }
        #endregion

        #region 根据不同查询条件获得总数及判断是否存在的情况

        /// <summary>
        /// 根据相应的条件查询数据库中符合该条件记录总数
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">指定的值</param>
        /// <returns>查询数据库中符合该条件记录总数</returns>
        public int GetCount(string fieldName, object val)
        {
            // Wraps the single field and value into a one-entry dictionary so that single-field
            // counts share the dictionary path below.
            return GetCount(new Dictionary<string, object>
            {
                {fieldName, val}
            });
        }

        /// <summary>
        /// Counts the rows that match all entries in conditions, using the same ComposeCondition
        /// text as the dictionary-based reads.
        /// </summary>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> paramList = new List<DbParameter>();

            string condition = ComposeCondition(conditions, paramList);
            strSql.Append("select count(1) from GraphicsResultv2 where");
            strSql.Append(condition);

            var cmdresult = ExecuteScalar(strSql.ToString(), paramList.ToArray());
            // A null or DBNull scalar is read as 0, so callers always get a number and never have
            // to handle a missing result.
            if (cmdresult == null || cmdresult is DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(cmdresult);
        }

        /// <summary>
        /// 根据相应的Id 判断该记录是否在数据库中存在
        /// </summary>
        /// <param name="pId">Id(主键)</param>
        /// <returns>Id存在则为真</returns>
        public bool IsExist(object pId)
        {
            // Existence is a count above zero; several rows with the same ID still give true.
            return GetCount("ID", pId) > 0;
        }

        /// <summary>
        /// 根据指定的字段名称及其值判断该条记录是否在数据库中存在
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">指定的值</param>
        /// <returns>记录存在则为真</returns>
        public bool IsExist(string fieldName, object val)
        {
            // Same as the ID check but for any column, sharing GetCount's parameter-building path.
            return GetCount(fieldName, val) > 0;
        }

        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }
        #endregion

        #region 更新表记录
        /// <summary>
        /// 根据提交的表实体类更新数据库中相应的数据
        /// </summary>
        /// <param name="obj">表实体类对象</param>
        /// <returns>更新成功则影响数据库记录数大于0</returns>
        public int Set(ModelGraphicsResultv2 obj)
        {
            // Every column is written, including ID, which is set to its own value because the
            // WHERE uses the same @ID. The return value is the affected-row count, so 0 means no
            // row had obj.ID.
            string strSql = "update GraphicsResultv2 set ID=@ID , ComID=@ComID , CadHandle=@CadHandle , Positions=@Positions , GJLX=@GJLX , GJLB=@GJLB , GJJB=@GJJB , ZJ=@ZJ , ZZ=@ZZ , CD=@CD , DJXS=@DJXS , JTGS=@JTGS , FloorId=@FloorId , WorkSegmentName=@WorkSegmentName where ID=@ID ";
           //更新
		    return ExecuteNonQuery(strSql, GetParams(obj));
        }

        /// <summary>
        /// Updates only the columns named in values, on the rows matching conditions, and returns
        /// the affected-row count.
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> paramList = new List<DbParameter>();

            //拼接查询的条件
            string whereSql = ComposeCondition(conditions, paramList);
            string setSql = ComposeValue(values, paramList);
            strSql.Append("update GraphicsResultv2 set ");
            strSql.Append(setSql);
            strSql.Append(" where " + whereSql);

            return ExecuteNonQuery(strSql.ToString(), paramList.ToArray());
        }
        #endregion

        #region 根据不同的条件删除表

        /// <summary>
        /// 根据主键Id删除数据表相应记录
        /// </summary>
        /// <param name="pId">Id(主键)</param>
        /// <returns>删除的记录数</returns>
        public int Del(string pId)
        {
            // The ID is passed as a string, so the comparison with the ID column follows SQLite's
            // type rules for a text parameter.
            return DelByField("ID", pId);
        }

        /// <summary>
        /// 按相应的参数和参数值删除记录
        /// </summary>
        /// <param name="fieldName">参数名</param>
        /// <param name="val">参数值</param>
        /// <returns>删除的记录数</returns>
        public int DelByField(string fieldName, object val)
        {
            // Built like GetByField: for example DelByField("ComID", 7) runs "delete from
            // GraphicsResultv2 where ComID=@ComID" with @ComID = 7, and returns the number of rows
            // deleted.
            string strSql = string.Format("delete from GraphicsResultv2 where {0}=@{0}", fieldName);
            var dbParams = new[]
	        {
		         _dbHelper.GetParam2("@" + fieldName, val)
	        };
            return ExecuteNonQuery(strSql, dbParams);
        }

        public int Del(Dictionary<string, object> conditions)
        {
            var strSql = new StringBuilder();
            List<DbParameter> paramList = new List<DbParameter>();

            // ComposeCondition again supplies both the WHERE text and its parameters; the result
            // is the number of rows removed.
            string condition = ComposeCondition(conditions, paramList);
            strSql.Append("delete from GraphicsResultv2 where ");
            strSql.Append(condition);

            //删除
            return ExecuteNonQuery(strSql.ToString(), paramList.ToArray());
        }
        #endregion

        #region 插入表记录
        /// <summary>
        /// 提交的表实体类插入数据库
        /// </summary>
        /// <param name="obj">表实体类对象</param>
        /// <returns>插入的记录数</returns>
        public int Add(ModelGraphicsResultv2 obj)
        {
           
            // ID is inserted explicitly from obj.ID together with the other thirteen columns, and
            // the values come from the same GetParams array the full update uses.
            string strSql = "insert into GraphicsResultv2(ID, ComID, CadHandle, Positions, GJLX, GJLB, GJJB, ZJ, ZZ, CD, DJXS, JTGS, FloorId, WorkSegmentName) values ( @ID , @ComID , @CadHandle , @Positions , @GJLX , @GJLB , @GJJB , @ZJ , @ZZ , @CD , @DJXS , @JTGS , @FloorId , @WorkSegmentName )"; 
            return ExecuteNonQuery(strSql,GetParams(obj));
        }
        #endregion

        /// <summary>
        /// 获取GraphicsResultv2的全部实体类列表(DataSet格式)
        /// </summary>
        /// <param name="ds">DataSet数据集实体</param>
        /// <returns>返回GraphicsResultv2实体类的集合</returns>
        public List<ModelGraphicsResultv2> ToEntity(DataSet ds)
        {
            // An empty list, never null, comes back when the set has no tables or the first table
            // has no rows.
            var lstEntity = new List<ModelGraphicsResultv2>();

	        if(ds.Tables.Count > 0)
	        {
		        // Only the first table of the set is mapped; any further tables are ignored.
		        var dt = ds.Tables[0];
				if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table, not per row. A query that selects
                    // fewer columns therefore leaves the missing members as the new model sets
                    // them instead of failing.
                    var isExistID = dt.Columns.Contains("ID");
                    var isExistComID = dt.Columns.Contains("ComID");
                    var isExistCadHandle = dt.Columns.Contains("CadHandle");
                    var isExistPositions = dt.Columns.Contains("Positions");
                    var isExistGJLX = dt.Columns.Contains("GJLX");
                    var isExistGJLB = dt.Columns.Contains("GJLB");
                    var isExistGJJB = dt.Columns.Contains("GJJB");
                    var isExistZJ = dt.Columns.Contains("ZJ");
                    var isExistZZ = dt.Columns.Contains("ZZ");
                    var isExistCD = dt.Columns.Contains("CD");
                    var isExistDJXS = dt.Columns.Contains("DJXS");
                    var isExistJTGS = dt.Columns.Contains("JTGS");
                    var isExistFloorId = dt.Columns.Contains("FloorId");
                    var isExistWorkSegmentName = dt.Columns.Contains("WorkSegmentName");
						// Each DataRow becomes one new model, added in row order.
						foreach(DataRow dr in dt.Rows)
						{
							var info = new ModelGraphicsResultv2();	
								if(isExistID)
								{
									// A NULL in a numeric column becomes 0. For example, a row
									// with ZJ NULL and CD 2.5 yields ZJ = 0 and CD = 2.5.
									if(dr["ID"] != DBNull.Value)
										info.ID = Convert.ToInt32(dr["ID"]);
									else
										info.ID = 0;
								}
								if(isExistComID)
								{
									if(dr["ComID"] != DBNull.Value)
										info.ComID = Convert.ToInt32(dr["ComID"]);
									else
										info.ComID = 0;
								}
								if(isExistCadHandle)
								{
									// Convert.ToString turns DBNull into an empty string, so NULL
									// text columns arrive as "" rather than null.
									info.CadHandle = Convert.ToString(dr["CadHandle"]);
								}
								if(isExistPositions)
								{
									info.Positions = Convert.ToString(dr["Positions"]);
								}
								if(isExistGJLX)
								{
									info.GJLX = Convert.ToString(dr["GJLX"]);
								}
								if(isExistGJLB)
								{
									info.GJLB = Convert.ToString(dr["GJLB"]);
								}
								if(isExistGJJB)
								{
									info.GJJB = Convert.ToString(dr["GJJB"]);
								}
								if(isExistZJ)
								{
									if(dr["ZJ"] != DBNull.Value)
										info.ZJ = Convert.ToDouble(dr["ZJ"]);
									else
										info.ZJ = 0;
								}
								if(isExistZZ)
								{
									if(dr["ZZ"] != DBNull.Value)
										info.ZZ = Convert.ToDouble(dr["ZZ"]);
									else
										info.ZZ = 0;
								}
								if(isExistCD)
								{
									if(dr["CD"] != DBNull.Value)
										info.CD = Convert.ToDouble(dr["CD"]);
									else
										info.CD = 0;
								}
								if(isExistDJXS)
								{
									if(dr["DJXS"] != DBNull.Value)
										info.DJXS = Convert.ToInt32(dr["DJXS"]);
									else
										info.DJXS = 0;
								}
								if(isExistJTGS)
								{
									if(dr["JTGS"] != DBNull.Value)
										info.JTGS = Convert.ToInt32(dr["JTGS"]);
									else
										info.JTGS = 0;
								}
								if(isExistFloorId)
								{
									if(dr["FloorId"] != DBNull.Value)
										info.FloorId = Convert.ToInt32(dr["FloorId"]);
									else
										info.FloorId = 0;
								}
								if(isExistWorkSegmentName)
								{
									info.WorkSegmentName = Convert.ToString(dr["WorkSegmentName"]);
								}

							// The model is added even when none of the known columns were present,
							// giving one default model per row.
							lstEntity.Add(info);
						}
				}

	        }
            return lstEntity;
        }

        /// <summary>
        /// 获取GraphicsResultv2的全部实体类列表(DbDataReader格式)
        /// </summary>
        /// <param name="dr">DbDataReader数据流实体</param>
        /// <returns>返回GraphicsResultv2实体类的集合</returns>
        public List<ModelGraphicsResultv2> ToEntity(DbDataReader dr)
        {
            var lstEntity = new List<ModelGraphicsResultv2>();
            try
            {
                // A null reader, or one with no rows, gives an empty list without calling Read.
                if (dr != null && dr.HasRows)
                {
                    // Column checks run before the first Read, against the result's schema. The
                    // grouped queries below alias columns in lower case (comid, zz), so their
                    // mapping depends on this lookup and the reader indexer matching names without
                    // regard to case.
                    var isExistID = IsExistColumn(dr, "ID");
                    var isExistComID = IsExistColumn(dr, "ComID");
                    var isExistCadHandle = IsExistColumn(dr, "CadHandle");
                    var isExistPositions = IsExistColumn(dr, "Positions");
                    var isExistGJLX = IsExistColumn(dr, "GJLX");
                    var isExistGJLB = IsExistColumn(dr, "GJLB");
                    var isExistGJJB = IsExistColumn(dr, "GJJB");
                    var isExistZJ = IsExistColumn(dr, "ZJ");
                    var isExistZZ = IsExistColumn(dr, "ZZ");
                    var isExistCD = IsExistColumn(dr, "CD");
                    var isExistDJXS = IsExistColumn(dr, "DJXS");
                    var isExistJTGS = IsExistColumn(dr, "JTGS");
                    var isExistFloorId = IsExistColumn(dr, "FloorId");
                    var isExistWorkSegmentName = IsExistColumn(dr, "WorkSegmentName");

                    // Each Read moves to the next row; the reader cannot go back, so calling this
                    // method again on the same reader returns an empty list.
                    while (dr.Read())
                    {
                        var info = new ModelGraphicsResultv2();
                        if (isExistID)
                        {
                            // As in the DataSet overload, NULL numbers become 0 and NULL strings
                            // become "", so both mapping paths give the same models for the same
                            // data.
                            if (dr["ID"] != DBNull.Value)
                                info.ID = Convert.ToInt32(dr["ID"]);
                            else
                                info.ID = 0;
                        }
                        if (isExistComID)
                        {
                            if (dr["ComID"] != DBNull.Value)
                                info.ComID = Convert.ToInt32(dr["ComID"]);
                            else
                                info.ComID = 0;
                        }
                        if (isExistCadHandle)
                        {
                            info.CadHandle = Convert.ToString(dr["CadHandle"]);
                        }
                        if (isExistPositions)
                        {
                            info.Positions = Convert.ToString(dr["Positions"]);
                        }
                        if (isExistGJLX)
                        {
                            info.GJLX = Convert.ToString(dr["GJLX"]);
                        }
                        if (isExistGJLB)
                        {
                            info.GJLB = Convert.ToString(dr["GJLB"]);
                        }
                        if (isExistGJJB)
                        {
                            info.GJJB = Convert.ToString(dr["GJJB"]);
                        }
                        if (isExistZJ)
                        {
                            if (dr["ZJ"] != DBNull.Value)
                                info.ZJ = Convert.ToDouble(dr["ZJ"]);
                            else
                                info.ZJ = 0;
                        }
                        if (isExistZZ)
                        {
                            if (dr["ZZ"] != DBNull.Value)
                                info.ZZ = Convert.ToDouble(dr["ZZ"]);
                            else
                                info.ZZ = 0;
                        }
                        if (isExistCD)
                        {
                            if (dr["CD"] != DBNull.Value)
                                info.CD = Convert.ToDouble(dr["CD"]);
                            else
                                info.CD = 0;
                        }
                        if (isExistDJXS)
                        {
                            if (dr["DJXS"] != DBNull.Value)
                                info.DJXS = Convert.ToInt32(dr["DJXS"]);
                            else
                                info.DJXS = 0;
                        }
                        if (isExistJTGS)
                        {
                            if (dr["JTGS"] != DBNull.Value)
                                info.JTGS = Convert.ToInt32(dr["JTGS"]);
                            else
                                info.JTGS = 0;
                        }
                        if (isExistFloorId)
                        {
                            if (dr["FloorId"] != DBNull.Value)
                                info.FloorId = Convert.ToInt32(dr["FloorId"]);
                            else
                                info.FloorId = 0;
                        }
                        if (isExistWorkSegmentName)
                        {
                            info.WorkSegmentName = Convert.ToString(dr["WorkSegmentName"]);
                        }

                        lstEntity.Add(info);
                    }

                }
            }
            catch (Exception ex)
            {
               throw ex;
            }
            return lstEntity;
        }


        public List<ModelGraphicsResultv2> GetList(int limitNum, int offsetNum)
        {
            // Limit and offset are formatted straight into the text. For example limit 100, offset
            // 200 skips 200 rows and returns up to the next 100. With no ORDER BY, the page
            // boundaries follow whatever order SQLite returns.
            string strSql = string.Format("select * from GraphicsResultv2 Limit {0} Offset {1}",limitNum,offsetNum);
            // This goes through a DataSet, so the rows are fully loaded before mapping and the
            // DataSet overload of ToEntity is used.
            var ds = ExecuteDataSet(strSql);
            return ToEntity(ds);
        }

         /// <summary>
         /// Returns one model per (comid, cadhandle, gjjb, zj) group, with zz summed over the group
         /// and WorkSegmentName filled from the joined component name.
         /// </summary>
         public List<ModelGraphicsResultv2> GetGraphicsInfo(int limitNum, int offsetNum)
        {
            // The LEFT JOINs keep every group even when no component_workseg row with ruleid 9999
            // matches; WorkSegmentName is then NULL and maps to "". Columns outside GROUP BY and
            // sum (floorid, positions, djxs, cd) take SQLite's value from one row of the group.
            // ID, GJLX, GJLB and JTGS are not selected and stay unset.
            string strSql = string.Format(@"SELECT A.comid,
                                               A.floorid,
                                               A.cadhandle,
                                               A.positions,
                                               A.gjjb,
                                               A.zj,
                                               sum(A.zz) AS zz,
                                               A.djxs,
                                               A.cd,
                                               C.ComName AS WorkSegmentName
                                          FROM graphicsresultv2 A
                                               LEFT JOIN
                                               component_workseg B ON A.comid = B.Comid AND 
                                                                      A.Cadhandle = B.Cadhandle AND 
                                                                      B.ruleid = 9999
                                               LEFT JOIN
                                               Components C ON B.worksegcomid = C.id
                                         GROUP BY A.comid,
                                                  A.cadhandle,
                                                  A.gjjb,
                                                  A.zj
                                         LIMIT {0} OFFSET {1};
                                        ", limitNum, offsetNum);
            var dbReader = ExecuteDataReader(strSql);
            // The reader is disposed after ToEntity has read all rows and built the list.
            using (dbReader) return ToEntity(dbReader);
        }

         /// <summary>
         /// Returns groups read from the main graphicsresultv2 whose keys exist in
         /// BB.graphicsresultv2 but not in the latest live EntityQuantityDetail records for this
         /// sub-project and file.
         /// </summary>
         public List<ModelGraphicsResultv2> GetAddedGraphics(DbConnection conn, int subProjectSeq, int fileSeq)
         {
             // The inner EXCEPT compares columns by position: (comid, cadhandle, gjjb, zj) against
             // (oldcomid, handle, pricingid, pricingname cast to FLOAT). For example, a BB key (5,
             // 'A1', 'X', 12) is dropped when the highest rev of a Flag = 1 record with delrev = 0
             // has oldcomid 5, handle 'A1', pricingid 'X' and pricingname '12'. Surviving keys are
             // joined back to S, and zz is summed per key.
             string strSql = string.Format(@"SELECT S.comid,
                                       S.cadhandle,
                                       S.positions,
                                       S.gjjb,
                                       S.zj,
                                       S.djxs,
                                       S.cd,
                                       sum(S.zz) zz,
                                       C.ComName AS WorkSegmentName
                                  FROM graphicsresultv2 S
                                       INNER JOIN
                                       (
                                           SELECT comid,
                                                  cadhandle,
                                                  gjjb,
                                                  zj
                                             FROM BB.graphicsresultv2 BB
                                            GROUP BY comid,
                                                     cadhandle,
                                                     gjjb,
                                                     zj
                                           EXCEPT
                                           SELECT a.oldcomid,
                                                  a.handle,
                                                  a.pricingid,
                                                  CAST (a.pricingname AS FLOAT) AS pricingname
                                             FROM EntityQuantityDetail AS a
                                                  INNER JOIN
                                                  (
                                                      SELECT recordSeq,
                                                             max(rev) AS rev
                                                        FROM EntityQuantityDetail
                                                       WHERE SubProjectSeq = {0} AND 
                                                              FileSeq={1} AND
                                                             Flag = 1
                                                       GROUP BY recordSeq
                                                  )
                                                  AS p ON a.recordseq = p.recordseq AND 
                                                          a.rev = p.rev
                                            WHERE a.delrev = 0
                                       )
                                       RESULT1 ON S.comid = RESULT1.comid AND 
                                                  S.cadhandle = RESULT1.cadhandle AND 
                                                  S.gjjb = RESULT1.gjjb AND 
                                                  S.zj = RESULT1.zj
                                       LEFT JOIN
                                       component_workseg B ON s.comid = B.Comid AND 
                                                              s.Cadhandle = B.Cadhandle AND 
                                                              B.ruleid = 9999
                                       LEFT JOIN
                                       Components C ON B.worksegcomid = C.id
                                 GROUP BY S.comid,
                                          S.cadhandle,
                                          S.gjjb,
                                          S.zj;
                                               ",subProjectSeq,fileSeq);
             // The query names the BB schema, so conn must be a connection on which BB is
             // reachable (for SQLite, an attached database, which is per connection). That is why
             // the caller's connection is used here.
             var dbReader = _dbHelper.ExecuteReader(conn,CommandType.Text, strSql);          
             // Disposing the reader does not close conn, which stays under the caller's control.
             using (dbReader) return ToEntity(dbReader);
         }

         /// <summary>
         /// Returns one row per (djxs, gjjb, zj) on the given floor, with jtgs summed over that
         /// group.
         /// </summary>
         public List<ModelGraphicsResultv2> GetSumDjgs(int floorId)
         {
             // Only djxs, gjjb, zj and the summed jtgs are selected, so FloorId and the other
             // members are not set on the results even though the filter uses floorId.
             string strSql = "Select djxs,gjjb,zj,Sum(jtgs) as jtgs from graphicsresultv2 where floorId=@FloorId group by djxs,gjjb,zj ";
             var dbParams = new []
                 {
                      _dbHelper.GetParam2("@FloorId",floorId)
                 };
             // The floor value travels as a parameter, unlike the paging queries, which format
             // their numbers into the text.
             var dbReader = ExecuteDataReader(strSql,dbParams);
             using (dbReader) return ToEntity(dbReader);
         }

         /// <summary>
         /// Returns BB.graphicsresultv2 totals of jtgs per (floorId, djxs, gjjb, zj) for keys that
         /// do not appear in the latest live Flag = 3 records of the given sub-project.
         /// </summary>
         public List<ModelGraphicsResultv2> GetAddDjgs(DbConnection conn, int subProjectSeq)
         {
             // G sums jtgs per (floorId, djxs, gjjb, zj). R1 is the EXCEPT of BB keys selected as
             // (djxs, gjjb, zj, floorId) and detail rows selected as (djxs, PricingID, PricingName
             // cast to FLOAT, OldComId). Because EXCEPT matches by position, OldComId is compared
             // with floorId. Only G's five columns come back, so ID, ComID, CadHandle and the text
             // members stay unset.
             string strSql = string.Format(@"SELECT G.*
                                          FROM (
                                                   SELECT floorId,
                                                          djxs,
                                                          gjjb,
                                                          zj,
                                                          sum(jtgs) AS jtgs
                                                     FROM BB.graphicsresultv2
                                                    GROUP BY floorId,
                                                             djxs,
                                                             gjjb,
                                                             zj
                                               )
                                               G
                                               INNER JOIN
                                               (
                                                   SELECT djxs,
                                                          gjjb,
                                                          zj,
                                                          floorId
                                                     FROM BB.graphicsresultv2
                                                    GROUP BY floorId,
                                                             djxs,
                                                             gjjb,
                                                             zj
                                                   EXCEPT
                                                   SELECT djxs,
                                                          PricingID,
                                                          CAST (PricingName AS FLOAT) AS PricingName,
                                                          OldComId
                                                     FROM EntityQuantityDetail AS a
                                                          INNER JOIN
                                                          (
                                                              SELECT recordSeq,
                                                                     max(rev) AS rev
                                                                FROM EntityQuantityDetail
                                                               WHERE Flag = 3 AND 
                                                                     SubProjectSeq = {0}                                                                     
                                                               GROUP BY recordSeq
                                                          )
                                                          AS p ON a.recordseq = p.recordseq AND 
                                                                  a.rev = p.rev and a.delrev=0
                                                    WHERE SubProjectSeq = {0} AND 
                                                          flag = 3 AND 
                                                          a.delrev = 0
                                                    GROUP BY OldComId,
                                                             djxs,
                                                             PricingID,
                                                             PricingName
                                               )
                                               R1 ON G.djxs = R1.djxs AND 
                                                     G.gjjb = R1.gjjb AND 
                                                     G.zj = R1.zj AND 
                                                     G.floorId = R1.floorId; ",subProjectSeq);
             // This also reads the BB schema, so it runs on the caller's connection like
             // GetAddedGraphics.
             var dbReader = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql);
             using (dbReader) return ToEntity(dbReader);
         }

         /// <summary>
         /// Returns one page of distinct (comid, cadhandle) pairs; only ComID and CadHandle are set
         /// on each model.
         /// </summary>
         public List<ModelGraphicsResultv2> AnalyseGraphics(int limitNum, int offsetNum)
         {
             // The DISTINCT is applied before LIMIT and OFFSET, so each page counts pairs, not raw
             // rows. With no ORDER BY, the page order is the order SQLite returns.
             string strSql = string.Format("select distinct comid,cadhandle from graphicsresultv2 LIMIT {0} OFFSET {1}",limitNum,offsetNum);
             var dbReader = ExecuteDataReader(strSql);
             using (dbReader) return ToEntity(dbReader);
         }
    }
}
