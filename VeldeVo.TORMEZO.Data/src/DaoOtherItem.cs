/*
 * Reads and writes rows of the OtherItem table and maps them to ModelOtherItem objects. Statements
 * run through the DaoBasic helpers ExecuteDataReader, ExecuteScalar and ExecuteNonQuery, and each
 * read is turned into a list by one of the two ToEntity overloads: the reader one for ordinary
 * queries, the DataSet one for the query run on a caller-supplied connection. The single parameter
 * array built by GetParams feeds both Add and the key-based Set. Condition-based methods let
 * ComposeCondition, ComposeValue and ComposeSort build the WHERE, SET and ORDER BY text while
 * adding their parameters to one shared list. GetAggregationList and GetAddOtherItem collapse rows
 * with equal descriptive fields into one row whose quantity is summed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 其他计价数据访问对象
    /// </summary>
    public class DaoOtherItem : DaoBasic
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public DaoOtherItem(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;

            // The table name and key column are stored in the DaoBasic fields, but every SQL
            // string in this class still spells out OtherItem and id itself, so renaming the table
            // means editing those strings too.
            _tableName = "OtherItem";
            _primaryKey = "id";
        }

        /// <summary>
        /// 生成Parameter列表
        /// </summary>
        /// <param name="obj">Model对象</param>
        /// <returns></returns>
        public DbParameter[] GetParams(ModelOtherItem obj)
        {
            // Builds one parameter per column of OtherItem, all thirteen, for the insert in Add
            // and the update in Set, which both reference every name listed here.
            DbParameter[] cmdParms =
                {
                    _dbHelper.GetParam("@id",DbType.Int32),
                    _dbHelper.GetParam("@zyname",DbType.String),
                    _dbHelper.GetParam("@name",DbType.String),
                    _dbHelper.GetParam("@gg",DbType.String),
                    _dbHelper.GetParam("@unit",DbType.String),
                    _dbHelper.GetParam("@quantity",DbType.String),
                    _dbHelper.GetParam("@formula",DbType.String),
                    _dbHelper.GetParam("@bs",DbType.String),
                    _dbHelper.GetParam("@bz",DbType.String),
                    _dbHelper.GetParam("@qddecode",DbType.String),
                    _dbHelper.GetParam("@qddename",DbType.String),
                    _dbHelper.GetParam("@xmtz",DbType.String),
                    _dbHelper.GetParam("@mainmode",DbType.Int32)
                };
            // Values are assigned by array index, so each index must match the position at which
            // that parameter was created above; adding a column means inserting it at the same
            // position in both places.
            cmdParms[0].Value = obj.id;
            // A null string is replaced by DBNull.Value so that the column is written as SQL NULL;
            // id and mainmode are assigned as they are, with no null mapping.
            cmdParms[1].Value = (object)obj.zyname ?? DBNull.Value;
            cmdParms[2].Value = (object)obj.name ?? DBNull.Value;
            cmdParms[3].Value = (object)obj.gg ?? DBNull.Value;
            cmdParms[4].Value = (object)obj.unit ?? DBNull.Value;
            cmdParms[5].Value = (object)obj.quantity ?? DBNull.Value;
            cmdParms[6].Value = (object)obj.formula ?? DBNull.Value;
            cmdParms[7].Value = (object)obj.bs ?? DBNull.Value;
            cmdParms[8].Value = (object)obj.bz ?? DBNull.Value;
            cmdParms[9].Value = (object)obj.qddecode ?? DBNull.Value;
            cmdParms[10].Value = (object)obj.qddename ?? DBNull.Value;
            cmdParms[11].Value = (object)obj.xmtz ?? DBNull.Value;
            cmdParms[12].Value = obj.mainmode;
            return cmdParms;
        }

        /// <summary>
        /// 获取所有其他计价信息
        /// </summary>
        public List<ModelOtherItem> Get()
        {
            // Passing "1" as the field name yields the text "where 1=@1" with @1 bound to 1, a
            // condition that holds for every row, so all rows are returned.
            return this.GetByField("1", 1);
        }

        /// <summary>
        /// 根据字段获取其他计价信息
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="val">字段值</param>
        /// <returns></returns>
        public List<ModelOtherItem> GetByField(string fieldName, object val)
        {
            // The field name goes into the SQL text twice, as the column and as the parameter
            // name, while the value is bound; for example "zyname" produces "where
            // zyname=@zyname".
            string sqlStr = string.Format("select id, zyname, name, gg, unit, quantity, formula, bs, bz, qddecode, qddename, xmtz, mainmode from OtherItem where {0}=@{0}", fieldName);
            // The single parameter is named with an @ prefix so that it matches the placeholder
            // formatted into the query above.
            DbParameter[] parms = { _dbHelper.GetParam2("@" + fieldName, val) };

            // The reader is disposed when the using block ends, which is after ToEntity has read
            // every row into the list.
            using (DbDataReader dr = ExecuteDataReader(sqlStr, parms))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 根据主键获取其他计价信息
        /// </summary>
        /// <param name="val">主键值</param>
        /// <returns></returns>
        public ModelOtherItem GetById(object val)
        {
            List<ModelOtherItem> list = this.GetByField("id", val);
            // Returns the first matching row, or null when no row has that key.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 根据条件获取其他计价信息
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <param name="sortFields">排序字段</param>
        /// <returns></returns>
        public List<ModelOtherItem> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            // Reads rows matching every pair in the conditions dictionary, optionally sorted by
            // the given field list.
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            // ComposeCondition returns the WHERE text and adds one parameter per condition to
            // parms, which is passed along with the query.
            string whereStr = ComposeCondition(conditions, parms);
            sb.Append("select id, zyname, name, gg, unit, quantity, formula, bs, bz, qddecode, qddename, xmtz, mainmode from OtherItem where");
            sb.Append(whereStr);
            // With no sort fields no ORDER BY is added, so rows come back in whatever order the
            // database returns.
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
            // Wraps the single field and value into a one-entry condition dictionary so that
            // counting shares one code path.
            return this.GetCount(new Dictionary<string, object>() { { fieldName, val } });
        }

        /// <summary>
        /// 根据条件获取记录数
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>得到的结果</returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            // Runs a count(1) over the rows matching the conditions and converts the scalar result
            // to an int.
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();
            string whereStr = ComposeCondition(conditions, parms);
            sb.Append("select count(1) from OtherItem where");
            sb.Append(whereStr);
            object result = ExecuteScalar(sb.ToString(), parms.ToArray());
            // A null or DBNull scalar is reported as a count of 0 instead of reaching
            // Convert.ToInt32.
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
            // True when at least one row has this key; this is a count query, so no row is loaded.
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
        public int Set(ModelOtherItem obj)
        {
            // id appears in both the SET list and the WHERE clause, bound to the same @id value,
            // so the row is located by obj.id and its key is rewritten to itself. The return value
            // is the number of rows changed, 0 when no row has that id.
            string sqlStr = "update OtherItem set id=@id , zyname=@zyname , name=@name , gg=@gg , unit=@unit , quantity=@quantity , formula=@formula , bs=@bs , bz=@bz , qddecode=@qddecode , qddename=@qddename , xmtz=@xmtz , mainmode=@mainmode where id=@id ";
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

            // The WHERE parameters are added to parms before the SET parameters, and both go to
            // the same command.
            string whereStr = ComposeCondition(conditions, parms);
            string valuesStr = ComposeValue(values, parms);

            commandText.Append("update OtherItem set ");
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
            // The string key is bound as the value of the id parameter through DelByField.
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
            // Same pattern as GetByField: the field name forms both column and parameter name.
            // Returns the number of rows deleted, 0 if none matched.
            string sqlStr = string.Format("delete from OtherItem where {0}=@{0}", fieldName);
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

            // Every row matching the conditions is deleted in a single statement.
            string whereStr = ComposeCondition(conditions, parms);

            commandText.Append("delete from OtherItem where ");
            commandText.Append(whereStr);
            return ExecuteNonQuery(commandText.ToString(), parms.ToArray());
        }

        #endregion

        #region 添加

        /// <summary>
        /// 添加其他计价信息
        /// </summary>
        /// <param name="obj">Model对象</param>
        /// <returns>影响的行数</returns>
        public int Add(ModelOtherItem obj)
        {
            // All thirteen columns, id included, are inserted, so the caller supplies the id in
            // obj. Returns the affected row count from ExecuteNonQuery.
            string sqlStr = "insert into OtherItem(id, zyname, name, gg, unit, quantity, formula, bs, bz, qddecode, qddename, xmtz, mainmode) values ( @id , @zyname , @name , @gg , @unit , @quantity , @formula , @bs , @bz , @qddecode , @qddename , @xmtz , @mainmode )";
            return ExecuteNonQuery(sqlStr, GetParams(obj));
        }

        #endregion

        #region 从DataSet转换

        /// <summary>
        /// 从DataSet转换为实体对象列表
        /// </summary>
        /// <param name="ds">DataSet对象</param>
        /// <returns></returns>
        public List<ModelOtherItem> ToEntity(DataSet ds)
        {
            // Only the first table of the DataSet is read; a DataSet with no tables or an empty
            // first table yields an empty list.
            List<ModelOtherItem> list = new List<ModelOtherItem>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once before the loop. A column missing from the
                    // result leaves that property at the value a new ModelOtherItem starts with,
                    // instead of throwing.
                    bool isExistId =
                        dt.Columns.Contains("id");
                    bool isExistZyname =
                        dt.Columns.Contains("zyname");
                    bool isExistName =
                        dt.Columns.Contains("name");
                    bool isExistGg =
                        dt.Columns.Contains("gg");
                    bool isExistUnit =
                        dt.Columns.Contains("unit");
                    bool isExistQuantity =
                        dt.Columns.Contains("quantity");
                    bool isExistFormula =
                        dt.Columns.Contains("formula");
                    bool isExistBs =
                        dt.Columns.Contains("bs");
                    bool isExistBz =
                        dt.Columns.Contains("bz");
                    bool isExistQddecode =
                        dt.Columns.Contains("qddecode");
                    bool isExistQddename =
                        dt.Columns.Contains("qddename");
                    bool isExistXmtz =
                        dt.Columns.Contains("xmtz");
                    bool isExistMainmode =
                        dt.Columns.Contains("mainmode");
                    foreach (DataRow row in dt.Rows)
                    {
                        ModelOtherItem obj = new ModelOtherItem();
                        if (isExistId)
                        {
                            // A NULL id is mapped to 0.
                            if (row["id"] == DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(row["id"]);
                        }
                        if (isExistZyname)
                        {
                            // Convert.ToString on DBNull.Value gives an empty string, so NULL text
                            // columns come back as "" rather than null, even though GetParams
                            // writes null as NULL.
                            obj.zyname = Convert.ToString(row["zyname"]);
                        }
                        if (isExistName)
                        {
                            obj.name = Convert.ToString(row["name"]);
                        }
                        if (isExistGg)
                        {
                            obj.gg = Convert.ToString(row["gg"]);
                        }
                        if (isExistUnit)
                        {
                            obj.unit = Convert.ToString(row["unit"]);
                        }
                        if (isExistQuantity)
                        {
                            obj.quantity = Convert.ToString(row["quantity"]);
                        }
                        if (isExistFormula)
                        {
                            obj.formula = Convert.ToString(row["formula"]);
                        }
                        if (isExistBs)
                        {
                            obj.bs = Convert.ToString(row["bs"]);
                        }
                        if (isExistBz)
                        {
                            obj.bz = Convert.ToString(row["bz"]);
                        }
                        if (isExistQddecode)
                        {
                            obj.qddecode = Convert.ToString(row["qddecode"]);
                        }
                        if (isExistQddename)
                        {
                            obj.qddename = Convert.ToString(row["qddename"]);
                        }
                        if (isExistXmtz)
                        {
                            obj.xmtz = Convert.ToString(row["xmtz"]);
                        }
                        if (isExistMainmode)
                        {
                            // A NULL mainmode is mapped to 0, as with id.
                            if (row["mainmode"] == DBNull.Value) obj.mainmode = 0; else obj.mainmode = Convert.ToInt32(row["mainmode"]);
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
        public List<ModelOtherItem> ToEntity(DbDataReader dr)
        {
            // Reads forward through the reader until its end, so the reader is used up afterwards;
            // the caller keeps ownership and disposes it.
            List<ModelOtherItem> list = new List<ModelOtherItem>();
            try
            {
                // A null reader, or one with no rows, gives an empty list without calling Read.
                if (dr != null && dr.HasRows)
                {
                    bool isExistId =
                        this.IsExistColumn(dr, "id");
                    bool isExistZyname =
                        this.IsExistColumn(dr, "zyname");
                    bool isExistName =
                        this.IsExistColumn(dr, "name");
                    bool isExistGg =
                        this.IsExistColumn(dr, "gg");
                    bool isExistUnit =
                        this.IsExistColumn(dr, "unit");
                    bool isExistQuantity =
                        this.IsExistColumn(dr, "quantity");
                    bool isExistFormula =
                        this.IsExistColumn(dr, "formula");
                    bool isExistBs =
                        this.IsExistColumn(dr, "bs");
                    bool isExistBz =
                        this.IsExistColumn(dr, "bz");
                    bool isExistQddecode =
                        this.IsExistColumn(dr, "qddecode");
                    bool isExistQddename =
                        this.IsExistColumn(dr, "qddename");
                    bool isExistXmtz =
                        this.IsExistColumn(dr, "xmtz");
                    bool isExistMainmode =
                        this.IsExistColumn(dr, "mainmode");
                    while (dr.Read())
                    {
                        ModelOtherItem obj = new ModelOtherItem();
                        if (isExistId)
                        {
                            if (dr["id"] == DBNull.Value) obj.id = 0; else obj.id = Convert.ToInt32(dr["id"]);
                        }
                        if (isExistZyname)
                        {
                            obj.zyname = Convert.ToString(dr["zyname"]);
                        }
                        if (isExistName)
                        {
                            obj.name = Convert.ToString(dr["name"]);
                        }
                        if (isExistGg)
                        {
                            obj.gg = Convert.ToString(dr["gg"]);
                        }
                        if (isExistUnit)
                        {
                            obj.unit = Convert.ToString(dr["unit"]);
                        }
                        if (isExistQuantity)
                        {
                            obj.quantity = Convert.ToString(dr["quantity"]);
                        }
                        if (isExistFormula)
                        {
                            obj.formula = Convert.ToString(dr["formula"]);
                        }
                        if (isExistBs)
                        {
                            obj.bs = Convert.ToString(dr["bs"]);
                        }
                        if (isExistBz)
                        {
                            obj.bz = Convert.ToString(dr["bz"]);
                        }
                        if (isExistQddecode)
                        {
                            obj.qddecode = Convert.ToString(dr["qddecode"]);
                        }
                        if (isExistQddename)
                        {
                            obj.qddename = Convert.ToString(dr["qddename"]);
                        }
                        if (isExistXmtz)
                        {
                            obj.xmtz = Convert.ToString(dr["xmtz"]);
                        }
                        if (isExistMainmode)
                        {
                            if (dr["mainmode"] == DBNull.Value) obj.mainmode = 0; else obj.mainmode = Convert.ToInt32(dr["mainmode"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while reading is thrown again to the caller; the list built
                // so far is not returned.
                throw ex;
            }

            return list;
        }
        #endregion

        /// <summary>
        /// 获取聚合数量的其他计价列表
        /// </summary>
        /// <returns></returns>
        public List<ModelOtherItem> GetAggregationList()
        {
            // Returns one row per distinct combination of zyname, name, gg, unit, qddecode,
            // qddename, xmtz and mainmode, with quantity summed across the group; id, formula, bs
            // and bz are selected but are not grouping columns.
            string sqlStr = "select id, zyname, name, gg, unit, sum(quantity) quantity, formula, bs, bz, qddecode, qddename, xmtz, mainmode from OtherItem group by zyname,name,gg,unit,qddecode,qddename,xmtz,mainmode";
            // The query has no placeholders, so an empty parameter array is passed.
            using (DbDataReader dr = ExecuteDataReader(sqlStr, new DbParameter[0]))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        ///  获取需要追加的其他计价
        /// </summary>
        /// <param name="conn">旧数据库连接</param>
        /// <param name="subProjectSeq">子项id</param>
        /// <returns></returns>
        public List<ModelOtherItem> GetAddOtherItem(DbConnection conn, int subProjectSeq)
        {
            // This runs on a connection where the base database is attached as BB. It aggregates
            // BB.OtherItem the same way GetAggregationList does and keeps only the groups that
            // have no matching EntityQuantityDetail row. A match counts only against the highest
            // rev of each recordSeq with Flag = 5 for this sub-project and DELREV = 0. Nulls are
            // turned into '' (0 for mainmode) so that the equality join can match empty fields. A row whose columns
            // are null on the detail side will not match and is treated as missing. subProjectSeq
            // is an int placed straight into the text.
            string sql = $@"SELECT O.*
                                          FROM (
                                                   SELECT id,
                                                          ifnull(zyname, '') zyname,
                                                          ifnull(name, '') name,
                                                          ifnull(gg, '') gg,
                                                          ifnull(unit, '') unit,
                                                          ifnull(sum(quantity), '') quantity,
                                                          ifnull(qddecode, '') qddecode,
                                                          ifnull(qddename, '') qddename,
                                                          ifnull(xmtz, '') xmtz,
                                                          ifnull(mainmode, 0) mainmode
                                                     FROM BB.OtherItem
                                                    GROUP BY zyname,
                                                             name,
                                                             gg,
                                                             unit,
                                                             qddecode,
                                                             qddename,
                                                             xmtz,
                                                             mainmode
                                               )
                                               AS O
                                               LEFT JOIN
                                               (
                                                   SELECT a.CalItemID,
                                                          a.CalItemName,
                                                          a.model,
                                                          a.unit,
                                                          a.PricingID,
                                                          a.PricingName,
                                                          a.ItemFeature,
                                                          a.mainmode,
                                                          a.entityquantityid
                                                     FROM EntityQuantityDetail AS a
                                                          INNER JOIN
                                                          (
                                                              SELECT recordSeq,
                                                                     max(rev) AS rev
                                                                FROM EntityQuantityDetail
                                                               WHERE Flag = 5 AND 
                                                                     SubProjectSeq = {subProjectSeq}
                                                               GROUP BY recordSeq
                                                          )
                                                          AS p ON a.recordseq = p.recordseq AND 
                                                                  a.rev = p.rev AND 
                                                                  A.DELREV = 0
                                               )
                                               AS r1 ON r1.CalItemID = o.zyname AND 
                                                        r1.CalItemName = o.name AND 
                                                        r1.model = o.gg AND 
                                                        r1.unit = o.unit AND 
                                                        r1.PricingID = o.qddecode AND 
                                                        r1.PricingName = o.qddename AND 
                                                        r1.ItemFeature = o.xmtz AND 
                                                        r1.mainmode = o.mainmode
                                         WHERE r1.EntityQuantityId ISNULL;";
            // Runs on the connection passed in rather than through the DaoBasic helpers, since
            // that connection is the one the query expects BB to be reachable from.
            DataSet ds = this._dbHelper.ExecuteDataSet(conn, CommandType.Text, sql, new DbParameter[0]);
            // The query's O.* has no formula, bs or bz column, so the DataSet overload leaves
            // those properties at their defaults; a NULL sum arrives as '' and becomes an empty
            // quantity string.
            return this.ToEntity(ds);
        }
    }
}
