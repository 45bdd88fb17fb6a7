/*
 * Reads and writes rows of the parmtextid table, made of an id and a name, and maps them to
 * Modelparmtextid objects through DaoBasic's query helpers. It follows the same pattern as the
 * other table objects: GetParams feeds Add and the key-based Set, and condition-based methods
 * build their SQL from ComposeCondition and related helpers. Further queries compare the local
 * table with BB.parmtextid by name. They can list the BB rows whose names are missing locally, or
 * pair each BB id with the local id of the same name. ToCustomEntity handles that pairing, reading
 * the extra sourceid column into SourceId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 数据访问对象
    /// </summary>
    public class Daoparmtextid : DaoBasic
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public Daoparmtextid(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;

            // The table and key names are stored for DaoBasic; the SQL below still writes
            // parmtextid and id itself.
            _tableName = "parmtextid";
            _primaryKey = "id";
        }

        /// <summary>
        /// 生成Parameter列表
        /// </summary>
        /// <param name="obj">Model对象</param>
        /// <returns></returns>
        public DbParameter[] GetParams(Modelparmtextid obj)
        {
            // The two parameters serve both the insert in Add and the update in Set, and their
            // array positions must match the index assignments below.
            DbParameter[] cmdParms =
                {
                    _dbHelper.GetParam("@id",DbType.Int32),
                    _dbHelper.GetParam("@name",DbType.String)
                };
            cmdParms[0].Value = obj.id;
            // A null name is stored as SQL NULL; id is assigned as it is.
            cmdParms[1].Value = (object)obj.name ?? DBNull.Value;
            return cmdParms;
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        public List<Modelparmtextid> Get()
        {
            // "where 1=@1" with @1 bound to 1 holds for every row, so the whole table is returned.
            return this.GetByField("1", 1);
        }

        /// <summary>
        /// 根据字段获取数据
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">字段值</param>
        /// <returns></returns>
        public List<Modelparmtextid> GetByField(string fieldName, object val)
        {
            // The field name forms both the column and the parameter name in the text, while the
            // value is bound; "name" gives "where name=@name".
            string sqlStr = string.Format("select id, name from parmtextid where {0}=@{0}", fieldName);
            DbParameter[] parms = { _dbHelper.GetParam2("@" + fieldName, val) };

            using (DbDataReader dr = ExecuteDataReader(sqlStr, parms))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 根据主键获取数据
        /// </summary>
        /// <param name="val">主键值</param>
        /// <returns></returns>
        public Modelparmtextid GetById(object val)
        {
            List<Modelparmtextid> list = this.GetByField("id", val);
            // First row with that id, or null when none exists.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 根据条件获取数据
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <param name="sortFields">排序字段</param>
        /// <returns></returns>
        public List<Modelparmtextid> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            // ComposeCondition returns the WHERE text and adds one parameter per condition to
            // parms; no sort fields means no ORDER BY.
            string whereStr = ComposeCondition(conditions, parms);
            sb.Append("select id, name from parmtextid where");
            sb.Append(whereStr);
            if (sortFields != null)
            {
                sb.Append(ComposeSort(sortFields));
            }

            using (DbDataReader dr = ExecuteDataReader(sb.ToString(), parms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        #region 统计

        /// <summary>
        /// 获取记录数
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">字段值</param>
        /// <returns>得到的结果</returns>
        public int GetCount(string fieldName, object val)
        {
            // A single field and value become a one-entry condition dictionary for the shared
            // counting path.
            return this.GetCount(new Dictionary<string, object>() { { fieldName, val } });
        }

        /// <summary>
        /// 根据条件获取记录数
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>得到的结果</returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string whereStr = ComposeCondition(conditions, parms);
            sb.Append("select count(1) from parmtextid where");
            sb.Append(whereStr);
            object result = ExecuteScalar(sb.ToString(), parms.ToArray());
            // A null or DBNull scalar counts as 0.
            if (result == null || result is DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(result);
        }

        #endregion

        #region 检查

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="pId">主键</param>
        /// <returns></returns>
        public bool IsExist(object pId)
        {
            // True when at least one row has this id, checked with a count and no row load.
            return GetCount("id", pId) > 0;
        }

        /// <summary>
        /// 按字段检查数据是否存在
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">字段值</param>
        /// <returns></returns>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 根据条件检查数据是否存在
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns></returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        #endregion

        #region 修改

        /// <summary>
        /// 根据主键修改
        /// </summary>
        /// <param name="obj">Model对象</param>
        /// <returns></returns>
        public int Set(Modelparmtextid obj)
        {
            // @id is used in both SET and WHERE, so the row found by obj.id keeps that id and only
            // name changes; 0 is returned when no row matches.
            string sqlStr = "update parmtextid set id=@id , name=@name where id=@id ";
            return ExecuteNonQuery(sqlStr, GetParams(obj));
        }
        /// <summary>
        /// 按条件修改
        /// </summary>
        /// <param name="values">数据字典</param>
        /// <param name="conditions">查询条件字典</param>
        /// <returns>操作影响的行数</returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder commandText = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // WHERE parameters go into parms first, then the SET parameters, all for the same
            // command.
            string whereStr = ComposeCondition(conditions, parms);
            string valuesStr = ComposeValue(values, parms);

            commandText.Append("update parmtextid set ");
            commandText.Append(valuesStr);
            commandText.Append(" where " + whereStr);
            return ExecuteNonQuery(commandText.ToString(), parms.ToArray());
        }

        #endregion

        #region 删除

        /// <summary>
        /// 按主键删除
        /// </summary>
        /// <param name="pId">主键</param>
        /// <returns>影响的行数</returns>
        public int Del(string pId)
        {
            // The string key is bound as the id value via DelByField.
            return this.DelByField("id", pId);
        }

        /// <summary>
        /// 按字段删除
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">字段值</param>
        /// <returns></returns>
        public int DelByField(string fieldName, object val)
        {
            // Deletes every row where the named column equals the value and returns how many were
            // removed.
            string sqlStr = string.Format("delete from parmtextid where {0}=@{0}", fieldName);
            DbParameter[] parms = { _dbHelper.GetParam2("@" + fieldName, val) };

            return ExecuteNonQuery(sqlStr, parms);
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>操作影响的行数</returns>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder commandText = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string whereStr = ComposeCondition(conditions, parms);

            commandText.Append("delete from parmtextid where ");
            commandText.Append(whereStr);
            return ExecuteNonQuery(commandText.ToString(), parms.ToArray());
        }

        #endregion

        #region 添加

        /// <summary>
        /// 新建记录
        /// </summary>
        /// <param name="obj">Model对象</param>
        /// <returns>影响的行数</returns>
        public int Add(Modelparmtextid obj)
        {
            // id is inserted explicitly, so the caller provides it.
            string sqlStr = "insert into parmtextid(id, name) values ( @id , @name )";
            return ExecuteNonQuery(sqlStr, GetParams(obj));
        }

        #endregion

        #region 从DataSet转换

        /// <summary>
        /// 从DataSet转换为实体对象列表
        /// </summary>
        /// <param name="ds">DataSet对象</param>
        /// <returns></returns>
        public List<Modelparmtextid> ToEntity(DataSet ds)
        {
            // Only the first table is read; no table or no rows yields an empty list.
            List<Modelparmtextid> list = new List<Modelparmtextid>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Presence of each column is checked once; a missing column leaves its
                    // property at the model's default.
                    bool isExistId =
                        dt.Columns.Contains("id");
                    bool isExistName =
                        dt.Columns.Contains("name");
                    foreach (DataRow row in dt.Rows)
                    {
                        Modelparmtextid obj = new Modelparmtextid();
                        if (isExistId)
                        {
                            // NULL id becomes 0.
                            if (row["id"] == DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(row["id"]);
                        }
                        if (isExistName)
                        {
                            // A NULL name comes back as an empty string because Convert.ToString
                            // turns DBNull into "".
                            obj.name = Convert.ToString(row["name"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            return list;
        }
        #endregion
        #region 从DbDataReader转换

        /// <summary>
        /// 从DbDataReader转换为实体对象列表
        /// </summary>
        /// <param name="dr">DbDataReader对象</param>
        /// <returns></returns>
        public List<Modelparmtextid> ToEntity(DbDataReader dr)
        {
            List<Modelparmtextid> list = new List<Modelparmtextid>();
            try
            {
                // A null reader or one without rows yields an empty list; otherwise the reader is
                // read to its end.
                if (dr != null && dr.HasRows)
                {
                    bool isExistId =
                        this.IsExistColumn(dr, "id");
                    bool isExistName =
                        this.IsExistColumn(dr, "name");
                    while (dr.Read())
                    {
                        Modelparmtextid obj = new Modelparmtextid();
                        if (isExistId)
                        {
                            if (dr["id"] == DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(dr["id"]);
                        }
                        if (isExistName)
                        {
                            obj.name = Convert.ToString(dr["name"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during reading are thrown again to the caller.
                throw ex;
            }

            return list;
        }
        #endregion

        /// <summary>
        /// Returns a page of rows: limitNum rows after skipping offsetNum, so limit 20 with offset
        /// 40 gives the 41st through 60th rows in the order the database returns them, as no ORDER
        /// BY is added. Both values are ints written into the text.
        /// </summary>
        public List<Modelparmtextid> GetList(int limitNum, int offsetNum)
        {
            string sqlStr = $"select * from parmtextid limit {limitNum} offset {offsetNum}";
            using (DbDataReader dr = ExecuteDataReader(sqlStr, new DbParameter[0]))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 获取 parmtextid 基础库中的不相同数据
        /// </summary>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        public List<Modelparmtextid> GetList(DbConnection conn)
        {
            // Lists the BB.parmtextid rows whose name is absent from the local parmtextid. Under
            // standard NOT IN semantics, a NULL name in the local table makes the condition
            // unknown for every row, and nothing is returned.
            string sqlStr = $"select * from BB.parmtextid  where name not in (select name from parmtextid) ";
            // Runs on the connection supplied by the caller, where BB must be reachable, and maps
            // the rows through ToEntity.
            using (DbDataReader dr = this._dbHelper.ExecuteReader(conn, CommandType.Text, sqlStr, new DbParameter[0]))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 获取两个数据库中相同名称数据的主键ID对应
        /// </summary>
        /// <returns></returns>
        public List<Modelparmtextid> GetIdRel()
        {
            // Pairs rows with equal names: sourceid is the BB id and id is the local id. A name
            // found twice in BB and once locally gives two rows.
            string sqlStr = $"select bp.id as sourceid,bp.name,p.id from BB.parmtextid bp inner join parmtextid p on bp.name=p.name ";
            using (DbDataReader dr = ExecuteDataReader(sqlStr, new DbParameter[0]))
            {
                // ToCustomEntity is used because ToEntity does not read the sourceid column.
                return ToCustomEntity(dr);
            }
        }

        /// <summary>
        /// 数据模型转换
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public List<Modelparmtextid> ToCustomEntity(DbDataReader dr)
        {
            // Same mapping as the reader overload of ToEntity, plus the sourceid column.
            List<Modelparmtextid> list = new List<Modelparmtextid>();
            try
            {
                if (dr != null && dr.HasRows)
                {
                    bool isExistId =
                        this.IsExistColumn(dr, "id");
                    bool isExistSourceId =
                        this.IsExistColumn(dr, "sourceid");
                    bool isExistName =
                        this.IsExistColumn(dr, "name");
                    while (dr.Read())
                    {
                        Modelparmtextid obj = new Modelparmtextid();
                        if (isExistId)
                        {
                            if (dr["id"] == DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(dr["id"]);
                        }
                        if (isExistSourceId)
                        {
                            // A NULL sourceid becomes 0, matching how id is handled.
                            if (dr["sourceid"] == DBNull.Value) obj.SourceId = 0; else obj.SourceId = Convert.ToInt32(dr["sourceid"]);
                        }
                        if (isExistName)
                        {
                            obj.name = Convert.ToString(dr["name"]);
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
    }
}
