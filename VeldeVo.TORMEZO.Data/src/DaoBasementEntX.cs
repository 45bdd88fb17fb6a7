/*
 * Reads and writes rows of the BasementEnt_X table as ModelBasementEntX objects, using the
 * statement helpers and condition builders of the DaoBasic base class. Single-row and
 * condition-based queries are sent as parameterized SQL, and the returned reader or DataSet is
 * mapped back through ToEntity, or through ToCustomEntity when joined columns such as ComType or
 * Height are expected. A group of methods builds a relation table between entities and work
 * segments. CreateEntAndWSegsRes and CreateCompnonentTmpTable must run before
 * GenEntAndWorksegmentRes, whose SQL reads ComponentTypeTmp and writes slave.EntAndWorksegement.
 * CreatEntAntWorksegTabkeIndex then adds only the objects that are still missing and builds the
 * index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace VeldeVo.TORMEZO.Data {
	/// <summary>
	///  Dao类
	/// </summary>
	public class DaoBasementEntX : DaoBasic {

		/// <summary>
		/// _tableName is formatted into the statements built here, so every query issued through it
		/// targets BasementEnt_X.
		/// </summary>
		public DaoBasementEntX(DbHelper dbHelper) {
			this._dbHelper = dbHelper;
			this._tableName = "BasementEnt_X";
			this._primaryKey = "ID";
		}

		/// <summary>
		/// 获取model的参数组
		/// </summary>
		/// <param name="obj"></param>
		public DbParameter[] GetParams(ModelBasementEntX obj) {
			// The array order matches the column order in Add and the SET list in Set, and the
			// values are assigned below by index. Adding a column therefore means changing both
			// this array and the index assignments.
			var parameters = new DbParameter[]{
                _dbHelper.GetParam("@ID",DbType.Int32), 
                _dbHelper.GetParam("@ProId",DbType.Int32), 
                _dbHelper.GetParam("@FloorID",DbType.Int32), 
                _dbHelper.GetParam("@ComID",DbType.Int32), 
                _dbHelper.GetParam("@ComName",DbType.String), 
                _dbHelper.GetParam("@EntInfo",DbType.String), 
			};
			parameters[0].Value = obj.ID;
			parameters[1].Value = obj.ProId;
			parameters[2].Value = obj.FloorID;
			parameters[3].Value = obj.ComID;
			// A null string is passed as DBNull so the column is written as SQL NULL. The int
			// fields need no such check because they can't be null.
			parameters[4].Value = obj.ComName ?? (object)DBNull.Value;
			parameters[5].Value = obj.EntInfo ?? (object)DBNull.Value;
			return parameters;
		}

		/// <summary>
		/// 获取全部
		/// </summary>
		public List<ModelBasementEntX> Get() {
			// Passing "1" as the field name produces "where 1=@1" with @1 bound to 1, a condition
			// that holds for every row, so the whole table comes back.
			return GetByField("1", 1);
		}

		/// <summary>
		/// 根据条件查询
		/// </summary>
		public List<ModelBasementEntX> GetByField(string fieldName, object val) {
			// fieldName is used both as the column and as the parameter name. For example,
			// GetByField("FloorID", 5) gives "where FloorID=@FloorID" with @FloorID = 5. Because
			// the column list is fixed, ToEntity can fill all six properties.
			var sql = string.Format("select {0} from {1} where {2}=@{2}", "ID, ProId, FloorID, ComID, ComName, EntInfo", _tableName, fieldName);
			var parameters = new DbParameter[]{
                 _dbHelper.GetParam2("@" + fieldName, val)
            };
			// ToEntity reads the reader to the end and returns a complete list, so disposing the
			// reader when the using block ends loses nothing.
			using (DbDataReader sr = ExecuteDataReader(sql, parameters)) {
				return ToEntity(sr);
			}
		}

		/// <summary>
		/// 通过ID获取一条
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public ModelBasementEntX GetById(object val) {
			var lst = GetByField("ID", val);
			// Returns the first match, or null when no row has that ID.
			return lst.Count > 0 ? lst[0] : null;
		}

		/// <summary>
		/// 按照条件模糊搜索
		/// </summary>
		/// <param name="conditions">The conditions.</param>
		/// <param name="sortFields"></param>
		public List<ModelBasementEntX> Get(Dictionary<string, object> conditions, List<string> sortFields = null) {
			var sb = new System.Text.StringBuilder();
			var parameters = new List<DbParameter>();
			// ComposeCondition adds its parameters to the list and returns the condition text that
			// is appended after "where". The same list is then passed to the reader.
			var conditionStr = ComposeCondition(conditions, parameters);

			sb.Append(string.Format("select {0} from {1} where", "ID, ProId, FloorID, ComID, ComName, EntInfo", _tableName));

			sb.Append(conditionStr);
			// The ORDER BY text is appended only when sort fields are given; otherwise rows come
			// back in whatever order the database returns them.
			if (sortFields != null)
				sb.Append(ComposeSort(sortFields));
			using (DbDataReader sr = ExecuteDataReader(sb.ToString(), parameters.ToArray())) {
				return ToEntity(sr);
			}
		}

		public int GetCount(string fieldName, object val) {
			// Wraps the single field and value in a one-entry condition dictionary so that both
			// overloads share the same SQL path.
			return GetCount(new Dictionary<string, object> { { fieldName, val } });
		}

		public int GetCount(Dictionary<string, object> conditions) {
			var sb = new System.Text.StringBuilder();
			var parameters = new List<DbParameter>();
			var conditionStr = ComposeCondition(conditions, parameters);

			sb.Append(string.Format("select count(1) from {0} where", _tableName));

			sb.Append(conditionStr);
			var result = ExecuteScalar(sb.ToString(), parameters.ToArray());
			// A null or DBNull scalar counts as 0 rows. Any other value goes through
			// Convert.ToInt32, so a 64-bit count of 3 becomes 3.
			if (result == null || result is DBNull) {
				return 0;
			}
			return Convert.ToInt32(result);
		}

		public bool IsExist(object pId) {
			// True when at least one row has this ID.
			return GetCount("ID", pId) > 0;
		}

		public bool IsExist(string fieldName, object val) {
			return GetCount(fieldName, val) > 0;
		}

		public bool IsExist(Dictionary<string, object> conditions) {
			return GetCount(conditions) > 0;
		}

		/// <summary>
		/// 修改
		/// </summary>
		public int Set(ModelBasementEntX obj) {
			// Every column, ID included, is set from the model, and the row is found by that same
			// ID, so the key itself never changes. The return value is the number of affected
			// rows: 0 when the ID is absent.
			var fields = "ID=@ID , ProId=@ProId , FloorID=@FloorID , ComID=@ComID , ComName=@ComName , EntInfo=@EntInfo";
			var sql = string.Format("update {0} set {1} where ID=@ID ", _tableName, fields);
			return ExecuteNonQuery(sql, GetParams(obj));
		}

		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="values">key 字段名 value 字段值.</param>
		/// <param name="conditions">The conditions.</param>
		/// <returns></returns>
		public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions) {
			var sb = new System.Text.StringBuilder();
			var parameters = new List<DbParameter>();

			// Conditions and values both add their parameters to this one list, which is then sent
			// whole with the statement.
			var conditionStr = ComposeCondition(conditions, parameters);

			var valueStr = ComposeValue(values, parameters);

			sb.Append(string.Format("update {0} set ", _tableName));

			sb.Append(valueStr);
			sb.Append(" where " + conditionStr);

			return ExecuteNonQuery(sb.ToString(), parameters.ToArray());
		}

		/// <summary>
		/// 删除
		/// </summary>
		public int Del(string pId) {
			// The string is bound as the ID value, and all rows with that ID are deleted.
			return DelByField("ID", pId);
		}

		/// <summary>
		/// 删除
		/// </summary>
		public int DelByField(string fieldName, object val) {
			// Same column-and-parameter naming as GetByField; every row whose field equals val is
			// removed, and the count is returned.
			var sql = string.Format("delete from {0} where {1}=@{1}", _tableName, fieldName);
			var parameters = new DbParameter[]{
                 _dbHelper.GetParam2("@" + fieldName, val)
            };
			return ExecuteNonQuery(sql, parameters);
		}

		/// <summary>
		/// （批量）对符合条件的数据进行删除操作
		/// </summary>
		/// <param name="conditions">The conditions.</param>
		public int Del(Dictionary<string, object> conditions) {
			var sb = new System.Text.StringBuilder();
			var parameters = new List<DbParameter>();

			// Removes every row matching the composed condition, in a single statement.
			var conditionStr = ComposeCondition(conditions, parameters);

			sb.Append(string.Format("delete from {0} where ", _tableName));

			sb.Append(conditionStr);

			return ExecuteNonQuery(sb.ToString(), parameters.ToArray());
		}

		/// <summary>
		/// 添加
		/// </summary>
		public int Add(ModelBasementEntX obj) {
			// ID is supplied explicitly from the model, so the caller must set a value not already
			// used in the table.
			var sql = string.Format("insert into {0}({1}) values ( @ID , @ProId , @FloorID , @ComID , @ComName , @EntInfo )", _tableName, "ID, ProId, FloorID, ComID, ComName, EntInfo");
			return ExecuteNonQuery(sql, GetParams(obj));
		}

		/// <summary>
		/// 将DataSet结果集转换为Model
		/// </summary>
		/// <param name="ds">DataSet结果集</param>
		/// <returns>Model</returns>
		public List<ModelBasementEntX> ToEntity(DataSet ds) {
			// Only the first table is read. Column presence is checked once per table, so partial
			// selects still map and absent columns keep their defaults. A DBNull int becomes 0,
			// and Convert.ToString turns a DBNull string into an empty string.
			var lst = new List<ModelBasementEntX>();
			if (ds.Tables.Count > 0) {
				var dt = ds.Tables[0];
				if (dt.Rows.Count > 0) {
					var isExistID = dt.Columns.Contains("ID");
					var isExistProId = dt.Columns.Contains("ProId");
					var isExistFloorID = dt.Columns.Contains("FloorID");
					var isExistComID = dt.Columns.Contains("ComID");
					var isExistComName = dt.Columns.Contains("ComName");
					var isExistEntInfo = dt.Columns.Contains("EntInfo");
					foreach (DataRow row in dt.Rows) {
						ModelBasementEntX obj = new ModelBasementEntX();
						if (isExistID) {
							if (row["ID"] == DBNull.Value) obj.ID = 0; else obj.ID = Convert.ToInt32(row["ID"]);
						}
						if (isExistProId) {
							if (row["ProId"] == DBNull.Value) obj.ProId = 0; else obj.ProId = Convert.ToInt32(row["ProId"]);
						}
						if (isExistFloorID) {
							if (row["FloorID"] == DBNull.Value) obj.FloorID = 0; else obj.FloorID = Convert.ToInt32(row["FloorID"]);
						}
						if (isExistComID) {
							if (row["ComID"] == DBNull.Value) obj.ComID = 0; else obj.ComID = Convert.ToInt32(row["ComID"]);
						}
						if (isExistComName) {
							obj.ComName = Convert.ToString(row["ComName"]);
						}
						if (isExistEntInfo) {
							obj.EntInfo = Convert.ToString(row["EntInfo"]);
						}
						lst.Add(obj);
					}
				}
			}
			return lst;
		}

		/// <summary>
		/// 将DataReader的结果集转换为Model
		/// </summary>
		/// <param name="dr">DataReader结果集</param>
		/// <returns>Model</returns>
		public List<ModelBasementEntX> ToEntity(DbDataReader dr) {
			// A null reader or one without rows yields an empty list. The columns are probed
			// before the first Read so each row only does lookups, and DBNull is handled the same
			// way as in the DataSet overload.
			var lst = new List<ModelBasementEntX>();
			try {
				if (dr != null && dr.HasRows) {
					var isExistID = IsExistColumn(dr, "ID");
					var isExistProId = IsExistColumn(dr, "ProId");
					var isExistFloorID = IsExistColumn(dr, "FloorID");
					var isExistComID = IsExistColumn(dr, "ComID");
					var isExistComName = IsExistColumn(dr, "ComName");
					var isExistEntInfo = IsExistColumn(dr, "EntInfo");
					while (dr.Read()) {
						ModelBasementEntX obj = new ModelBasementEntX();
						if (isExistID) {
							if (dr["ID"] == DBNull.Value) obj.ID = 0; else obj.ID = Convert.ToInt32(dr["ID"]);
						}
						if (isExistProId) {
							if (dr["ProId"] == DBNull.Value) obj.ProId = 0; else obj.ProId = Convert.ToInt32(dr["ProId"]);
						}
						if (isExistFloorID) {
							if (dr["FloorID"] == DBNull.Value) obj.FloorID = 0; else obj.FloorID = Convert.ToInt32(dr["FloorID"]);
						}
						if (isExistComID) {
							if (dr["ComID"] == DBNull.Value) obj.ComID = 0; else obj.ComID = Convert.ToInt32(dr["ComID"]);
						}
						if (isExistComName) {
							obj.ComName = Convert.ToString(dr["ComName"]);
						}
						if (isExistEntInfo) {
							obj.EntInfo = Convert.ToString(dr["EntInfo"]);
						}
						lst.Add(obj);
					}
				}
			} catch (Exception ex) {
				throw ex;
			}
			return lst;
		}


		/// <summary>
		/// DISTINCT is applied in SQL before conversion, so a NULL name and an empty name both
		/// arrive as an empty string and can appear twice in the list.
		/// </summary>
		public List<string> GetDistinctComName() {
			var lst = new List<string>();
			var sql = "select distinct ComName from BasementEnt_X";
			var ds = ExecuteDataSet(sql);
			if (ds.Tables.Count > 0) {
				var dt = ds.Tables[0];
				if (dt.Rows.Count > 0) {
					foreach (DataRow row in dt.Rows) {
						var comname = string.Empty;
						if (dt.Columns.Contains("ComName")) {
							comname = Convert.ToString(row["ComName"]);
						}
						lst.Add(comname);
					}
				}
			}
			return lst;
		}

		public int DelByKey(int floorID, string comName) {
			// Deletes all rows on the floor with that ComName, whatever their ComID.
			var sql = string.Format("delete from {0} where FloorID=@FloorID and ComName=@ComName", _tableName);
			var pars = new[] { 
                _dbHelper.GetParam2("@FloorID", floorID),
                _dbHelper.GetParam2("@ComName", comName), 
            };
			return this.ExecuteNonQuery(sql, pars);
		}


		public List<ModelBasementEntX> GetBasementEntXByFloorID(int FloorID,int ComTypeID) {
            // ComTypeID is matched against the components side's ComType; rows whose ComID has no
            // component are dropped.
            var sql = string.Format("select BasementEnt_X.*  from BasementEnt_X  inner join components on components.[id]=BasementEnt_X.[comid]  where BasementEnt_X.FloorID=@FloorID and components.ComType=@ComTypeID");
			var parameters = new DbParameter[]{
                 _dbHelper.GetParam2("@FloorID", FloorID),
                 _dbHelper.GetParam2("@ComTypeID",ComTypeID)
            };
			// "BasementEnt_X.*" returns only this table's columns, so ToEntity fills the usual
			// fields and nothing from components.
			var ds=ExecuteDataSet(sql, parameters);
			return ToEntity(ds);
		}


        /// <summary>
        /// 获取地下室的分区定义
        /// </summary>
        /// <param name="FloorID">层信息</param>
        /// <param name="majortype">专业类型 1建筑 3结构</param>
        /// <param name="worksegName">工作分区类型名称</param>
        /// <returns></returns>
        public ModelBasementEntX GetBasementEntX(int FloorID,int majortype,string worksegName) {
            // Only majortype 1 maps to 818; every other value, 3 or otherwise, maps to 5001. For
            // example, majortype 3 gives 5001 and majortype 2 also gives 5001.
            var comtype = majortype == 1 ? 818 : 5001;
            var sql = string.Format("select BasementEnt_X.*  from BasementEnt_X  inner join components on components.[id]=BasementEnt_X.[comid]  where BasementEnt_X.FloorID=@FloorID and ComType=@ComType and BasementEnt_X.ComName=@ComName");
            var parameters = new DbParameter[]{
                 _dbHelper.GetParam2("@FloorID", FloorID),
                 _dbHelper.GetParam2("@ComType",comtype),
                 _dbHelper.GetParam2("@ComName",worksegName)
            };
            var ds = ExecuteDataSet(sql, parameters);
            var lst = ToEntity(ds);
            // Several rows may match; the first row of the result is returned, or null when none
            // match.
            if (lst!=null && lst.Count > 0) {
                return lst[0];
            }
            return null;
        }
        /// <summary>
        /// 复制楼层下的基础分区表  -->2018-4-10追加
        /// </summary>
        /// <param name="orgFloorID">原始楼层ID</param>
        /// <param name="NewcomID">替换掉所有的分区ID</param>
        /// <param name="tarFloorID">目标楼层</param>
        /// <returns></returns>
        public int CopyFloorBasementEntX(int orgFloorID,int oldComID, int NewcomID, int tarFloorID) {
            // The IDs start at the current maximum plus one and rise by one per copied row, and all
            // copied rows get the target floor and the new component ID.
            var newid = GetMaxNum("id", "BasementEnt_X") + 1;
            // Each copied ID is newid plus the number of source rows with a smaller ID. For
            // example, source IDs 7, 9 and 12 with a current maximum of 40 give 41, 42 and 43, in
            // source ID order. ProId isn't listed, so it takes the column default.
            var sql = string.Format("insert into BasementEnt_X(ID,FloorID,ComID,ComName,EntInfo) " +
                                    "select {0}+(select count(1) from BasementEnt_X b2 where b2.ComId=@Comid and b2.FloorID=@FloorID and b2.ID<s.ID),{1},{2},ComName,EntInfo from BasementEnt_X s " +
                                    "where s.ComId=@Comid and  s.FloorID=@FloorID", newid, tarFloorID, NewcomID);
            // The parameters select the source rows, so @FloorID is the original floor, not
            // tarFloorID.
            var comparam = new[] { 
                _dbHelper.GetParam2("@FloorID", orgFloorID),
                _dbHelper.GetParam2("@Comid",oldComID), 
            };
            return this.ExecuteNonQuery(sql, comparam);
        }

        /// <summary>
        /// 2018-6-1追加 获取层下还有某些分区的分区定义.
        /// </summary>
        /// <param name="listFloorId"></param>
        /// <returns></returns>
        public List<ModelBasementEntX> GetCustomList(List<Int32> listFloorId) {
            // The IDs are joined into an IN list, so [3, 5] gives "FloorId in (3,5)". An empty
            // list returns null rather than an empty list.
            if (listFloorId.Count!=0) {
                var listsfid = string.Join(",",listFloorId);

                var wsql = string.Format($"select * from BasementEnt_X where FloorId in ({listsfid})");

                var ds = this.ExecuteDataSet(wsql);
                return this.ToEntity(ds);
            }
            return null;
        }

        public List<ModelBasementEntX> GetBasementEntXList() {
            // UNION removes duplicate rows, so a real name/type pair equal to a fixed '未分区' row
            // collapses into one. Only ComName and ComType are set by ToCustomEntity here; ID and
            // the other ints stay 0.
            var sql = @"select '未分区' as ComName,818 as ComType
                            union
                            select '未分区' as ComName,5001 as ComType
                            union
                            select distinct BasementEnt_X.ComName,components.ComType  from BasementEnt_X  inner join components on components.[id]=BasementEnt_X.[comid]";
            var ds = ExecuteDataSet(sql);
            return ToCustomEntity(ds);

        }

        public List<ModelBasementEntX> GetBasementEntXList(List<int> floorIDs, Dictionary<int, List<string>> worksegs) {
            // The temp table exists only on the connection that created it, so the connection is
            // opened and stored in DbConnection before any statement runs, and the temp table's
            // lifetime ends with this using block.
            using (var con=_dbHelper.CreateConnection(null)) {
                if (con.State != ConnectionState.Open)
                    con.Open();
                this.DbConnection = con;
                var sql = "create temp table worksegs(ComType int,WorkSegName text);";
                ExecuteNonQuery(sql);

                // Each dictionary key is a ComType formatted into the SQL, and each listed name is
                // bound as a parameter. A null name is stored as an empty string.
                foreach (var item in worksegs) {
                    foreach (var comname in item.Value) {
                        var child = string.Format("insert into worksegs(ComType,WorkSegName) values({0},@WorkSegName)", item.Key);
                        ExecuteNonQuery(child, new[] { _dbHelper.GetParam2("@WorkSegName", comname ?? "") });
                    }
                }
                // Returns the rows whose (ComName, ComType) pair was requested, on the given
                // floors, with floors filtered through components.floorid. Each fixed '未分区' row
                // appears with ID 0 only if its pair was also requested. For example, {818: ["A"]}
                // returns the 818-type rows named A.
                var sql2 = string.Format($@"
                             SELECT b.ID ID,
                                   b.ComName ComName,
                                   c.ComType ComType
                              FROM BasementEnt_X b
                                   INNER JOIN
                                   components c ON b.comid = c.id
                                   INNER JOIN
                                   worksegs w ON b.comname = w.WorkSegName AND
                                                 c.Comtype = w.Comtype
                            where c.floorid in ({string.Join(",",floorIDs)})
                            UNION
                            select e.* from(

                            SELECT 0,
                                   '未分区' AS ComName,
                                   818 AS ComType
                            UNION
                            SELECT 
                                   0,
                                   '未分区' AS ComName,
                                   5001 AS ComType) e inner join worksegs w ON e.comname = w.WorkSegName AND
                                                 e.Comtype = w.Comtype;");
                var ds = ExecuteDataSet(sql2);
                return ToCustomEntity(ds);
            }
            
        }

        /// <summary>
        /// 2018-6-8 获取总表所有的信息.
        /// </summary>
        /// <returns></returns>
        public List<ModelBasementEntX> GetCustomAllList() {
            // The inner joins drop rows that have no matching floor or ProjectModelCoordinate.
            // f.ldmbg and f.CG arrive as Height and CHeight, which ToCustomEntity maps.
            var sql = string.Format(@"SELECT b.*,
                                                f.ldmbg AS Height,
                                                f.CG AS CHeight,
                                                pm.BasePoint BasePoint
                                            FROM BasementEnt_X b
                                                INNER JOIN
                                                floor f ON b.FloorId = f.ID
                                                INNER JOIN
                                                ProjectModelCoordinate pm ON pm.proguid = b.proguid;");
            var ds=ExecuteDataSet(sql);
            return ToCustomEntity(ds);
        }

        /// <summary>
        /// 2018-7-30 专门用于创建构件构件公司的临时表用于工作分区信息的获取
        /// </summary>
        /// <param name="components"></param>
        public void CreateCompnonentTmpTable(List<ModelComponentTmpType> components) {
            // ComponentTypeTmp is read later by GenEntAndWorksegmentRes and
            // CreatEntAntWorksegTabkeIndex, so this must run first on the same connection. One row
            // is inserted per component.
            var createsql = "create temp  table ComponentTypeTmp(MajorType int ,ComType int ,ComName text,DefaultCalcItem text,DefaultCalcItemID text)";
            this.ExecuteNonQuery(createsql);
            string insertsql = "insert into ComponentTypeTmp(MajorType,ComType,ComName,DefaultCalcItem,DefaultCalcItemID) values (@MajorType,@ComType,@ComName,@DefaultCalcItem,@DefaultCalcItemID)";
            components.ForEach(item => {
                // Null calc items are stored as empty strings. The later join compares
                // DefaultCalcItem with calc item names, so such components match only rows whose
                // calc item name is empty.
                var pparams = new[] { 
                    _dbHelper.GetParam2("@MajorType",item.MajorType),
                    _dbHelper.GetParam2("@ComType",item.ComType),
                    _dbHelper.GetParam2("@ComName",item.ComName),
                    _dbHelper.GetParam2("@DefaultCalcItem",item.DefaultCalcItem??""),
                    _dbHelper.GetParam2("@DefaultCalcItemID",item.DefaultCalcItemID??""),
                };
                this.ExecuteNonQuery(insertsql,pparams);
            });
            
        }

        /// <summary>
        /// 用于生产楼层、分区和实体id关系表.
        /// </summary>
        public void GenEntAndWorksegmentRes(int subProjSeq) {
            // Rows are grouped by MajorType, FloorIndex and ObjID. Segment IDs 4 and 7 would give
            // a string such as "4_7" and a WorkSegmentID of 7, the maximum. Entities with no
            // matching segment get 0 through ifnull. In the inner query, ComType 5001 maps to
            // MajorType 3 and 818 maps to 1, and segments match by MajorType and name. subProjSeq
            // is formatted into the SQL.
            var sql = string.Format($@"
                         INSERT INTO slave.EntAndWorksegement (
                                                            MajorType,
                                                            FloorID,
                                                            ObjID,
                                                            WorkSegments,
                                                            WorkSegmentID
                                                        )
                            SELECT 
                                   MajorType,
                                   FloorIndex,
                                   ObjID,
                                   replace(group_concat(distinct worksegID),',','_') WorkSegments,
                                   Max(worksegID)
                              FROM (
                                       SELECT ce.ObjId,
                                              ce.EntityID,
                                              ct.MajorType,
                                              eqd.CalItemID,
                                              eqd.CalItemName,
                                              fi.floorid,
                                              fi.FloorIndex,
                                              ifnull(wsi.ID,0) AS worksegID
                                             
                                         FROM EntityQuantityDetail eqd
                                              INNER JOIN
                                              ComponentEntity ce ON eqd.EntityID = ce.entityID
                                              INNER JOIN
                                              floorInfo fi ON ce.floorid = fi.FloorID and ce.SubProjectSeq=fi.SubProjectSeq
                                              inner JOIN
                                              ComponentTypeTmp ct ON ct.DefaultCalcItem = eqd.CalItemName AND 
                                                                     ct.ComType = ce.ComType
                                              left JOIN
                                              (
                                                  SELECT baseEnt.ID,
                                                         w.MajorType,
                                                         w.WorkSegmentID,
                                                         w.WorkSegmentName,
                                                         baseEnt.FloorID
                                                    FROM WorkSegmentInfo w
                                                         INNER JOIN
                                                         (
                                                             SELECT b.ID,
                                                                    b.ComName,
                                                                    b.FloorID,
                                                                    (CASE c.ComType WHEN 5001 THEN 3 WHEN 818 THEN 1 ELSE 0 END) AS MajorType
                                                               FROM model.BasementEnt_X b
                                                                    INNER JOIN
                                                                    model.Components c ON b.ComID = c.ID
                                                           
                                                         )
                                                         baseEnt ON w.MajorType = baseEnt.MajorType AND 
                                                                    w.WorkSegmentName = baseEnt.ComName
                                              )
                                              wsi ON wsi.WorkSegmentID = eqd.WorkSegmentName AND 
                                                     wsi.FloorID = fi.FloorIndex
                                        WHERE eqd.SubProjectSeq = {subProjSeq} AND 
                                              eqd.Flag = 2 AND 
                                              ce.ComType <> 809
                                   )
                                   tempT
                             GROUP BY tempT.MajorType,tempT.FloorIndex, tempT.ObjID;"); 
            // The statement depends on ComponentTypeTmp and slave.EntAndWorksegement already
            // existing, and only quantity rows whose calc item name equals the component type's
            // DefaultCalcItem contribute.
            this.ExecuteNonQuery(sql);
        }

        public void CreatEntAntWorksegTabkeIndex(int subProjSeq) {
            // Objects not yet in the table are added with 0 for both segment columns, so this must
            // follow GenEntAndWorksegmentRes. The same batch then indexes the three grouping
            // columns.
            var sql = string.Format($@"insert into slave.EntAndWorksegement(MajorType,FloorID,ObjID,WorkSegments,WorkSegmentID )
                            select ct.majortype ,fi.floorindex,ce.objid,0,0
                            from ComponentEntity ce 
                                 inner join ComponentTypeTmp ct on ce.ComType=ct.comtype 
                                 inner join FloorInfo fi on fi.floorid=ce.floorid and fi.SubProjectSeq=ce.SubProjectSeq 
                            where ce.SubProjectSeq={subProjSeq} and objid not in(select objid from  slave.EntAndWorksegement);
                            create index slave.EntAndWorksegIndex on EntAndWorksegement(MajorType,FloorID,ObjID); ");
            this.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 构件各个构件所隶属的层级
        /// </summary>
        public void CreateEntAndWSegsRes() {
            // The relation table is created in the slave schema and must exist before either
            // insert method runs.
            var sql = "create table slave.EntAndWorksegement(MajorType int,ObjID int ,FloorID int,WorkSegments text,WorkSegmentID int);  ";
            this.ExecuteNonQuery(sql);
        }  

        /// <summary>
        /// Like ToEntity(DataSet), but it also maps ComType, Height, CHeight and BasePoint. These
        /// three ints are converted without a DBNull check. A fractional value is rounded by
        /// Convert.ToInt32 with ties to even: 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public List<ModelBasementEntX> ToCustomEntity(DataSet ds) {
            var lst = new List<ModelBasementEntX>();
            if (ds.Tables.Count > 0) {
                var dt = ds.Tables[0];
                if (dt.Rows.Count > 0) {
                    var isExistID = dt.Columns.Contains("ID");
                    var isExistFloorID = dt.Columns.Contains("FloorID");
                    var isExistComID = dt.Columns.Contains("ComID");
                    var isExistComName = dt.Columns.Contains("ComName");
                    var isExistComType = dt.Columns.Contains("ComType");
                    var isExistEntInfo = dt.Columns.Contains("EntInfo");
                    var isExistHeight = dt.Columns.Contains("Height");
                    var isExistCHeight = dt.Columns.Contains("CHeight");
                    var isExistBasePoint = dt.Columns.Contains("BasePoint");
                    foreach (DataRow row in dt.Rows) {
                        ModelBasementEntX obj = new ModelBasementEntX();
                        if (isExistID) {
                            if (row["ID"] == DBNull.Value) obj.ID = 0; else obj.ID = Convert.ToInt32(row["ID"]);
                        }
                        if (isExistFloorID) {
                            if (row["FloorID"] == DBNull.Value) obj.FloorID = 0; else obj.FloorID = Convert.ToInt32(row["FloorID"]);
                        }
                        if (isExistComID) {
                            if (row["ComID"] == DBNull.Value) obj.ComID = 0; else obj.ComID = Convert.ToInt32(row["ComID"]);
                        }
                        if (isExistComName) {
                            obj.ComName = Convert.ToString(row["ComName"]);
                        }
                        if (isExistEntInfo) {
                            obj.EntInfo = Convert.ToString(row["EntInfo"]);
                        }
                        if (isExistComType) {
                            obj.ComType = Convert.ToInt32(row["ComType"]);
                        }
                        if (isExistHeight) {
                            obj.Height =Convert.ToInt32(row["Height"]);
                        }
                        if (isExistCHeight) {
                            obj.CHeight = Convert.ToInt32(row["CHeight"]);
                        }
                        if (isExistBasePoint) {
                            obj.BasePoint =Convert.ToString(row["BasePoint"]);
                        }
                        lst.Add(obj);
                    }
                }
            }
            return lst;
        }

        public List<ModelBasementEntX> GetList() {
            // select * returns all table columns, which ToEntity probes by name.
            var sql = "select * from BasementEnt_X";
            using (var sr=ExecuteDataReader(sql)) {
                return ToEntity(sr);
            }
        }

        public List<int> GetWorkSegIDs(int floorid) {
            var lst = new List<int>();
            // Only id is read from each row; the order follows the database's return order.
            var sql = @"SELECT id,
                               floorid,
                               comid,
                               comname,
                               entinfo
                          FROM BasementEnt_X where floorid=@floorid ";
            var pm = _dbHelper.GetParam2("@floorid", floorid);
            using (var dr=ExecuteDataReader(sql,new[] {pm})) {
                while (dr.Read()) {
                    lst.Add(Convert.ToInt32(dr["id"]));
                }
            }
            return lst;
        }

        public List<int> GetWorkSegIDs(int floorid,List<string> worksegs) {
            var lst = new List<int>();
            // One placeholder is created per name, so ["A", "B"] gives "comname in
            // (@workseg0,@workseg1)", and the values are bound at the same indices below. A null
            // name is bound as an empty string.
            var names = worksegs.Select((item, index) => "@workseg" + index).ToList();
            var sql = string.Format(@"SELECT id,
                               floorid,
                               comid,
                               comname,
                               entinfo
                          FROM BasementEnt_X where floorid=@floorid and comname in ({0})",string.Join(",",names));
            var pm =_dbHelper.GetParam2("@floorid", floorid);
            var pars = new List<DbParameter> { pm };
            for (var i = 0; i < worksegs.Count; i++) {
                pars.Add(_dbHelper.GetParam2(names[i], worksegs[i] ?? ""));
            }
            using (var dr = ExecuteDataReader(sql, pars.ToArray())) {
                while (dr.Read()) {
                    lst.Add(Convert.ToInt32(dr["id"]));
                }
            }
            return lst;
        }
	}
}
