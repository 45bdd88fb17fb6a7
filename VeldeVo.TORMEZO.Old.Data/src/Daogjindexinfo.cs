/*
 * Maps rows of the gjindexinfo table to Modelgjindexinfo objects and back, using the DaoBasic
 * helpers and the DbHelper passed to the constructor. Reads build SQL text and run it through
 * ExecuteDataReader or ExecuteScalar. The reader then goes to ToEntity, which fills only the
 * fields whose columns are in the result. Whole-object writes bind all ten columns through
 * GetParams. A second group compares revisions: CreateTempGjIndexInfo fills the temp table
 * TempGjIndexInfo with the newest live row per oldcomid and handle for one proguid, then the Find
 * and FinUpdate methods compare that table with BB.gjindexinfo on a connection the caller
 * supplies. The temp table has to exist before GetTempList or any of those comparison methods
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.Common;
using VeldeVo.TORMEZO.Data;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// Data access object for gjindexinfo. Base-class fields set in the constructor steer the
    /// generic select, count and existence queries, while the update, delete and insert statements
    /// name the table literally.
    /// </summary>
    public class Daogjindexinfo : DaoBasic
    {
        public Daogjindexinfo(DbHelper dbHelper) 
        {
            // _tableName is used only by GetByField, both Get overloads and GetCount, and
            // _primaryKey only by IsExist(object) and Del(string). Changing them here does not
            // retarget Set, Del(Dictionary), DelByField or Add.
            _dbHelper = dbHelper;
            _tableName = "gjindexinfo";
            _primaryKey = "id";
        }
        
        public DbParameter[] GetParams(Modelgjindexinfo obj)
        {
            DbParameter[] parms = new DbParameter[]{
		        _dbHelper.GetParam("@id",DbType.Int32),
		        _dbHelper.GetParam("@floorid",DbType.Int32),
		        _dbHelper.GetParam("@comid",DbType.Int32),
		        _dbHelper.GetParam("@handle",DbType.String),
		        _dbHelper.GetParam("@comtype",DbType.Int32),
		        _dbHelper.GetParam("@proguid",DbType.String),
		        _dbHelper.GetParam("@oldcomid",DbType.Int32),
		        _dbHelper.GetParam("@gjcode",DbType.String),
		        _dbHelper.GetParam("@rev",DbType.Int32),
		        _dbHelper.GetParam("@delrev",DbType.Int32)};
            parms[0].Value = obj.id;
            parms[1].Value = obj.floorid;
            parms[2].Value = obj.comid;
            // Null strings are bound as DBNull so the column stores NULL. Integer fields are bound
            // as they are, with no null mapping.
            parms[3].Value = obj.handle == null ? (object)DBNull.Value : obj.handle;
            parms[4].Value = obj.comtype;
            parms[5].Value = obj.proguid == null ? (object)DBNull.Value : obj.proguid;
            parms[6].Value = obj.oldcomid;
            parms[7].Value = obj.gjcode == null ? (object)DBNull.Value : obj.gjcode;
            parms[8].Value = obj.rev;
            parms[9].Value = obj.delrev;
            return parms;
        }

        
        public List<Modelgjindexinfo> Get()
        {
            return GetByField("1", 1);
        }
        
        public List<Modelgjindexinfo> GetByField(string fieldName, object val)
        {
            string sql = string.Format("select id, floorid, comid, handle, comtype, proguid, oldcomid, gjcode, rev, delrev from {0} where {1}=@{2}", _tableName, fieldName, fieldName);
            DbParameter[] parms = new DbParameter[] {
                _dbHelper.GetParam2("@"+fieldName,val),
            };
            // The using block disposes the reader after ToEntity has read every row. ToEntity does
            // not close it itself.
            using (DbDataReader reader = ExecuteDataReader(sql, parms))
            {
                return ToEntity(reader);
            }
        }

        
        /// <summary>
        /// Returns the first mapped row, in reader order, or null when no row matches. If several
        /// rows share the id, any after the first are ignored.
        /// </summary>
        public Modelgjindexinfo GetById(object val)
        {
            List<Modelgjindexinfo> list = GetByField("id", val);
		    return list.Count > 0 ? list[0] : null;
        }
        
        /// <summary>
        /// ComposeCondition returns the where text and adds its parameters to parms. That text is
        /// appended directly after the word "where", and the sort clause, if any, comes after it.
        /// </summary>
        public List<Modelgjindexinfo> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string where = ComposeCondition(conditions, parms);
            sql.Append(string.Format("select id, floorid, comid, handle, comtype, proguid, oldcomid, gjcode, rev, delrev from {0} where", _tableName)); 
            sql.Append(where);
            // A null sortFields list leaves the query with no sort clause, so rows come back in
            // whatever order the store returns them.
            if (sortFields != null)
            {
                sql.Append(ComposeSort(sortFields));
            }
            using (DbDataReader reader = ExecuteDataReader(sql.ToString(), parms.ToArray()))
            {
                return ToEntity(reader);
            }
        }
        
        public int GetCount(string fieldName, object val)
        {
            return GetCount(new Dictionary<string, object>() { { fieldName, val } });
        }
        
        /// <summary>
        /// Counts the rows that match the composed condition. A null or DBNull scalar is reported
        /// as 0, and any other result goes through Convert.ToInt32.
        /// </summary>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string where = ComposeCondition(conditions, parms);
            sql.Append(string.Format("select count(1) from {0} where", _tableName));
            sql.Append(where);
            object result = ExecuteScalar(sql.ToString(), parms.ToArray());
            if (result == null || result is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// Checks the primary key column through GetCount. True means at least one row has that id.
        /// </summary>
        public bool IsExist(object pId)
        {
            return GetCount(_primaryKey, pId) > 0;
        }
        
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }
        
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }
        
        /// <summary>
        /// Updates every column of the row whose id equals obj.id and returns the value
        /// ExecuteNonQuery reports. If no row has that id, nothing changes and nothing is inserted.
        /// </summary>
        public int Set(Modelgjindexinfo obj)
        {
            string sql = "update gjindexinfo set id=@id , floorid=@floorid , comid=@comid , handle=@handle , comtype=@comtype , proguid=@proguid , oldcomid=@oldcomid , gjcode=@gjcode , rev=@rev , delrev=@delrev" +
                " where id=@id ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            // The condition is composed first and the SET list second, and both add their
            // parameters to the same parms list. The array passed to ExecuteNonQuery therefore
            // holds the condition parameters followed by the value parameters.
            string where = ComposeCondition(conditions, parms);
            string value = ComposeValue(values, parms);
            sql.Append("update gjindexinfo set ");
            sql.Append(value);
            sql.Append(" where " + where);
            return ExecuteNonQuery(sql.ToString(), parms.ToArray());
        }
        
        /// <summary>
        /// Deletes through DelByField on the "id" column. The string key is bound by GetParam2 as
        /// given.
        /// </summary>
        public int Del(string pId)
        {
            return DelByField(_primaryKey, pId);
        }
        
        /// <summary>
        /// Deletes every row whose field equals val, so a non-unique field can remove several rows
        /// in one call. The field name becomes both the column and the parameter name, as in
        /// GetByField.
        /// </summary>
        public int DelByField(string fieldName, object val)
        {
            string sql = string.Format("delete from gjindexinfo where {0}=@{1}", fieldName, fieldName);
            DbParameter[] parms = new DbParameter[]{
                _dbHelper.GetParam2("@"+fieldName,val),
            };
            return ExecuteNonQuery(sql, parms);
        }
        
        /// <summary>
        /// Deletes every row that matches the composed condition. The condition text follows "where
        /// " directly.
        /// </summary>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string where = ComposeCondition(conditions, parms);
            sql.Append("delete from gjindexinfo where ");
            sql.Append(where);
            return ExecuteNonQuery(sql.ToString(), parms.ToArray());
        }
        
        /// <summary>
        /// Inserts one row with every column taken from obj, including id, so the caller must
        /// supply an id that is not already in use wherever the table enforces uniqueness.
        /// </summary>
        public int Add(Modelgjindexinfo obj)
        {           
		    string sql = "insert into gjindexinfo(id, floorid, comid, handle, comtype, proguid, oldcomid, gjcode, rev, delrev) values ( @id , @floorid , @comid , @handle , @comtype , @proguid , @oldcomid , @gjcode , @rev , @delrev )";
            return ExecuteNonQuery(sql,GetParams(obj));
        }
        
        /// <summary>
        /// Maps only the first table of the DataSet. An empty DataSet or an empty first table
        /// yields an empty list, not null.
        /// </summary>
        public List<Modelgjindexinfo> ToEntity(DataSet ds)
        {
            List<Modelgjindexinfo> list = new List<Modelgjindexinfo>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once before the loop. A column missing from the
                    // result leaves that field at its default on every object instead of throwing.
                    bool contains_id = dt.Columns.Contains("id");
                    bool contains_floorid = dt.Columns.Contains("floorid");
                    bool contains_comid = dt.Columns.Contains("comid");
                    bool contains_handle = dt.Columns.Contains("handle");
                    bool contains_comtype = dt.Columns.Contains("comtype");
                    bool contains_proguid = dt.Columns.Contains("proguid");
                    bool contains_oldcomid = dt.Columns.Contains("oldcomid");
                    bool contains_gjcode = dt.Columns.Contains("gjcode");
                    bool contains_rev = dt.Columns.Contains("rev");
                    bool contains_delrev = dt.Columns.Contains("delrev");
                    foreach (DataRow dr in dt.Rows)
                    {
                        Modelgjindexinfo obj = new Modelgjindexinfo();
                        if (contains_id)
                        {
                            // Integer columns map DBNull to 0, so a NULL and a stored 0 cannot be
                            // told apart after mapping.
                            obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (contains_floorid)
                        {
                            obj.floorid = dr["floorid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["floorid"]);
                        }
                        if (contains_comid)
                        {
                            obj.comid = dr["comid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comid"]);
                        }
                        if (contains_handle)
                        {
                             // Convert.ToString turns DBNull into an empty string. A NULL handle
                             // therefore reads back as "", and passing the object back through Add
                             // or Set stores "" rather than NULL.
                             obj.handle = Convert.ToString(dr["handle"]);
                        }
                        if (contains_comtype)
                        {
                            obj.comtype = dr["comtype"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comtype"]);
                        }
                        if (contains_proguid)
                        {
                             obj.proguid = Convert.ToString(dr["proguid"]);
                        }
                        if (contains_oldcomid)
                        {
                            obj.oldcomid = dr["oldcomid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (contains_gjcode)
                        {
                             obj.gjcode = Convert.ToString(dr["gjcode"]);
                        }
                        if (contains_rev)
                        {
                            obj.rev = dr["rev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["rev"]);
                        }
                        if (contains_delrev)
                        {
                            obj.delrev = dr["delrev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["delrev"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            return list;
        }

        
        /// <summary>
        /// Same mapping as the DataSet overload, but it reads forward through the reader. A null
        /// reader, or one with no rows, gives an empty list.
        /// </summary>
        public List<Modelgjindexinfo> ToEntity(DbDataReader dr)
        {
            List<Modelgjindexinfo> list = new List<Modelgjindexinfo>();
            try
            {
                if (dr != null && dr.HasRows)
                {
                    // Existence flags are worked out before the first Read. The loop then only
                    // indexes columns by name, and absent columns leave their fields at their
                    // defaults.
                    bool exist_id = IsExistColumn(dr, "id");
                    bool exist_floorid = IsExistColumn(dr, "floorid");
                    bool exist_comid = IsExistColumn(dr, "comid");
                    bool exist_handle = IsExistColumn(dr, "handle");
                    bool exist_comtype = IsExistColumn(dr, "comtype");
                    bool exist_proguid = IsExistColumn(dr, "proguid");
                    bool exist_oldcomid = IsExistColumn(dr, "oldcomid");
                    bool exist_gjcode = IsExistColumn(dr, "gjcode");
                    bool exist_rev = IsExistColumn(dr, "rev");
                    bool exist_delrev = IsExistColumn(dr, "delrev");
                    while (dr.Read())
                    {
                        Modelgjindexinfo obj = new Modelgjindexinfo();
                        if (exist_id)
                        {
                            obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (exist_floorid)
                        {
                            obj.floorid = dr["floorid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["floorid"]);
                        }
                        if (exist_comid)
                        {
                            obj.comid = dr["comid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comid"]);
                        }
                        if (exist_handle)
                        {
                            obj.handle = Convert.ToString(dr["handle"]);
                        }
                        if (exist_comtype)
                        {
                            obj.comtype = dr["comtype"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comtype"]);
                        }
                        if (exist_proguid)
                        {
                            obj.proguid = Convert.ToString(dr["proguid"]);
                        }
                        if (exist_oldcomid)
                        {
                            obj.oldcomid = dr["oldcomid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (exist_gjcode)
                        {
                            obj.gjcode = Convert.ToString(dr["gjcode"]);
                        }
                        if (exist_rev)
                        {
                            obj.rev = dr["rev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["rev"]);
                        }
                        if (exist_delrev)
                        {
                            obj.delrev = dr["delrev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["delrev"]);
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
        
        /// <summary>
        /// Pages through the table with Limit and Offset formatted into the text. For example,
        /// GetList(50, 100) skips 100 rows and returns up to the next 50, in the order the store
        /// yields them.
        /// </summary>
        public List<Modelgjindexinfo> GetList(int limitNum, int offsetNum)
        {
            string sql = string.Format("select * from gjindexinfo Limit {0} Offset {1} ", limitNum, offsetNum);
            using (DbDataReader reader = ExecuteDataReader(sql, new DbParameter[] { }))
            {
                return ToEntity(reader);
            }
        }
        /// <summary>
        /// Builds TempGjIndexInfo with the same ten columns as gjindexinfo and id as primary key,
        /// then copies in the current rows for one proguid. The CREATE has no existence check, so a
        /// second call fails while the temp table from an earlier call still exists where it runs.
        /// </summary>
        public void CreateTempGjIndexInfo(string proguid)
        {
            string sqlCreate = @"CREATE TEMP TABLE  TempGjIndexInfo( id int,floorid int,comid int,handle text, comtype int,proguid text,oldcomid int, gjcode text,rev int, delrev int, primary key(id)) ";

            ExecuteNonQuery(sqlCreate, new DbParameter[] { });

            // The subquery finds the highest rev for each oldcomid and handle within the proguid,
            // and the join keeps only the row at that rev. For example, with revs 1, 2 and 3 for
            // oldcomid 7 and handle "A", only the rev 3 row is copied, and only if its delrev is
            // 0. When rev 3 has a nonzero delrev, nothing is copied for that key, because rev 2 is
            // not used in its place.
            var sqlInert = @"INSERT INTO TempGjIndexInfo (
                                                 id,
                                                 floorid,
                                                 comid,
                                                 handle,
                                                 comtype,
                                                 proguid,
                                                 oldcomid,                                                 
                                                 gjcode,
                                                 rev,
                                                 delrev
                                             )
                                             SELECT a.id id,
                                                    a.floorid floorid,
                                                    a.comid comid,
                                                    a.handle handle,
                                                    a.comtype comtype,
                                                    a.proguid proguid,
                                                    a.oldcomid oldcomid,                                                    
                                                    a.gjcode gjcode,
                                                    a.rev rev,
                                                    a.delrev delrev
                                               FROM gjindexinfo AS a
                                                    INNER JOIN
                                                    (
                                                        SELECT OldComId,
                                                               Handle,
                                                               max(rev) AS rev
                                                          FROM gjindexinfo
                                                         WHERE proguid = @proguid
                                                         GROUP BY OldComId,
                                                                  Handle
                                                    )
                                                    AS p ON a.oldcomid = p.oldcomid AND 
                                                            a.handle = p.handle AND 
                                                            a.rev = p.rev
                                                    where a.delrev = 0 AND a.proguid = @proguid;";
            // A null proguid is bound as an empty string, so it selects rows whose proguid is ""
            // rather than comparing against NULL.
            ExecuteNonQuery(sqlInert, new DbParameter[] { _dbHelper.GetParam2("@proguid", (object)proguid ?? string.Empty) });
        }
        /// <summary>
        /// Reads back everything CreateTempGjIndexInfo placed in the temp table, mapped through
        /// ToEntity. It only finds the table where CreateTempGjIndexInfo has already run.
        /// </summary>
        public List<Modelgjindexinfo> GetTempList()
        {

            string sql = string.Format(@"select * from TempGjIndexInfo ");
            using (DbDataReader reader = ExecuteDataReader(sql, new DbParameter[] { }))
            {
                return ToEntity(reader);
            }
        }
        /// <summary>
        /// Returns temp rows whose oldcomid and handle have no counterpart in BB.gjindexinfo. It
        /// runs on the caller's connection, which must see both the temp table and the BB schema.
        /// </summary>
        public System.Collections.Generic.List<Modelgjindexinfo> FindDeleteInfo(DbConnection conn, string proguid)
        {


            // The left join leaves s columns null where no BB row matches, and the IS NULL test
            // keeps exactly those rows. Any BB row with the same key counts as a match, whatever
            // its rev, delrev or proguid.
            string sql = string.Format(@"SELECT a.*
                                          FROM
                                              TempGjIndexInfo as a
                                               LEFT JOIN
                                               BB.gjindexinfo AS s ON s.oldcomid = a.oldcomid AND 
                                                                       s.handle = a.handle
                                         WHERE s.oldcomid IS NULL;", proguid);
            // The reader comes from DbHelper on the given connection rather than from the base
            // class, and the using statement disposes it once ToCustomEntity returns.
            var reader = _dbHelper.ExecuteReader(conn, CommandType.Text, sql, new DbParameter[] { });
            using (reader) return ToCustomEntity(reader);
        }

        /// <summary>
        /// 获取新构件
        /// </summary>
        public System.Collections.Generic.List<Modelgjindexinfo> FindAddInfo(DbConnection conn, string proguid)
        {

            // Keeps BB rows that have no temp row with the same oldcomid and handle, excluding
            // rows whose oldcomid is 0 or negative. If several BB rows share a new key, all of
            // them are returned.
            string sql = string.Format(@"SELECT s.*
                                          FROM  BB.gjindexinfo AS s
                                               LEFT JOIN
                                              TempGjIndexInfo
                                               AS p ON s.oldcomid = p.oldcomid AND 
                                                       s.handle = p.handle 
                                               where p.oldcomid is null and s.[oldcomid]>0", proguid);
            var reader = _dbHelper.ExecuteReader(conn, CommandType.Text, sql, new DbParameter[] { });
            using (reader) return ToCustomEntity(reader);
        }


        /// <summary>
        /// Finds the same rows as FindAddInfo but also attaches dingbg and dibg from gjjminfo_5D,
        /// matched on comid equal to oldcomid and cadhandle equal to handle.
        /// </summary>
        public System.Collections.Generic.List<Modelgjindexinfo> FindAddInfoWithElevation(DbConnection conn, string proguid)
        {

            // The second join is a left join, so a row with no elevation match is still returned,
            // and ToCustomEntity maps its null elevations to empty strings. A key with several
            // gjjminfo_5D matches makes the BB row appear once per match.
            string sql = string.Format(@"SELECT s.*,
                             G.dingbg AS TopElevation,
                             G.dibg AS BottomElevation
                                          FROM  BB.gjindexinfo AS s
                                               LEFT JOIN
                                              TempGjIndexInfo
                                               AS p ON s.oldcomid = p.oldcomid AND 
                                                       s.handle = p.handle 
                                               LEFT JOIN
                                               gjjminfo_5D G ON s.oldcomid = G.comid AND 
                                                                S.handle = G.cadhandle
                                               where p.oldcomid is null and s.[oldcomid]>0", proguid);
            var reader = _dbHelper.ExecuteReader(conn, CommandType.Text, sql, new DbParameter[] { });
            using (reader) return ToCustomEntity(reader);
        }


        /// <summary>
        /// 获取改变构件
        /// </summary>
        public System.Collections.Generic.List<Modelgjindexinfo> FinUpdateInfo(DbConnection conn, string proguid)
        {

            // Pairs each temp row with the BB row of the same oldcomid and handle whose gjcode
            // differs. a.* supplies the temp values, including id, while OldObjId carries the BB
            // row's id and NewGjCode its gjcode. The inner join to gjjminfo_5D drops any pair
            // without an elevation row. Under standard SQL, a NULL gjcode on either side makes the
            // <> test unknown, so that pair is left out.
            string sql = string.Format(@"SELECT s.id as OldObjId,
                                  s.gjcode as NewGjCode,
                                  a.* ,
                                  G.dingbg AS TopElevation,
                                  G.dibg AS BottomElevation
                                          FROM  TempGjIndexInfo AS a
                                               INNER JOIN
                                              BB.gjindexinfo as s
                                              ON s.oldcomid = a.oldcomid AND 
                                                 s.handle = a.handle AND
                                                 s.gjcode <> a.gjcode
                                                INNER JOIN
                                               gjjminfo_5D G ON s.oldcomid = G.comid AND 
                                                                S.handle = G.cadhandle
                                               where s.[oldcomid]>0", proguid);

            var reader = _dbHelper.ExecuteReader(conn, CommandType.Text, sql, new DbParameter[] { });
            using (reader) return ToCustomEntity(reader);
        }

        public System.Collections.Generic.List<Modelgjindexinfo> FinUpdateInfoWithElevaiton(DbConnection conn, string proguid)
        {

            // Uses the same pairing as FinUpdateInfo without the gjjminfo_5D join, so pairs
            // without elevation data are kept. The query selects no elevation columns, so
            // ToCustomEntity leaves TopElevation and BottomElevation unset.
            string sql = string.Format(@"SELECT s.id as OldObjId,
                                  s.gjcode as NewGjCode,
                                  a.* 
                                          FROM  TempGjIndexInfo AS a
                                               INNER JOIN
                                              BB.gjindexinfo as s
                                              ON s.oldcomid = a.oldcomid AND 
                                                 s.handle = a.handle AND
                                                 s.gjcode <> a.gjcode
                                               where s.[oldcomid]>0", proguid);

            var reader = _dbHelper.ExecuteReader(conn, CommandType.Text, sql, new DbParameter[] { });
            using (reader) return ToCustomEntity(reader);
        }

        /// <summary>
        /// 构件实体
        /// </summary>
        public List<Modelgjindexinfo> ToCustomEntity(DbDataReader dr)
        {
            // Extends the ToEntity mapping with the four extra columns produced by the comparison
            // queries. Each is read only when the result has it, so the one mapper serves every
            // Find and FinUpdate query.
            List<Modelgjindexinfo> list = new List<Modelgjindexinfo>();
            try
            {
                if (dr != null && dr.HasRows)
                {
                    bool exist_id = IsExistColumn(dr, "id");
                    bool exist_floorid = IsExistColumn(dr, "floorid");
                    bool exist_comid = IsExistColumn(dr, "comid");
                    bool exist_handle = IsExistColumn(dr, "handle");
                    bool exist_comtype = IsExistColumn(dr, "comtype");
                    bool exist_proguid = IsExistColumn(dr, "proguid");
                    bool exist_oldcomid = IsExistColumn(dr, "oldcomid");
                    bool exist_gjcode = IsExistColumn(dr, "gjcode");
                    bool exist_rev = IsExistColumn(dr, "rev");
                    bool exist_delrev = IsExistColumn(dr, "delrev");
                    // OldObjId and NewGjCode are present only in the FinUpdate results, and the
                    // elevation pair only in FindAddInfoWithElevation and FinUpdateInfo.
                    bool exist_OldObjId = IsExistColumn(dr, "OldObjId");
                    bool exist_NewGjCode = IsExistColumn(dr, "NewGjCode");
                    bool exist_TopElevation = IsExistColumn(dr, "TopElevation");
                    bool exist_BottomElevation = IsExistColumn(dr, "BottomElevation");

                    while (dr.Read())
                    {
                        Modelgjindexinfo obj = new Modelgjindexinfo();
                        if (exist_id)
                        {
                            obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (exist_floorid)
                        {
                            obj.floorid = dr["floorid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["floorid"]);
                        }
                        if (exist_comid)
                        {
                            obj.comid = dr["comid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comid"]);
                        }
                        if (exist_handle)
                        {
                            obj.handle = Convert.ToString(dr["handle"]);
                        }
                        if (exist_comtype)
                        {
                            obj.comtype = dr["comtype"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comtype"]);
                        }
                        if (exist_proguid)
                        {
                            obj.proguid = Convert.ToString(dr["proguid"]);
                        }
                        if (exist_oldcomid)
                        {
                            obj.oldcomid = dr["oldcomid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (exist_gjcode)
                        {
                            obj.gjcode = Convert.ToString(dr["gjcode"]);
                        }
                        if (exist_rev)
                        {
                            obj.rev = dr["rev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["rev"]);
                        }
                        if (exist_delrev)
                        {
                            obj.delrev = dr["delrev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["delrev"]);
                        }

                        if (exist_OldObjId)
                        {
                            obj.OldObjId = dr["OldObjId"] == DBNull.Value ? 0 : Convert.ToInt32(dr["OldObjId"]);
                        }

                        if (exist_NewGjCode)
                        {
                            obj.NewGjCode = Convert.ToString(dr["NewGjCode"]);
                        }


                        // Elevations are kept as text through Convert.ToString, so a NULL from the
                        // left join becomes "" and numeric values arrive in their string form.
                        if (exist_TopElevation)
                        {
                            obj.TopElevation = Convert.ToString(dr["TopElevation"]);
                        }


                        if (exist_BottomElevation)
                        {
                            obj.BottomElevation = Convert.ToString(dr["BottomElevation"]);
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

        /// <summary>
        /// Adds two indexes to gjparminfo rather than to gjindexinfo: one on gjid and one on
        /// parmtype with parmname. Both statements go in a single command text, and neither checks
        /// whether the index exists, so running this again where the indexes are already present
        /// raises an error.
        /// </summary>
        public void CreateIndex()
        {
            string sql = @" CREATE INDEX [I_gjId] ON [gjparminfo] ([gjid]);CREATE INDEX [I_PARMTYPEPARMNAME] ON [gjparminfo] (parmtype,parmname);";
            ExecuteNonQuery(sql, new DbParameter[] { });
        }
    }

}
