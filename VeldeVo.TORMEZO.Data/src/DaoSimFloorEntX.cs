/*
 * Maps rows of the per-floor SQLite entity tables (SimFloorEnt_X and SimFloorEnt_<n>) to
 * ModelSimFloorEntX objects and builds the SQL used to read, count, insert, update, delete and
 * compare them between revisions. Every query goes through helpers of the base class or through
 * _dbHelper; readers and DataSets are turned into models by the ToEntity overloads, which look up
 * columns by name and skip any column that is missing. Methods without an int id argument work on
 * the fixed SimFloorEnt_X table. The overloads that take id, floorID or tableKey add that number
 * to the table name. Revision logic treats a row as alive at version v when Rev <= v and DelRev is
 * 0 or greater than v.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// Data-access object for the floor entity tables; the int id argument of the overloads below
    /// chooses the table suffix, so Set(obj, 12) writes to SimFloorEnt_12 and never looks up a row
    /// with ID 12.
    /// </summary>
    public class DaoSimFloorEntX : DaoBasic
    {
        /// <summary>
        /// Stores the helper and the default table name and key in fields of the base class; these
        /// must be set before any query runs, because every method reads _dbHelper.
        /// </summary>
        public DaoSimFloorEntX(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;

            _tableName = "SimFloorEnt_X";
            _primaryKey = "ID";
        }

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a '...' SQL literal, for
        /// example a'b becomes a''b; null returns null, which string.Format then writes as empty
        /// text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the six typed parameters in the column order ID, ObjID, Tag, EntInfo, Rev,
        /// DelRev; the index assignments below depend on this order, and both Add and Set use these
        /// same names.
        /// </summary>
        public DbParameter[] GetParams(ModelSimFloorEntX obj)
        {
            DbParameter[] parameters = 
            {
                _dbHelper.GetParam("@ID", DbType.Int32),
                _dbHelper.GetParam("@ObjID", DbType.Int32),
                _dbHelper.GetParam("@Tag", DbType.Int32),
                _dbHelper.GetParam("@EntInfo", DbType.Binary),
                _dbHelper.GetParam("@Rev", DbType.Int32),
                _dbHelper.GetParam("@DelRev", DbType.Int32),

            };
            // Values are copied from the model as they are, so an EntInfo of null is passed to the
            // provider as null instead of DBNull.
            parameters[0].Value = obj.ID;
            parameters[1].Value = obj.ObjID;
            parameters[2].Value = obj.Tag;
            parameters[3].Value = obj.EntInfo;
            parameters[4].Value = obj.Rev;
            parameters[5].Value = obj.DelRev;

            return parameters;
        }

        public List<ModelSimFloorEntX> Get()
        {
            return GetByField("1", 1);
        }

        public List<ModelSimFloorEntX> GetByField(string fieldName, object val)
        {
            string cmdText = string.Format("select ID, ObjID, Tag, EntInfo, Rev, DelRev from SimFloorEnt_X where {0}=@{0}",
                fieldName);
            DbParameter[] ps =
            {
                _dbHelper.GetParam2("@"+fieldName, val)
            };

            // The reader is disposed when ToEntity returns, so every row is read into the list
            // before the using block ends.
            using (DbDataReader dr = ExecuteDataReader(cmdText, ps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Returns the first row with that ID, or null when no row matches.
        /// </summary>
        public ModelSimFloorEntX GetById(object val)
        {
            List<ModelSimFloorEntX> list = GetByField("ID", val);
            return list.Count > 0 ? list[0] : null;
        }


        /// <summary>
        /// Builds a filtered select; ComposeCondition fills parms with the condition values, and
        /// its text follows the word "where" directly, with no space added here.
        /// </summary>
        public List<ModelSimFloorEntX> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            stbSql.Append("select ID, ObjID, Tag, EntInfo, Rev, DelRev from SimFloorEnt_X where");
            stbSql.Append(condition);

            // Sorting is optional; when sortFields is null no order clause is added and row order
            // is whatever SQLite returns.
            if (sortFields != null)
            {
                stbSql.Append(ComposeSort(sortFields));
            }

            using (DbDataReader dr = ExecuteDataReader(stbSql.ToString(), parms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Wraps one field/value pair in a dictionary so that single and multi-condition counts
        /// share a single query builder.
        /// </summary>
        public int GetCount(string fieldName,object val)
        {
            return GetCount(new Dictionary<string,object>(){ {fieldName, val} });
        }

        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            stbSql.Append("select count(1) from SimFloorEnt_X where");
            stbSql.Append(condition);

            // ExecuteScalar may give null or DBNull when nothing comes back; both are treated as a
            // count of 0 so that callers can compare with 0 directly.
            object result = ExecuteScalar(stbSql.ToString(), parms.ToArray());
            if (result == null || result is DBNull)
            {
                return 0;
            }
            // SQLite returns count(1) as a 64-bit integer; Convert.ToInt32 narrows it and throws
            // OverflowException if the value does not fit.
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Checks by primary key; true when at least one row has that ID.
        /// </summary>
        public bool IsExist(object pId)
        {
            return GetCount("ID", pId) > 0;
        }

        public bool IsExist(string fieldName,object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        /// <summary>
        /// ID is both set and matched, so the row whose ID equals obj.ID gets every other column
        /// from obj; the return value is the number of rows changed, 0 when no row has that ID.
        /// </summary>
        public int Set(ModelSimFloorEntX obj)
        {
            string cmdText = "update SimFloorEnt_X set ID=@ID , ObjID=@ObjID , Tag=@Tag , EntInfo=@EntInfo , Rev=@Rev , DelRev=@DelRev where ID=@ID ";

            return ExecuteNonQuery(cmdText, GetParams(obj));
        }

        /// <summary>
        /// The condition is composed before the values, so parms holds the condition parameters
        /// first and the value parameters after them.
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            string value = ComposeValue(values, parms);

            stbSql.Append("update SimFloorEnt_X set ");
            stbSql.Append(value);
            // The condition text is put after " where " here, while the select and count builders
            // put it straight after "where".
            stbSql.Append(" where "+condition);

            return ExecuteNonQuery(stbSql.ToString(), parms.ToArray());
        }

        /// <summary>
        /// Deletes by primary key; the ID comes in as a string and is bound through GetParam2 like
        /// any other value.
        /// </summary>
        public int Del(string pId)
        {
            return DelByField("ID", pId);
        }

        /// <summary>
        /// Same field-name pattern as GetByField; DelByField("ObjID", 5) deletes every row whose
        /// ObjID is 5 and returns that count.
        /// </summary>
        public int DelByField(string fieldName, object val)
        {
            string cmdText = string.Format("delete from SimFloorEnt_X where {0}=@{0}", fieldName);
            DbParameter[] ps = 
            {
                _dbHelper.GetParam2("@"+fieldName,val)
            };

            return ExecuteNonQuery(cmdText,ps);
        }

        /// <summary>
        /// With conditions that hold for every row, every row of the table is deleted.
        /// </summary>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            stbSql.Append("delete from SimFloorEnt_X where ");
            stbSql.Append(condition);

            return ExecuteNonQuery(stbSql.ToString(), parms.ToArray());
        }

        /// <summary>
        /// Inserts all six columns, including ID, so the caller supplies the key; the return value
        /// is the row count reported by ExecuteNonQuery.
        /// </summary>
        public int Add(ModelSimFloorEntX obj)
        {
            string cmdText = "insert into SimFloorEnt_X(ID, ObjID, Tag, EntInfo, Rev, DelRev) values ( @ID , @ObjID , @Tag , @EntInfo , @Rev , @DelRev )";

            return ExecuteNonQuery(cmdText,GetParams(obj));
        }

        /// <summary>
        /// Only the first table of the DataSet is read; an empty DataSet or a table with no rows
        /// gives an empty list, never null.
        /// </summary>
        public List<ModelSimFloorEntX> ToEntity(DataSet ds)
        {
            List<ModelSimFloorEntX> list = new List<ModelSimFloorEntX>();

            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table rather than once per row, so a
                    // query that selects only some columns, such as a bare ObjID list, still maps
                    // and leaves the other properties at their defaults.
                    bool existID = dt.Columns.Contains("ID");
                    bool existObjID = dt.Columns.Contains("ObjID");
                    bool existTag = dt.Columns.Contains("Tag");
                    bool existEntInfo = dt.Columns.Contains("EntInfo");
                    bool existRev = dt.Columns.Contains("Rev");
                    bool existDelRev = dt.Columns.Contains("DelRev");

                    foreach (DataRow dr in dt.Rows)
                    {
                        // A new model is made for each row; properties whose column is absent keep
                        // whatever the model's constructor gives them.
                        var entity = new ModelSimFloorEntX();
                        
                        //ID
						if(existID)
						{
							// DBNull in an integer column becomes 0, so a stored NULL and a stored
							// 0 cannot be told apart after mapping.
							if(dr["ID"]==DBNull.Value) entity.ID=0;
							else entity.ID=Convert.ToInt32(dr["ID"]);
						}
						//ObjID
						if(existObjID)
						{
							if(dr["ObjID"]==DBNull.Value) entity.ObjID=0;
							else entity.ObjID=Convert.ToInt32(dr["ObjID"]);
						}
						//Tag
						if(existTag)
						{
							if(dr["Tag"]==DBNull.Value) entity.Tag=0;
							else entity.Tag=Convert.ToInt32(dr["Tag"]);
						}
						//EntInfo
						if(existEntInfo)
						{
							// EntInfo is cast directly to byte[]; a NULL blob becomes null, and a
							// value stored as anything other than a blob makes the cast throw
							// InvalidCastException.
							if(dr["EntInfo"]==DBNull.Value) entity.EntInfo=null;
							else entity.EntInfo = (byte[])dr["EntInfo"];
						}
						//Rev
						if(existRev)
						{
							if(dr["Rev"]==DBNull.Value) entity.Rev=0;
							else entity.Rev=Convert.ToInt32(dr["Rev"]);
						}
						//DelRev
						if(existDelRev)
						{
							if(dr["DelRev"]==DBNull.Value) entity.DelRev=0;
							else entity.DelRev=Convert.ToInt32(dr["DelRev"]);
						}

                        list.Add(entity);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Reader version of the mapper; a null reader or one with no rows gives an empty list. The
        /// reader is only read forward and is not closed here, as the caller owns it.
        /// </summary>
        public List<ModelSimFloorEntX> ToEntity(DbDataReader dr)
        {
            List<ModelSimFloorEntX> list = new List<ModelSimFloorEntX>();

            try
            {
                if (dr != null)
                {
                    if (dr.HasRows)
                    {
                        // Column presence is checked before the first Read, using the reader's
                        // schema, so the same mapper serves both "select *" and column-list
                        // queries.
                        bool existID=IsExistColumn(dr, "ID");
                        bool existObjID=IsExistColumn(dr, "ObjID");
                        bool existTag=IsExistColumn(dr, "Tag");
                        bool existEntInfo=IsExistColumn(dr, "EntInfo");
                        bool existRev=IsExistColumn(dr, "Rev");
                        bool existDelRev=IsExistColumn(dr, "DelRev");
                        // Each Read moves to the next row; the loop ends when the reader is
                        // exhausted, consuming it entirely.
                        while (dr.Read())
                        {
                            ModelSimFloorEntX entity = new ModelSimFloorEntX();

                            //ID
							if(existID)
							{
								// Each column follows the same rule as the DataSet mapper: DBNull
								// becomes 0 for integers, and other values go through
								// Convert.ToInt32.
								if(dr["ID"]==DBNull.Value) entity.ID=0;
								else entity.ID=Convert.ToInt32(dr["ID"]);
							}
							//ObjID
							if(existObjID)
							{
								if(dr["ObjID"]==DBNull.Value) entity.ObjID=0;
								else entity.ObjID=Convert.ToInt32(dr["ObjID"]);
							}
							//Tag
							if(existTag)
							{
								if(dr["Tag"]==DBNull.Value) entity.Tag=0;
								else entity.Tag=Convert.ToInt32(dr["Tag"]);
							}
							//EntInfo
							if(existEntInfo)
							{
								// A NULL blob maps to null, so callers must check EntInfo before
								// using its length.
								if(dr["EntInfo"]==DBNull.Value) entity.EntInfo=null;
								else entity.EntInfo = (byte[])dr["EntInfo"];
							}
							//Rev
							if(existRev)
							{
								if(dr["Rev"]==DBNull.Value) entity.Rev=0;
								else entity.Rev=Convert.ToInt32(dr["Rev"]);
							}
							//DelRev
							if(existDelRev)
							{
								if(dr["DelRev"]==DBNull.Value) entity.DelRev=0;
								else entity.DelRev=Convert.ToInt32(dr["DelRev"]);
							}

                            list.Add(entity);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception raised while reading is rethrown to the caller, and the list built
                // so far is discarded.
                throw e;
            }

            return list;
        }

        /// <summary>
        /// Paged read of a numbered table; the "1"=1 trick from Get() selects all rows, and
        /// limitNum and offsetNum choose the page.
        /// </summary>
        public List<ModelSimFloorEntX> GetList(int id, int limitNum, int offsetNum)
        {
            return GetByField("1", 1, id, limitNum, offsetNum);
        }

        public List<ModelSimFloorEntX> GetByField(string fieldName, object val, int id, int limitNum, int offsetNum)
        {
            string cmdText = string.Format("select * from SimFloorEnt_" + id + " where {0}=@{0} limit {1} offset {2}",
                fieldName, limitNum, offsetNum);
            DbParameter[] ps =
            {
                _dbHelper.GetParam2("@"+fieldName, val)
            };

            using (DbDataReader dr = ExecuteDataReader(cmdText, ps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Same as the single-table GetByField, but reads SimFloorEnt_&lt;id&gt; with "select *",
        /// leaving ToEntity to map whichever columns that table has.
        /// </summary>
        public List<ModelSimFloorEntX> GetByField(string fieldName, object val, int id)
        {
            string cmdText = string.Format("select * from SimFloorEnt_{0} where {1}=@{1}",
                id, fieldName);
            DbParameter[] ps =
			{
				_dbHelper.GetParam2("@"+fieldName, val)
			};

            using (DbDataReader dr = ExecuteDataReader(cmdText, ps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Returns the first row with that ID in SimFloorEnt_&lt;id&gt;, or null when none matches.
        /// </summary>
        public ModelSimFloorEntX GetById(object val, int id)
        {
            List<ModelSimFloorEntX> list = GetByField("ID", val, id);
            return list.Count > 0 ? list[0] : null;
        }


        /// <summary>
        /// Same builder as Get(conditions, sortFields) aimed at SimFloorEnt_&lt;id&gt;; the
        /// condition text again follows "where" with no space added.
        /// </summary>
        public List<ModelSimFloorEntX> Get(int id, Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            stbSql.Append("select ID, ObjID, Tag, EntInfo, Rev, DelRev from SimFloorEnt_" + id + " where");
            stbSql.Append(condition);

            if (sortFields != null)
            {
                stbSql.Append(ComposeSort(sortFields));
            }

            using (DbDataReader dr = ExecuteDataReader(stbSql.ToString(), parms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// Wraps one pair so that it shares the dictionary count builder of table
        /// SimFloorEnt_&lt;id&gt;.
        /// </summary>
        public int GetCount(string fieldName, object val, int id)
        {
            return GetCount(new Dictionary<string, object>() { { fieldName, val } }, id);
        }

        public int GetCount(Dictionary<string, object> conditions, int id)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            stbSql.Append("select count(1) from SimFloorEnt_" + id + " where");
            stbSql.Append(condition);

            // As in the single-table count, a null or DBNull result becomes 0 and any other value
            // is narrowed to int.
            object result = ExecuteScalar(stbSql.ToString(), parms.ToArray());
            if (result == null || result is DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// pId is the row's ID value and id is the table suffix; IsExist(7, 3) looks for ID 7 in
        /// SimFloorEnt_3.
        /// </summary>
        public bool IsExist(object pId, int id)
        {
            return GetCount("ID", pId, id) > 0;
        }

        public bool IsExist(string fieldName, object val, int id)
        {
            return GetCount(fieldName, val, id) > 0;
        }

        public bool IsExist(Dictionary<string, object> conditions, int id)
        {
            return GetCount(conditions, id) > 0;
        }

        /// <summary>
        /// Updates the row of SimFloorEnt_&lt;id&gt; whose ID equals obj.ID, using the same six
        /// parameters as Add.
        /// </summary>
        public int Set(ModelSimFloorEntX obj, int id)
        {
            string cmdText = string.Format("update SimFloorEnt_{0} set ID=@ID , ObjID=@ObjID , Tag=@Tag , EntInfo=@EntInfo , Rev=@Rev , DelRev=@DelRev where ID=@ID ", id);

            return ExecuteNonQuery(cmdText, GetParams(obj));
        }

        /// <summary>
        /// Condition parameters go into parms before value parameters, as in the single-table
        /// version.
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions, int id)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            string value = ComposeValue(values, parms);

            stbSql.Append("update SimFloorEnt_" + id + " set ");
            stbSql.Append(value);
            stbSql.Append(" where " + condition);

            return ExecuteNonQuery(stbSql.ToString(), parms.ToArray());
        }

        /// <summary>
        /// Deletes by primary key from SimFloorEnt_&lt;id&gt;; the key is bound as a parameter.
        /// </summary>
        public int Del(string pId, int id)
        {
            return DelByField("ID", pId, id);
        }

        /// <summary>
        /// The table suffix is placeholder 0 and the field name placeholder 1, which is used both
        /// as the column and as the parameter name.
        /// </summary>
        public int DelByField(string fieldName, object val, int id)
        {
            string cmdText = string.Format("delete from SimFloorEnt_{0} where {1}=@{1}", id, fieldName);
            DbParameter[] ps = 
            {
                _dbHelper.GetParam2("@"+fieldName,val)
            };

            return ExecuteNonQuery(cmdText, ps);
        }

        /// <summary>
        /// Removes every row of SimFloorEnt_&lt;id&gt; that matches the composed condition and
        /// returns the count.
        /// </summary>
        public int Del(Dictionary<string, object> conditions, int id)
        {
            StringBuilder stbSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string condition = ComposeCondition(conditions, parms);
            stbSql.Append("delete from SimFloorEnt_" + id + " where ");
            stbSql.Append(condition);

            return ExecuteNonQuery(stbSql.ToString(), parms.ToArray());
        }

        /// <summary>
        /// Insert into a numbered table; the column list and parameter names match GetParams, so
        /// any new column has to be added in both places.
        /// </summary>
        public int Add(ModelSimFloorEntX obj, int id)
        {
            string cmdText = string.Format("insert into SimFloorEnt_{0}(ID, ObjID, Tag, EntInfo, Rev, DelRev) values ( @ID , @ObjID , @Tag , @EntInfo , @Rev , @DelRev )", id);

            return ExecuteNonQuery(cmdText, GetParams(obj));
        }

        /// <summary>
        /// Builds the entity query in layers: the entity table, optionally joined with work
        /// segments; then joined to SimFloor_&lt;floorID&gt; and Components and filtered by
        /// project; then filtered by revision; then wrapped with the caller's select list and
        /// optional paging. The resulting SQL is returned, not executed.
        /// </summary>
        public string GenQueryStatement(int floorID, string proGuid, string fields, bool isProcessWorkSeg,
            Tuple<int, int> page = null, int? ver = null, string modelAliasName = "", string slaveAliasName = "slave")
        {

            string sql = "";
            string entSql = "";
            // A non-empty modelAliasName qualifies the floor tables and Components with that
            // schema name, for example m.SimFloorEnt_4, so the query can address a database
            // attached under that alias.
            if (!string.IsNullOrEmpty(modelAliasName))
            {
                entSql = string.Format(@"{0}.SimFloorEnt_{1}", modelAliasName, floorID);
            }
            else
            {
                entSql = string.Format(@"SimFloorEnt_{0}", floorID);
            }
            // Work segments come from EntAndWorksegement in the database named by slaveAliasName;
            // the left join keeps entities without a segment, and ifnull turns their MajorType
            // into 0.
            if (isProcessWorkSeg)
            {
                entSql = string.Format(@"select ent.*,ew.WorkSegments,ifnull(ew.MajorType,0) MajorType from {0} ent left join {1}.EntAndWorksegement ew on ent.objid=ew.objid", entSql, slaveAliasName);
            }
            // proGuid goes into a quoted literal after EscapeSql; the inner Format builds the
            // text, which then passes through string.Format once more with no arguments.
            sql = string.Format(string.Format(@"select sfe.*, com.ComType,com.FloorID
                        from ({0}) sfe 
                        inner join {1}SimFloor_{2} sf on sf.ObjID = sfe.ObjID 
                        inner join {3}Components com on com.[ID] = sf.ComID
                        where sf.ProGuid='{4}'", entSql, string.IsNullOrEmpty(modelAliasName) ? "" : modelAliasName + ".",
            floorID, string.IsNullOrEmpty(modelAliasName) ? "" : modelAliasName + ".", EscapeSql(proGuid)));
            // A null ver applies no revision filter, so every stored revision of every entity in
            // the project is returned.
            if (ver != null)
            {
                // For ver 0, each objid keeps only the row or rows at its highest rev in the
                // entity source, and only if that row's delrev is 0; the max is taken over the
                // whole entity source, not only the project-filtered rows.
                if (ver == 0)
                {
                    // 最新版：获取每个实体的最后一次修改
                    sql = string.Format(@"select a.* from ({0}) as a
                        inner join (
                                    SELECT objid, max(rev) as rev FROM ({1})
                                    GROUP BY objid) as p 
                        on a.[objid]=p.objid and a.rev=p.rev
                        where a.delrev=0", sql, entSql);
                }
                else
                {
                    //0表示最新  大于0表示查询某个版本
                    sql = string.Format(@"SELECT a.*
                        FROM ({0}) a 
                        WHERE rev={1} or delrev={2}", sql, ver, ver);
                }


            }

            // page.Item1 is a zero-based page index and page.Item2 the page size; page (2, 20)
            // gives limit 20 offset 40.
            if (page != null)
            {
                sql = string.Format(@"select {0} from ({1})  SimFloorEnt limit {2} offset {3}", fields,
                            sql, page.Item2, page.Item1 * page.Item2);
            }
            else
            {
                // fields is inserted as the select list without checks, so callers pass either
                // column names or aggregates such as " count(1) count".
                sql = string.Format(@"select {0}  from ({1}) SimFloorEnt ", fields, sql);
            }
            return sql;
        }

        /// <summary>
        /// 按楼层id获取楼层下所有实体
        /// </summary>
        /// <param name="floorId">楼层id</param>
        /// <param name="ver">版本</param>
        /// <returns>SimFloorEnt_X表列表</returns>
        public DbDataReader GetAllEntByFloorId(int floorId, string proGuid, string flieds, bool isProcessWorkSeg, Tuple<int, int> page, int? ver)
        {
            // Uses the default aliases: no model alias and "slave" for the work-segment database.
            // Unlike the list readers above, the reader is returned open, so the caller reads and
            // disposes it.
            string sql = GenQueryStatement(floorId, proGuid, flieds, isProcessWorkSeg, page, ver);
            return ExecuteDataReader(sql);
        }


        public int GetAllEntCountByFloorId(int floorId, string proGuid, int? ver)
        {
            string sql = "";
            // Reuses the full query with an aggregate as the select list and no paging or work
            // segments, so the count follows the same project and version filters as
            // GetAllEntByFloorId.
            sql = GenQueryStatement(floorId, proGuid, " count(1) count", false, null, ver);
            return ExecuteIntScalar(sql);
        }


        public int GetEntInfoByteSize(int floorId, string proGuid, int? ver)
        {
            string sql = "";
            // length() of a blob in SQLite is its byte count, so this sums the EntInfo sizes of
            // the selected rows under the same filters as the count.
            sql = GenQueryStatement(floorId, proGuid, " sum(length(EntInfo)) size", false, null, ver);
            return ExecuteIntScalar(sql);
        }

        public DataSet GetAllEntInfoByFloorId(int floorId)
        {
            // floorId fills both SimFloorEnt_ and SimFloor_ through the same placeholder; there is
            // no project filter, and the join to ProjectModelCoordinate by ProGuid adds each
            // entity's BasePoint.
            string sql = string.Format(@"select sfe.ObjID, sf.ComID, com.ComType, com.FloorID, sfe.[Tag], sfe.EntInfo, pmc.BasePoint 
                        from SimFloorEnt_{0} sfe inner join SimFloor_{0} sf on sf.ObjID = sfe.ObjID 
                        inner join Components com on com.[ID] = sf.ComID
                        inner join ProjectModelCoordinate pmc on sf.ProGuid=pmc.ProGuid", floorId);
            // Runs with no parameters and returns the whole DataSet, leaving the caller to read
            // the first table.
            return ExecuteDataSet(sql, null);
        }

        /// <summary>
        /// 修改本地存储的模型实体
        /// </summary>
        /// <param name="tableKey">楼层id 用来确定表名</param>
        /// <param name="tag">位置的几何体信息（精确）</param>
        /// <param name="entInfo">实体信息</param>
        /// <param name="objId">实体库主键ObjId</param>
        /// <returns></returns>
        public int CustomSet(int tableKey, int tag, byte[] entInfo, int objId)
        {
            // Matches on ObjId instead of the ID key, so every row of that ObjId in the table gets
            // the new Tag and EntInfo; Rev and DelRev are left as they are.
            string sql = "update SimFloorEnt_" + tableKey + " Set Tag=@Tag , EntInfo=@EntInfo Where ObjId=@ObjId";
            DbParameter[] param = {
                 _dbHelper.GetParam2("@Tag",tag),
                 _dbHelper.GetParam2("@EntInfo",entInfo),
                 _dbHelper.GetParam2("@ObjId",objId)
            };
            // Returns the number of rows changed; 0 means no row of that table has this ObjId.
            return ExecuteNonQuery(sql, param);
        }

        /// <summary>
        /// floorid is a string appended to the table name, and the existence check is handed to
        /// _dbHelper.IsExist.
        /// </summary>
        public bool IsExistSimFloorEnt(string floorid)
        {
            return _dbHelper.IsExist(string.Format("SimFloorEnt_{0}", floorid));
        }


        public int GetAllScffoldCount(string proGuid)
        {
            // Counts the rows of SimFloorEnt_AllFloor for one project; the project id sits in a
            // quoted literal after EscapeSql.
            string cmdSql = string.Format(
                @"select count(1) from SimFloorEnt_AllFloor scfffold where scfffold.proguid='{0}'", EscapeSql(proGuid));
            return ExecuteIntScalar(cmdSql);
        }

        public DbDataReader GetAllScffold(DbConnection conn, string proGuid)
        {
            // ID and ObjID are joined into one text key, so ID 7 with ObjID 12 gives "7_12";
            // ComType and Tag come back as constant 0 and Rev and DelRev are not selected.
            string cmdSql = string.Format(
                @"select ID||'_'||ObjID as ObjID,EntInfo, 0 as ComType , 0 as Tag from SimFloorEnt_AllFloor scfffold where scfffold.proguid='{0}'", EscapeSql(proGuid));
            // Runs on the connection the caller passes in, and the reader is returned open for the
            // caller to consume and close.
            return _dbHelper.ExecuteReader(conn, CommandType.Text, cmdSql);
        }


        public List<ModelSimFloorEntX> FindUpdateEnt(DbConnection conn, int tableKey, int localTableKey)
        {
            // Reads entities from the database attached as BB whose SimFloor row matches a row of
            // TempSimFloor_<localTableKey> on OldComid and Handle but has a different GjCode;
            // newObjId is the ObjId taken from the temp-table row.
            string cmdStr =
                string.Format(@"SELECT Ent.*,
                                               Result3.ObjId AS newObjId
                                          FROM BB.SimFloorEnt_{0} Ent
                                               INNER JOIN
                                               (
                                                   SELECT S.objid AS OldObjId,
                                                          S.Gjcode AS NewGjCode,
                                                          Result2.*
                                                     FROM TempSimFloor_{1} Result2
                                                          INNER JOIN
                                                          BB.SimFloor_{0} S ON S.OldComid = Result2.OldComid AND 
                                                                               S.Handle = Result2.Handle AND 
                                                                               S.GjCode <> Result2.GjCode
                                               )
                                               RESULT3 ON Ent.Objid = RESULT3.oldobjid;",
                    tableKey, localTableKey);
            // The reader is consumed by ToCustomEntity inside the using block, so the returned
            // list no longer depends on the connection.
            using (DbDataReader reader = _dbHelper.ExecuteReader(conn, CommandType.Text, cmdStr))
            {
                return ToCustomEntity(reader);
            }
        }

        public List<ModelSimFloorEntX> FindAddEnt(DbConnection conn, int tableKey, int localTableKey)
        {
            // Left join plus "p.oldcomid IS NULL" keeps only BB floor rows with oldcomid above 0
            // that have no OldComid/Handle match in the temp table; their entity rows are
            // returned.
            string cmdStr =
                string.Format(@"SELECT Ent.*
                                          FROM BB.SimFloorEnt_{0} Ent
                                               INNER JOIN
                                               (
                                                   SELECT S.*
                                                     FROM BB.SimFloor_{0} AS S
                                                          LEFT JOIN
                                                          TempSimFloor_{1} AS p ON s.oldcomid = p.oldcomid AND 
                                                                                   s.handle = p.handle
                                                    WHERE p.oldcomid IS NULL AND 
                                                          S.oldcomid > 0
                                               )
                                               RESULT1 ON RESULT1.objid = Ent.objid;", tableKey, localTableKey);
            // The plain mapper is used because this query has no newObjId column.
            using (DbDataReader reader = _dbHelper.ExecuteReader(conn, CommandType.Text, cmdStr))
            {
                return ToEntity(reader);
            }
        }

        /// <summary>
        /// Same mapping as ToEntity(DbDataReader), plus NewObjId, which FindUpdateEnt uses to carry
        /// the matched temp-table ObjId; when the column is absent NewObjId keeps its default.
        /// </summary>
        public List<ModelSimFloorEntX> ToCustomEntity(DbDataReader dr)
        {
            List<ModelSimFloorEntX> list = new List<ModelSimFloorEntX>();

            try
            {
                if (dr != null)
                {
                    if (dr.HasRows)
                    {
                        // Presence flags are computed once, before the first Read, from the
                        // reader's schema.
                        bool existID = IsExistColumn(dr, "ID");
                        bool existObjID = IsExistColumn(dr, "ObjID");
                        bool existTag = IsExistColumn(dr, "Tag");
                        bool existEntInfo = IsExistColumn(dr, "EntInfo");
                        bool existRev = IsExistColumn(dr, "Rev");
                        bool existDelRev = IsExistColumn(dr, "DelRev");
                        bool existNewObjId = IsExistColumn(dr, "NewObjId");
                        // Every row yields one model; an empty reader skips the loop and gives an
                        // empty list.
                        while (dr.Read())
                        {
                            ModelSimFloorEntX entity = new ModelSimFloorEntX();

                            //ID
                            if (existID)
                            {
                                // DBNull integers become 0 and blobs become null, matching the
                                // other mappers.
                                if (dr["ID"] == DBNull.Value) entity.ID = 0;
                                else entity.ID = Convert.ToInt32(dr["ID"]);
                            }
                            //ObjID
                            if (existObjID)
                            {
                                if (dr["ObjID"] == DBNull.Value) entity.ObjID = 0;
                                else entity.ObjID = Convert.ToInt32(dr["ObjID"]);
                            }
                            //Tag
                            if (existTag)
                            {
                                if (dr["Tag"] == DBNull.Value) entity.Tag = 0;
                                else entity.Tag = Convert.ToInt32(dr["Tag"]);
                            }
                            //EntInfo
                            if (existEntInfo)
                            {
                                if (dr["EntInfo"] == DBNull.Value) entity.EntInfo = null;
                                else entity.EntInfo = (byte[])dr["EntInfo"];
                            }
                            //Rev
                            if (existRev)
                            {
                                if (dr["Rev"] == DBNull.Value) entity.Rev = 0;
                                else entity.Rev = Convert.ToInt32(dr["Rev"]);
                            }
                            //DelRev
                            if (existDelRev)
                            {
                                if (dr["DelRev"] == DBNull.Value) entity.DelRev = 0;
                                else entity.DelRev = Convert.ToInt32(dr["DelRev"]);
                            }

                            // The select aliases the column as newObjId while the lookup here uses
                            // NewObjId, so whether it is found depends on how IsExistColumn and
                            // the reader compare names.
                            if (existNewObjId)
                            {
                                if (dr["NewObjId"] == DBNull.Value) entity.NewObjId = 0;
                                else entity.NewObjId = Convert.ToInt32(dr["NewObjId"]);
                            }

                            list.Add(entity);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from reading or conversion are rethrown, and no partial list is
                // returned.
                throw e;
            }
            return list;
        }

        /// <summary>
        /// 获取新增构件
        /// </summary>
        /// <param name="subProjSq">模型服务器 版本</param>
        /// <param name="floorid"></param>
        /// <param name="v1">该用户本地的最该版本</param>
        /// <param name="v2">最新版本</param>
        /// <returns></returns>
        public DataTable GetAddEnts(int subProjSq,string floorid, int v1, int v2)
        {
            // Returns components of the floor and sub-project first added in (v1, v2] and not
            // deleted by v2; with v1=5 and v2=8, rev 6 with delrev 0 or 9 is included, but rev 6
            // with delrev 8 is not.
            string sql = string.Format(@"
                            SELECT distinct objid,ComType, FloorIndex FloorId
                              FROM (
                                       SELECT c.ObjId,c.ComType,f.FloorIndex,c.rev,c.delrev
                                         FROM ComponentEntity c
                                              INNER JOIN
                                              FloorInfo f ON c.floorid = f.floorid AND 
                                                             c.SubProjectSeq = f.SubProjectSeq
                                        WHERE f.floorid = '{0}' AND 
                                              c.subprojectSeq = {1}
                                   )
                                   commponents
                             WHERE commponents.rev >{2} AND 
                                   commponents.rev <= {3} AND 
                                   (commponents.delrev = 0 or  commponents.delrev > {4})
                             group by objid;
                            ", EscapeSql(floorid), subProjSq, v1, v2, v2);
            // A null DataSet or one without tables gives an empty DataTable, so callers never
            // receive null.
            DataSet ds = ExecuteDataSet(sql);
            if (ds == null || ds.Tables.Count < 1)
            {
                return new DataTable();
            }
            return ds.Tables[0];
        }


        /// <summary>
        /// 获取删除构件
        /// </summary>
        /// <param name="subProjSq">模型服务器 版本</param>
        /// <param name="floorid">楼层</param>
        /// <param name="v1">该用户本地的最该版本</param>
        /// <param name="v2">最新版本</param>
        /// <returns></returns>
        public DataTable GetDelEnts(int subProjSq, string floorid, int v1, int v2)
        {
            // Returns components that existed at v1 (rev <= v1) and were deleted in (v1, v2]; with
            // v1=5 and v2=8, rev 3 with delrev 7 is included, while delrev 9 or rev 6 is not.
            string sql =
                string.Format(@"SELECT distinct objid,
                                   ComType,
                                   FloorIndex FloorId
                              FROM (
                                       SELECT c.ObjId,c.ComType,f.FloorIndex,c.rev,c.delrev
                                         FROM ComponentEntity c
                                              INNER JOIN
                                              FloorInfo f ON c.floorid = f.floorid AND 
                                                             c.SubProjectSeq = f.SubProjectSeq
                                        WHERE f.floorid = '{0}' AND 
                                              c.subprojectSeq = {1}
                                   )
                                   commponents
                             WHERE commponents.rev <= {2} AND 
                                   commponents.delrev > {3} AND 
                                   commponents.delrev <= {4}
                             GROUP BY objid;",EscapeSql(floorid),subProjSq,v1,v1,v2);
            // Like the add query, a missing result becomes an empty DataTable.
            DataSet ds = ExecuteDataSet(sql);
            if (ds == null || ds.Tables.Count < 1)
            {
                return new DataTable();
            }
            return ds.Tables[0];
        }


        public DataTable GetUpdateEntsOfUpdateQuantity(int subProjSq, string floorid, int v1, int v2)
        {

            // The v1 CTE lists quantity records whose latest revision up to v1 in the sub-project
            // is still alive at v1; mainUpdate takes each of those records that has a newer live
            // revision in (v1, v2] and keeps its highest rev. The final select returns detail rows
            // at that rev with their component and floor.
            string sql =
                string.Format(@"WITH v1 (
                                recordseq
                            )
                            AS (
                                SELECT a.recordseq
                                  FROM EntityQuantityDetail AS a
                                       INNER JOIN
                                       (
                                           SELECT recordseq,
                                                  max(rev) AS rev
                                             FROM EntityQuantityDetail
                                            WHERE rev <= {0} AND 
                                                  subprojectseq = {1}
                                            GROUP BY recordseq
                                       )
                                       AS p ON a.recordseq = p.recordseq AND 
                                               a.rev = p.rev
                                 WHERE a.delrev = 0 OR 
                                       a.delrev > {2}
                            ),
                            mainUpdate (
                                recordseq,
                                delrev,
                                rev
                            )
                            AS (
                                SELECT recordseq,
                                       delrev,
                                       max(rev) rev
                                  FROM EntityQuantityDetail eqd
                                 WHERE rev > {3} AND 
                                       rev <= {4} AND 
                                       (delrev = 0 OR 
                                        delrev > {5}) AND 
                                       subprojectseq = {6} AND 
                                       EXISTS (
                                           SELECT recordseq
                                             FROM v1
                                            WHERE recordseq = eqd.recordseq
                                       )
                                 GROUP BY recordseq
                            )
                             SELECT distinct A.EntityID EntityID,
                                   B.ObjID ObjID,
                                   B.ComType ComType,
                                   C.FloorIndex floorid,
                                   A.Flag
                              FROM EntityQuantityDetail A
                                   INNER JOIN
                                   mainUpdate ON a.recordseq = mainUpdate.recordseq AND 
                                                 a.rev = mainUpdate.rev
                                   LEFT JOIN
                                   ComponentEntity B ON A.EntityID = B.EntityID
                                   LEFT JOIN
                                   FloorInfo C ON B.FloorID = C.FloorID AND B.SubProjectSeq = C.SubProjectSeq
                              where C.FloorID='{7}' and A.Flag=2;", v1, subProjSq, v1, v1, v2, v2, subProjSq,EscapeSql(floorid));
            // The filter on C.FloorID is in the WHERE clause, so rows without a matching
            // ComponentEntity or FloorInfo drop out despite the left joins.
            DataSet ds = ExecuteDataSet(sql);
            if (ds == null || ds.Tables.Count < 1)
            {
                return new DataTable();
            }
            return ds.Tables[0];
        }

        public DataTable GetUpdateEntsOfAddQuantity(int subProjSq, string floorid, int v1, int v2)
        {

            // Same shape as the update query, but NOT EXISTS keeps records that were not alive at
            // v1, so it lists quantity records that first became alive in (v1, v2] and are still
            // alive at v2.
            string sql =
                string.Format(@"WITH v1 (
                                recordseq
                            )
                            AS (
                                SELECT a.recordseq
                                  FROM EntityQuantityDetail AS a
                                       INNER JOIN
                                       (
                                           SELECT recordseq,
                                                  max(rev) AS rev
                                             FROM EntityQuantityDetail
                                            WHERE rev <= {0} AND 
                                                  subprojectseq = {1}
                                            GROUP BY recordseq
                                       )
                                       AS p ON a.recordseq = p.recordseq AND 
                                               a.rev = p.rev
                                 WHERE a.delrev = 0 OR 
                                       a.delrev > {2}
                            ),
                            mainAdd (
                                recordseq,
                                delrev,
                                rev
                            )
                            AS (
                                SELECT recordseq,
                                       delrev,
                                       max(rev) rev
                                  FROM EntityQuantityDetail eqd
                                 WHERE rev > {3} AND 
                                       rev <= {4} AND 
                                       (delrev = 0 OR 
                                        delrev > {5}) AND 
                                       subprojectseq = {6} AND 
                                       NOT EXISTS (
                                               SELECT recordseq
                                                 FROM v1
                                                WHERE recordseq = eqd.recordseq
                                           )
                                 GROUP BY recordseq
                            )
                                  SELECT distinct A.EntityID,
                                   B.ObjID, B.ComType,
                                   C.FloorIndex floorid,
                                   A.Flag
                              FROM EntityQuantityDetail a
                                   INNER JOIN
                                   mainAdd ON a.recordseq = mainAdd.recordseq AND 
                                              a.rev = mainAdd.rev
                                   LEFT JOIN
                                   ComponentEntity B ON A.EntityID = B.EntityID
                                   LEFT JOIN
                                   FloorInfo C ON B.FloorID = C.FloorID AND B.SubProjectSeq = C.SubProjectSeq
                              where C.FloorID='{7}' and A.Flag=2;", v1, subProjSq, v1, v1, v2, v2, subProjSq,EscapeSql(floorid));
            // A missing result again becomes an empty DataTable.
            DataSet ds = ExecuteDataSet(sql);
            if (ds == null || ds.Tables.Count < 1)
            {
                return new DataTable();
            }
            return ds.Tables[0];
        }


        public DataTable GetUpdateEntsOfDelQuantity(int subProjSq, string floorid, int v1, int v2)
        {
          
            // Picks quantity records that existed at v1 and were deleted in (v1, v2], takes each
            // one's highest rev within that set, and returns those detail rows for the floor with
            // Flag 2.
            string sql =
                string.Format(@"SELECT distinct A.EntityID,
                                   B.ObjID, B.ComType,
                                   C.FloorIndex floorid,
                                   A.Flag
                              FROM EntityQuantityDetail AS A
                                   INNER JOIN
                                   (
                                       SELECT recordseq,
                                              max(rev) AS rev
                                         FROM EntityQuantityDetail
                                        WHERE (rev <= {0} AND 
                                               delrev > {1} AND 
                                               delrev <= {2} AND 
                                               subprojectseq = {3}) 
                                        GROUP BY recordseq
                                   )
                                   AS p ON a.recordseq = p.recordseq AND 
                                           a.rev = p.rev
                                   LEFT JOIN
                                   ComponentEntity B ON A.EntityID = B.EntityID
                                   LEFT JOIN
                                   FloorInfo C ON B.FloorID = C.FloorID AND B.SubProjectSeq = C.SubProjectSeq
                               where C.FloorID='{4}' and A.Flag=2",v1,v1,v2,subProjSq,EscapeSql(floorid));
            // A null or empty DataSet gives an empty DataTable.
            DataSet ds = ExecuteDataSet(sql);
            if (ds == null || ds.Tables.Count < 1)
            {
                return new DataTable();
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Entities of the floor alive at v2 but not at v1 (an entity is alive at v when one of
        /// its rows has Rev &lt;= v and is not deleted by v).
        /// </summary>
        public List<ModelSimFloorEntX> GetAddDiffEnts(int floorid, int v1, int v2)
        {
            // Placeholder 0 is the set alive at v1 and 1 the set alive at v2, so this keeps ObjIDs
            // alive at v2 and not at v1.
            return GetDiffEnts(floorid, v1, v2, "ObjID in ({1}) and ObjID not in ({0})");
        }

        /// <summary>
        /// Entities of the floor alive at v1 but not at v2.
        /// </summary>
        public List<ModelSimFloorEntX> GetDelDiffEnts(int floorid, int v1, int v2)
        {
            // The swapped placeholders keep ObjIDs alive at v1 that are no longer alive at v2.
            return GetDiffEnts(floorid, v1, v2, "ObjID in ({0}) and ObjID not in ({1})");
        }

        /// <summary>
        /// Entities of the floor alive at both versions that got a new revision in (v1, v2].
        /// </summary>
        public List<ModelSimFloorEntX> GetUpdateDiffEnts(int floorid, int v1, int v2)
        {
            // Placeholders 0 and 1 are the subqueries and @v1/@v2 are SQL parameters; with v1=5
            // and v2=8, an ObjID alive at both with a row at Rev 7 is returned.
            return GetDiffEnts(floorid, v1, v2, "ObjID in ({0}) and ObjID in ({1}) and Rev > @v1 and Rev <= @v2");
        }

        private List<ModelSimFloorEntX> GetDiffEnts(int floorid, int v1, int v2, string condition)
        {
            // floorid is joined before formatting, so 0 is the only placeholder left; filling it
            // with "v1" gives "Rev <= @v1 and (DelRev = 0 or DelRev > @v1)".
            string alive = "select ObjID from SimFloorEnt_" + floorid + " where Rev <= @{0} and (DelRev = 0 or DelRev > @{0})";
            // The condition passes through string.Format, so a literal brace in a condition string
            // would have to be doubled.
            string sql = string.Format("select distinct ObjID from SimFloorEnt_{0} where ", floorid)
                + string.Format(condition, string.Format(alive, "v1"), string.Format(alive, "v2"));
            // Both parameters are always bound, even when the condition refers to only some of
            // them through the subqueries.
            DbParameter[] ps = { _dbHelper.GetParam2("@v1", v1), _dbHelper.GetParam2("@v2", v2) };
            // Only ObjID is selected, so the mapper fills ObjID and leaves every other property at
            // its default.
            return ToEntity(ExecuteDataSet(sql, ps));
        }

        public bool IsExistCols(int floorid, params string[] cols)
        {
            // Looks up the table's CREATE statement in sqlite_master and adds one LIKE test per
            // column name.
            string sql = string.Format(" select count(1) from sqlite_master where type='table' and name='SimFloorEnt_{0}' ", floorid);
            foreach (string col in cols)
            {
                // The test is a substring match on the whole CREATE text, so "Rev" also matches a
                // table that only has DelRev; with no cols the result only says whether the table
                // exists.
                sql += string.Format(" and sql like '%{0}%'", EscapeSql(col));
            }
            sql += "  COLLATE NOCASE;";
            // The query returns 1 when the table exists and every pattern matches, and 0
            // otherwise.
            return ExecuteIntScalar(sql) > 0;
        }
    }
}
