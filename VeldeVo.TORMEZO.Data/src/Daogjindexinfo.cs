/*
 * Reads and writes rows of the gjindexinfo table as Modelgjindexinfo objects, using the DbHelper
 * and the Execute* methods inherited from DaoBasic. Each query method builds SQL text, collects
 * DbParameter objects from the DbHelper and hands both to an Execute* call. Result rows are turned
 * into entities by ToEntity or ToCustomEntity, which fill only the columns a result actually
 * carries. A second group of methods copies one proid's live rows into the temporary table
 * TempGjIndexInfo and then compares them with BB.gjindexinfo by pairing oldcomid with comid and
 * matching handle, to list deleted, added and changed rows. CreateTempGjIndexInfo has to run
 * before any of those comparison queries.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

#endregion

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    ///     This class is the database access class for the table gjindexinfo.
    /// </summary>
    public class Daogjindexinfo : DaoBasic
    {
        /// <summary>
        ///     Default constructor.
        /// </summary>
        public Daogjindexinfo(DbHelper dbHelper)
        {
            // The helper must be set before any other member is used, because every method gets
            // its parameters or readers from it; table name and key name are stored in the
            // inherited base fields.
            _dbHelper = dbHelper;
            _tableName = "gjindexinfo";
            _primaryKey = "id";
        }

        /// <summary>
        ///     This method creates an array containing all the fields defined for the SQL command.
        /// </summary>
        /// <param name="obj">Object whose field values populate the parameters of the array.</param>
        public DbParameter[] GetParams(Modelgjindexinfo obj)
        {
            // Parameter order follows the column list of the insert and update statements, and the
            // value assignments below index into this array by position, so reordering these
            // entries means renumbering the assignments.
            var parameters = new DbParameter[]
            {
                _dbHelper.GetParam("@id", DbType.Int32),
                _dbHelper.GetParam("@comid", DbType.Int32),
                _dbHelper.GetParam("@handle", DbType.String),
                _dbHelper.GetParam("@proid", DbType.Int32),
                _dbHelper.GetParam("@oldcomid", DbType.Int32),
                _dbHelper.GetParam("@gjcode", DbType.String),
                _dbHelper.GetParam("@rev", DbType.Int32),
                _dbHelper.GetParam("@delrev", DbType.Int32)
            };
            // Integer fields are always copied as they are, so an unset int goes to the database
            // as 0, not as NULL.
            parameters[0].Value = obj.id;
            parameters[1].Value = obj.comid;
            // A null string is sent as DBNull so the column gets NULL; an empty string is stored
            // as an empty string.
            parameters[2].Value = (object)obj.handle ?? DBNull.Value;
            parameters[3].Value = obj.proid;
            parameters[4].Value = obj.oldcomid;
            parameters[5].Value = (object)obj.gjcode ?? DBNull.Value;
            parameters[6].Value = obj.rev;
            parameters[7].Value = obj.delrev;
            return parameters;
        }

        /// <summary>
        ///     Returns a list of all the records in the table.
        /// </summary>
        public List<Modelgjindexinfo> Get()
        {
            // Passing "1" as the field name builds the clause "where 1=@1" with the parameter @1
            // set to 1, which is true for every row, so the method reuses GetByField to return the
            // whole table.
            return GetByField("1", 1);
        }

        /// <summary>
        ///     Retrieves records based on the field.
        /// </summary>
        /// <param name="fieldName">Field name to be queried.</param>
        /// <param name="val">Query value.</param>
        public List<Modelgjindexinfo> GetByField(string fieldName, object val)
        {
            // The field name goes into both the column position and the parameter name, so for
            // fieldName "comid" the text ends "where comid=@comid"; it has to be a plain column
            // name that is also valid as a parameter name.
            var sql =
                string.Format(
                    "select id, comid, handle, proid, oldcomid, gjcode, rev, delrev from gjindexinfo where {0}=@{0}",
                    fieldName);
            var sqlParam = new DbParameter[]
            {
                _dbHelper.GetParam2("@" + fieldName, val)
            };
            // The reader is disposed when the block ends, which happens only after ToEntity has
            // read every row into the list.
            using (var dr = ExecuteDataReader(sql, sqlParam))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        ///     Obtain an instance of the entity based on the primary key.
        /// </summary>
        /// <param name="val">Primary key value.</param>
        public Modelgjindexinfo GetById(object val)
        {
            // Returns null when no row matches; if several rows carry the same id, the first one
            // the reader yields is returned and the rest are ignored.
            var list = GetByField("id", val);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        ///     Retrieve record based on multiple conditions.
        /// </summary>
        /// <param name="conditions">Constructed query conditions. Collection key: query field name, value: query field value.</param>
        /// <param name="sortFields">Sort fields.</param>
        /// <returns></returns>
        public List<Modelgjindexinfo> Get(Dictionary<string, object> conditions, List<string> sortFields = null)

        {
            // Unlike GetByField, this overload can combine several field conditions and an
            // optional sort through the base helpers ComposeCondition and ComposeSort.
            var stringBuilder = new StringBuilder();

            var pms = new List<DbParameter>();
            // ComposeCondition fills pms with the parameters its text refers to, so the list must
            // be the same one later passed to the reader.
            var conditionsString = ComposeCondition(conditions, pms);
            stringBuilder.Append(
                "select id, comid, handle, proid, oldcomid, gjcode, rev, delrev from gjindexinfo where");
            // The condition text is appended straight after the keyword "where" with no space
            // added here, so the gap between them depends on what ComposeCondition returns.
            stringBuilder.Append(conditionsString);
            // With no sort fields the rows come back in whatever order the database chooses.
            if (sortFields != null)
                stringBuilder.Append(ComposeSort(sortFields));
            using (var dr = ExecuteDataReader(stringBuilder.ToString(), pms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        ///     Get the number of entries based on field name and query value.
        /// </summary>
        /// <param name="fieldName">Field name.</param>
        /// <param name="val">Query value.</param>
        public int GetCount(string fieldName, object val)
        {
            // Wraps a single field and value in a one-entry dictionary so the count uses the same
            // condition-building path as the multi-condition overload.
            var conditions = new Dictionary<string, object>
            {
                {fieldName, val}
            };
            return GetCount(conditions);
        }

        /// <summary>
        ///     Get the number of entries by querying multiple conditions.
        /// </summary>
        /// <param name="conditions">Constructed query conditions. Collection key: query field name, value: query field value.</param>
        public int GetCount(Dictionary<string, object> conditions)
        {
            var stringBuilder = new StringBuilder();

            var pms = new List<DbParameter>();
            var conditionsString = ComposeCondition(conditions, pms);
            // The condition text is appended right after "where" with no space added here, as in
            // the multi-condition Get.
            stringBuilder.Append("select count(1) from gjindexinfo where");
            stringBuilder.Append(conditionsString);
            var oval = ExecuteScalar(stringBuilder.ToString(), pms.ToArray());
            // A missing or NULL scalar counts as zero; otherwise Convert.ToInt32 handles whatever
            // numeric type the provider returns for the count, such as a 64-bit integer.
            if (oval == null || oval is DBNull) return 0;
            return Convert.ToInt32(oval);
        }

        /// <summary>
        ///     Whether primary key value (pId) exists.
        /// </summary>
        /// <param name="pId"> Primary key value.</param>
        public bool IsExist(object pId)
        {
            // An id counts as existing when at least one row has it; the count goes through
            // GetCount(string, object).
            return GetCount("id", pId) > 0;
        }

        /// <summary>
        ///     Whether the incoming value (val) of the incoming field (fieldName) exists.
        /// </summary>
        /// <param name="fieldName">Field name.</param>
        /// <param name="val">Field value.</param>
        public bool IsExist(string fieldName, object val)
        {
            // Exists when at least one row has this value in the named column.
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        ///     Whether the incoming combination condition (conditions) exists.
        /// </summary>
        /// <param name="conditions">Constructed query conditions. Collection key: query field name, value: query field value.</param>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            // Exists when at least one row meets every condition that ComposeCondition combines.
            return GetCount(conditions) > 0;
        }

        /// <summary>
        ///     Modify record.
        /// </summary>
        /// <param name="obj">Record entity.</param>
        public int Set(Modelgjindexinfo obj)
        {
            // id appears both in the SET list and in the WHERE clause with the same parameter, so
            // this update cannot move a row to a new id: with obj.id 5 it rewrites row 5 and
            // writes 5 back. It returns the number of affected rows, so 0 means no row had that
            // id.
            var sql = @"update gjindexinfo set id=@id , comid=@comid , handle=@handle , proid=@proid , oldcomid=@oldcomid , gjcode=@gjcode , rev=@rev , delrev=@delrev where id=@id ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        ///     Modify record.
        /// </summary>
        /// <param name="values">Modify value</param>
        /// <param name="conditions">Constructed query conditions. Collection key: query field name, value: query field value.</param>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            var stringBuilder = new StringBuilder();
            var pms = new List<DbParameter>();
            // Conditions are composed before values, and both helpers append to the same pms list,
            // so the condition parameters come first in the array that is sent.
            var conditionsString = ComposeCondition(conditions, pms);
            var valueString = ComposeValue(values, pms);
            stringBuilder.Append("update gjindexinfo set ");
            stringBuilder.Append(valueString);
            // Here the space after "where" is supplied by this code, unlike in Get and GetCount.
            stringBuilder.Append(" where " + conditionsString);
            return ExecuteNonQuery(stringBuilder.ToString(), pms.ToArray());
        }

        /// <summary>
        ///     Delete a record.
        /// </summary>
        /// <param name="pId">Primary key value.</param>
        public int Del(string pId)
        {
            // The key arrives as a string and is bound as the parameter value as it is; the
            // resulting parameter type depends on GetParam2.
            return DelByField("id", pId);
        }

        /// <summary>
        ///     Delete record (single query field).
        /// </summary>
        /// <param name="fieldName">Delete field name.</param>
        /// <param name="val">Delete field value.</param>
        public int DelByField(string fieldName, object val)
        {
            // Builds "delete from gjindexinfo where {field}=@{field}"; for example, fieldName
            // "proid" removes every row of that proid, and the return value is the number of rows
            // deleted.
            var sql = string.Format("delete from gjindexinfo where {0}=@{0}", fieldName);
            var sqlParam = new DbParameter[]
            {
                _dbHelper.GetParam2("@" + fieldName, val)
            };
            return ExecuteNonQuery(sql, sqlParam);
        }

        /// <summary>
        ///     Delete record by combining conditions.
        /// </summary>
        /// <param name="conditions">Constructed query conditions. Collection key: query field name, value: query field value.</param>
        public int Del(Dictionary<string, object> conditions)
        {
            var stringBuilder = new StringBuilder();
            var pms = new List<DbParameter>();
            // The condition parameters from ComposeCondition are the only parameters of this
            // statement.
            var conditionsString = ComposeCondition(conditions, pms);
            stringBuilder.Append("delete from gjindexinfo where ");
            stringBuilder.Append(conditionsString);

            return ExecuteNonQuery(stringBuilder.ToString(), pms.ToArray());
        }

        /// <summary>
        ///     Add record.
        /// </summary>
        /// <param name="obj">Object of record.</param>
        public int Add(Modelgjindexinfo obj)
        {
            // All eight columns, including id, are supplied by the caller, so the id is not
            // generated by this statement.
            var sql = @"insert into gjindexinfo(id, comid, handle, proid, oldcomid, gjcode, rev, delrev) values ( @id , @comid , @handle , @proid , @oldcomid , @gjcode , @rev , @delrev )";
            var pms = GetParams(obj);
            return ExecuteNonQuery(sql, pms);
        }

        /// <summary>
        ///     Convert the result of DataSet to a list of object instances.
        /// </summary>
        /// <param name="ds">DataSet object.</param>
        public List<Modelgjindexinfo> ToEntity(DataSet ds)
        {
            var list = new List<Modelgjindexinfo>();
            // Only the first table of the DataSet is read; an empty DataSet or an empty first
            // table gives an empty list.
            if (ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once per table, not once per row; a column
                    // missing from the result leaves that property at its default value.
                    var isExistid = dt.Columns.Contains("id");
                    var isExistcomid = dt.Columns.Contains("comid");
                    var isExisthandle = dt.Columns.Contains("handle");
                    var isExistproid = dt.Columns.Contains("proid");
                    var isExistoldcomid = dt.Columns.Contains("oldcomid");
                    var isExistgjcode = dt.Columns.Contains("gjcode");
                    var isExistrev = dt.Columns.Contains("rev");
                    var isExistdelrev = dt.Columns.Contains("delrev");
                    foreach (DataRow dr in dt.Rows)
                    {
                        var entity = new Modelgjindexinfo();
                        if (isExistid)
                        {
                            // A NULL integer column is read as 0, so NULL and a stored 0 cannot be
                            // told apart after mapping.
                            entity.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (isExistcomid)
                        {
                            entity.comid = dr["comid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comid"]);
                        }
                        if (isExisthandle)
                        {
                            // Convert.ToString turns a DBNull value into an empty string, so a
                            // NULL handle becomes "" here and is written back as "" rather than
                            // NULL if the entity is saved again.
                            entity.handle = Convert.ToString(dr["handle"]);
                        }
                        if (isExistproid)
                        {
                            entity.proid = dr["proid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["proid"]);
                        }
                        if (isExistoldcomid)
                        {
                            entity.oldcomid = dr["oldcomid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (isExistgjcode)
                        {
                            entity.gjcode = Convert.ToString(dr["gjcode"]);
                        }
                        if (isExistrev)
                        {
                            entity.rev = dr["rev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["rev"]);
                        }
                        if (isExistdelrev)
                        {
                            entity.delrev = dr["delrev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["delrev"]);
                        }
                        list.Add(entity);
                    }
                }
            }
            return list;
        }

        /// <summary>
        ///     Convert the result of DataReader to a list of object instances.
        /// </summary>
        /// <param name="dr">DataReader object.</param>
        public List<Modelgjindexinfo> ToEntity(DbDataReader dr)
        {
            var list = new List<Modelgjindexinfo>();
            try
            {
                // A null reader or a result with no rows gives an empty list rather than an error.
                if (dr != null && dr.HasRows)
                {
                    // Column presence is tested once before the loop through the base
                    // IsExistColumn, so queries that return only some columns can still be mapped.
                    var isExistid = IsExistColumn(dr, "id");
                    var isExistcomid = IsExistColumn(dr, "comid");
                    var isExisthandle = IsExistColumn(dr, "handle");
                    var isExistproid = IsExistColumn(dr, "proid");
                    var isExistoldcomid = IsExistColumn(dr, "oldcomid");
                    var isExistgjcode = IsExistColumn(dr, "gjcode");
                    var isExistrev = IsExistColumn(dr, "rev");
                    var isExistdelrev = IsExistColumn(dr, "delrev");
                    // Each Read moves to the next row; all values are copied into a new entity
                    // before the next call, because the reader does not keep earlier rows.
                    while (dr.Read())
                    {
                        var entity = new Modelgjindexinfo();
                        if (isExistid)
                        {
                            entity.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (isExistcomid)
                        {
                            entity.comid = dr["comid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comid"]);
                        }
                        if (isExisthandle)
                        {
                            entity.handle = Convert.ToString(dr["handle"]);
                        }
                        if (isExistproid)
                        {
                            entity.proid = dr["proid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["proid"]);
                        }
                        if (isExistoldcomid)
                        {
                            entity.oldcomid = dr["oldcomid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (isExistgjcode)
                        {
                            entity.gjcode = Convert.ToString(dr["gjcode"]);
                        }
                        if (isExistrev)
                        {
                            entity.rev = dr["rev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["rev"]);
                        }
                        if (isExistdelrev)
                        {
                            entity.delrev = dr["delrev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["delrev"]);
                        }
                        list.Add(entity);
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
        ///     Querying the list of data page information
        /// </summary>
        /// <param name="limitNum">Number of queries</param>
        /// <param name="offsetNum">Number of pages</param>
        /// <returns></returns>
        public List<Modelgjindexinfo> GetList(int limitNum, int offsetNum)
        {
            // offsetNum is placed straight after Offset, so it counts rows to skip, not pages: the
            // third page of 20 rows needs limitNum 20 and offsetNum 40. The integers are formatted
            // into the text instead of being bound as parameters.
            var sql = string.Format("select * from gjindexinfo Limit {0} Offset {1} ",
                limitNum, offsetNum);
            // The query selects every column with *, and ToEntity maps only the eight columns it
            // knows.
            using (var dr = ExecuteDataReader(sql))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        ///     Query the list of data information for a paginated parameter
        /// </summary>
        /// <param name="limitNum">Number of queries</param>
        /// <param name="offsetNum">Number of pages</param>
        /// <returns></returns>
        public List<Modelgjindexinfo> GetListWithParm(int limitNum, int offsetNum)
        {
            var sql = "";
            return null;
        }

        /// <summary>
        ///     Create a temporary TempGjIndexInfo table
        /// </summary>
        /// <param name="proId"></param>
        public void CreateTempGjIndexInfo(int proId)
        {
            // The temporary table has the same eight columns as gjindexinfo, with id as its
            // primary key. Standard CREATE TABLE fails if the table already exists, so a second
            // call while TempGjIndexInfo still exists fails at this step.
            var sql = "CREATE TEMP TABLE  TempGjIndexInfo( " +
                "id int," +
                "comid int," +
                "handle text," +
                "proid int," +
                "oldcomid int, " +
                "gjcode text," +
                "rev int, " +
                "delrev int, " +
                "primary key(id)) ";
            // The table must exist before the copy below runs, so the two statements have to stay
            // in this order.
            ExecuteNonQuery(sql);
            // Copies only the rows of the given proid whose delrev is 0; proId is an int formatted
            // into the text, so only a number can appear in that position.
            var sqlSub =
                $@"INSERT INTO TempGjIndexInfo (
                                                 id,
                                                 comid,
                                                 handle,
                                                 proid,
                                                 oldcomid,                                                 
                                                 gjcode,
                                                 rev,
                                                 delrev
                                             )
                                             SELECT id,
                                                    comid,
                                                    handle,
                                                    proid,
                                                    oldcomid,                                                    
                                                    gjcode,
                                                    rev,
                                                    delrev
                                               FROM gjindexinfo                                                    
                                                    where proid={proId} and delrev = 0;";
            ExecuteNonQuery(sqlSub);
        }

        /// <summary>
        /// Returns snapshot rows with no counterpart in BB.gjindexinfo: a row counts as matched
        /// when some BB row has comid equal to its oldcomid and the same handle. The LEFT JOIN
        /// leaves the BB columns NULL when there is no match, and the test on s.comid keeps exactly
        /// those rows. TempGjIndexInfo must already exist, and the query runs on the passed
        /// connection, which has to be one that can see it.
        /// </summary>
        public List<Modelgjindexinfo> FindDeleteInfo(DbConnection conn)
        {
            var sql = @"SELECT a.*
                                          FROM
                                              TempGjIndexInfo as a
                                               LEFT JOIN
                                               BB.gjindexinfo AS s ON s.comid = a.oldcomid AND 
                                                                       s.handle = a.handle
                                         WHERE s.comid IS NULL;";
            var dr = _dbHelper.ExecuteReader(conn, CommandType.Text, sql);
            // The reader is disposed after ToCustomEntity has read it; only the snapshot's own
            // columns (a.*) come back, so the extra properties stay at their defaults.
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// The reverse of FindDeleteInfo: returns BB.gjindexinfo rows whose comid and handle match
        /// no snapshot row's oldcomid and handle. Rows whose comid is not above 0 are left out, so
        /// a BB row with comid 0 or a negative comid is never reported as added.
        /// </summary>
        public List<Modelgjindexinfo> FindAddInfo(DbConnection conn)
        {
            var sql = @"SELECT s.*
                                          FROM  BB.gjindexinfo AS s
                                               LEFT JOIN
                                              TempGjIndexInfo
                                               AS p ON s.comid = p.oldcomid AND 
                                                       s.handle = p.handle 
                                               where p.comid is null and s.[comid]>0";
            var dr = _dbHelper.ExecuteReader(conn, CommandType.Text, sql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// Same selection as FindAddInfo, plus dingbg and dibg from gjjminfo_5D, joined on comid
        /// and on cadhandle matching handle. Because that join is a LEFT JOIN, a row with no match
        /// still comes back with empty elevations, and a row matching several gjjminfo_5D rows
        /// comes back once for each of them.
        /// </summary>
        public List<Modelgjindexinfo> FindAddInfoWithElevation(DbConnection conn)
        {
            var sql = @"SELECT s.*,
                             G.dingbg AS TopElevation,
                             G.dibg AS BottomElevation
                                          FROM  BB.gjindexinfo AS s
                                               LEFT JOIN
                                              TempGjIndexInfo
                                               AS p ON s.comid = p.oldcomid AND 
                                                       s.handle = p.handle 
                                               LEFT JOIN
                                               gjjminfo_5D G ON s.comid = G.comid AND 
                                                                S.handle = G.cadhandle
                                               where p.comid is null and s.[comid]>0";
            var dr = _dbHelper.ExecuteReader(conn, CommandType.Text, sql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// Returns snapshot rows whose partner in BB.gjindexinfo (by oldcomid and handle) has a
        /// different gjcode. The BB row's id comes back as SourceObjId and its gjcode as NewGjCode,
        /// while the a.* columns keep the snapshot's own values, old gjcode included. With
        /// &lt;&gt;, a pair where either gjcode is NULL is not counted as different, so it is not
        /// returned.
        /// </summary>
        public List<Modelgjindexinfo> FinUpdateInfo(DbConnection conn)
        {
            var sql = @"SELECT s.id as SourceObjId,
                                  s.gjcode as NewGjCode,
                                  a.* 
                                          FROM  TempGjIndexInfo AS a
                                               INNER JOIN
                                              BB.gjindexinfo as s
                                              ON s.comid = a.oldcomid AND 
                                                 s.handle = a.handle AND
                                                 s.gjcode <> a.gjcode";
            var dr = _dbHelper.ExecuteReader(conn, CommandType.Text, sql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// Same changed-row query as FinUpdateInfo, with dingbg and dibg from gjjminfo_5D as
        /// TopElevation and BottomElevation; the LEFT JOIN keeps rows without elevation data and
        /// repeats a row for each matching gjjminfo_5D row.
        /// </summary>
        public List<Modelgjindexinfo> FinUpdateInfoWithElevaiton(DbConnection conn)
        {
            var sql = @"SELECT s.id as SourceObjId,
                                  s.gjcode as NewGjCode,
                                  a.* ,
                                  G.dingbg AS TopElevation,
                                  G.dibg AS BottomElevation
                                          FROM  TempGjIndexInfo AS a
                                               INNER JOIN
                                              BB.gjindexinfo as s
                                              ON s.comid = a.oldcomid AND 
                                                 s.handle = a.handle AND
                                                 s.gjcode <> a.gjcode
                                                LEFT JOIN
                                               gjjminfo_5D G ON s.comid = G.comid AND 
                                                                S.handle = G.cadhandle";
            var dr = _dbHelper.ExecuteReader(conn, CommandType.Text, sql);
            using (dr) return ToCustomEntity(dr);
        }

        /// <summary>
        /// A superset of the DbDataReader ToEntity that also maps the aliased columns the
        /// comparison queries produce. Every property is optional, so the same method serves
        /// results that carry only the snapshot columns, only BB columns, or those plus
        /// SourceObjId, NewGjCode and the elevations.
        /// </summary>
        public List<Modelgjindexinfo> ToCustomEntity(DbDataReader dr)
        {
            var list = new List<Modelgjindexinfo>();
            try
            {
                if (dr != null && dr.HasRows)
                {
                    var isExistid = IsExistColumn(dr, "id");
                    var isExistcomid = IsExistColumn(dr, "comid");
                    var isExisthandle = IsExistColumn(dr, "handle");
                    var isExistproid = IsExistColumn(dr, "proid");
                    var isExistoldcomid = IsExistColumn(dr, "oldcomid");
                    var isExistgjcode = IsExistColumn(dr, "gjcode");
                    var isExistrev = IsExistColumn(dr, "rev");
                    var isExistdelrev = IsExistColumn(dr, "delrev");
                    // The extra columns are looked up by their aliases, so renaming an alias in
                    // any of the comparison queries silently leaves the matching property unset.
                    var isExistSourceObjId = IsExistColumn(dr, "SourceObjId");
                    var isExistNewGjCode = IsExistColumn(dr, "NewGjCode");
                    var isExistTopElevation = IsExistColumn(dr, "TopElevation");
                    var isExistBottomElevation = IsExistColumn(dr, "BottomElevation");
                    var isExistSourceFloorId = IsExistColumn(dr, "SourceFloorId");

                    while (dr.Read())
                    {
                        var entity = new Modelgjindexinfo();
                        if (isExistid)
                        {
                            entity.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (isExistcomid)
                        {
                            entity.comid = dr["comid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comid"]);
                        }
                        if (isExisthandle)
                        {
                            entity.handle = Convert.ToString(dr["handle"]);
                        }
                        if (isExistproid)
                        {
                            entity.proid = dr["proid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["proid"]);
                        }
                        if (isExistoldcomid)
                        {
                            entity.oldcomid = dr["oldcomid"] == DBNull.Value ? 0 : Convert.ToInt32(dr["oldcomid"]);
                        }
                        if (isExistgjcode)
                        {
                            entity.gjcode = Convert.ToString(dr["gjcode"]);
                        }
                        if (isExistrev)
                        {
                            entity.rev = dr["rev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["rev"]);
                        }

                        if (isExistdelrev)
                        {
                            entity.delrev = dr["delrev"] == DBNull.Value ? 0 : Convert.ToInt32(dr["delrev"]);
                        }
                        // A NULL SourceObjId is read as 0.
                        if (isExistSourceObjId)
                        {
                            entity.SourceObjId = dr["SourceObjId"] == DBNull.Value
                                ? 0
                                : Convert.ToInt32(dr["SourceObjId"]);
                        }
                        if (isExistNewGjCode)
                        {
                            entity.NewGjCode = Convert.ToString(dr["NewGjCode"]);
                        }
                        // Elevations are kept as strings; a NULL from the outer join becomes an
                        // empty string through Convert.ToString, so callers that parse them must
                        // handle "".
                        if (isExistTopElevation)
                        {
                            entity.TopElevation = Convert.ToString(dr["TopElevation"]);
                        }
                        if (isExistBottomElevation)
                        {
                            entity.BottomElevation = Convert.ToString(dr["BottomElevation"]);
                        }
                        // SourceFloorId is read only when the result carries a column with exactly
                        // that name, and a NULL is read as 0.
                        if (isExistSourceFloorId)
                        {
                            entity.SourceFloorId = dr["SourceFloorId"] == DBNull.Value
                                ? 0
                                : Convert.ToInt32(dr["SourceFloorId"]);
                        }
                        list.Add(entity);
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
        /// Resolves a component id in two steps, using the same three parameters both times: first
        /// it looks for a row whose current comid matches, then for one whose oldComid matches.
        /// Both queries require the row's component, through components.floorid, to sit on a floor
        /// whose lcmc equals floorname. It returns the current comid of the first matching row as
        /// text, or "0" when neither query finds a row.
        /// </summary>
        public string GetCompnonent(string handle, string comid, string floorname)
        {
            var sql = @"SELECT g.comid comid,
                                   g.handle handle,
                                   f.lcmc lcmc
                              FROM gjindexinfo g
                                   INNER JOIN
                                   components c ON g.comid = c.id
                                   INNER JOIN
                                   floor f ON c.floorid = f.id
                             WHERE g.comid = @Comid AND 
                                   g.handle = @handle AND 
                                   f.lcmc = @floorname;";
            var sqlParam = new DbParameter[]
            {
                _dbHelper.GetParam2("@Comid", comid),
                _dbHelper.GetParam2("@handle", handle),
                _dbHelper.GetParam2("@floorname", floorname)
            };
            // A match here means the id passed in is already a current comid, so that comid is
            // returned unchanged.
            var ds = ExecuteDataSet(sql, sqlParam);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["comid"].ToString();
            }
            else
            {
                // Only the WHERE clause differs from the first query: matching oldComid turns an
                // earlier id into the current one. For example, if no row has comid 57 but one has
                // oldcomid 57 and comid 90 on the named floor, the result is "90".
                sql = @"SELECT g.comid comid,
                                   g.handle handle,
                                   f.lcmc lcmc
                              FROM gjindexinfo g
                                   INNER JOIN
                                   components c ON g.comid = c.id
                                   INNER JOIN
                                   floor f ON c.floorid = f.id
                             WHERE g.oldComid = @Comid AND 
                                   g.handle = @handle AND 
                                   f.lcmc = @floorname;";
                ds = ExecuteDataSet(sql, sqlParam);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0]["comid"].ToString();
                }
                // "0" is the not-found result, so callers have to treat a returned "0" as no match
                // instead of as a real id.
                return "0";
            }
        }
    }
}
