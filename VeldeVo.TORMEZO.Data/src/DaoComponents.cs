// GJSS插件部件表
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    ///数据访问层
    /// </summary>
    public class DaoComponents : DaoBasic
    {
        /// <summary>
        /// Sets the helper and the table and key names kept in DaoBasic; GetList builds its SQL
        /// text from _tableName and _primaryKey, so these must match the table "Components" and its
        /// key column.
        /// </summary>
        public DaoComponents(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            _tableName = "Components";
            _primaryKey = "ID";
        }

        #region 基础的方法

        /// <summary>
        /// Builds one parameter per column of Components, in the same order as the column lists in
        /// Add and Set(ModelComponents); both statements take this array as it is, so a new column
        /// has to be added here, in that SQL text and in both ToEntity overloads.
        /// </summary>
        public DbParameter[] GetParams(ModelComponents obj)
        {
            DbParameter[] pms = { 
                            _dbHelper.GetParam("@ID",DbType.Int32)
                            , _dbHelper.GetParam("@ComName",DbType.String)
                            , _dbHelper.GetParam("@FloorID",DbType.Int32)
                            , _dbHelper.GetParam("@ComType",DbType.Int32)
                            , _dbHelper.GetParam("@Volume",DbType.Int32)
                            , _dbHelper.GetParam("@ComParms",DbType.Binary)
                            , _dbHelper.GetParam("@QddeData",DbType.Binary)
                            , _dbHelper.GetParam("@VctorParms",DbType.Binary)
                            , _dbHelper.GetParam("@ShowID",DbType.Int32)
                            , _dbHelper.GetParam("@Bz",DbType.String)
                            , _dbHelper.GetParam("@EditMode",DbType.Int32)
                          };
            // Values are assigned by array position, so pms[n] must stay paired with the n-th
            // GetParam call above; swapping two entries would write one property into another
            // column.
            pms[0].Value = obj.ID;
            // A null string is sent as DBNull so the column gets SQL NULL; the integer properties
            // cannot be null and are always sent as numbers.
            pms[1].Value = (object)obj.ComName ?? DBNull.Value;
            pms[2].Value = obj.FloorID;
            pms[3].Value = obj.ComType;
            pms[4].Value = obj.Volume;
            // The three byte arrays are assigned as they are, without the DBNull substitution used
            // for the two strings.
            pms[5].Value = obj.ComParms;
            pms[6].Value = obj.QddeData;
            pms[7].Value = obj.VctorParms;
            pms[8].Value = obj.ShowID;
            pms[9].Value = (object)obj.Bz ?? DBNull.Value;
            pms[10].Value = obj.EditMode;

            return pms;
        }

        #region 读取
        /// <summary>
        /// 获取所有
        /// </summary>
        public List<ModelComponents> Get()
        {
            // Passes the field name "1" and value 1, so GetByField produces "where 1=@1" with @1
            // bound to 1; that test holds for every row and the whole table is returned.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 依据制定字段获取
        /// </summary>
        public List<ModelComponents> GetByField(string fieldName, object val)
        {
            //组合SQL语句
            string strSql = string.Format("select ID, ComName, FloorID, ComType, Volume, ComParms, QddeData, VctorParms, ShowID, Bz, EditMode from Components where {0}=@{0}", fieldName);

            //设置参数
            DbParameter[] param = { _dbHelper.GetParam2("@" + fieldName, val) };

            // Declared outside try so the finally block can release the reader even when ToEntity
            // throws; ToEntity has already copied every row into the list, so closing the reader
            // afterwards loses nothing.
            DbDataReader dr = null;
            try
            {
                dr = ExecuteDataReader(strSql, param);
                return ToEntity(dr);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// 依据自增长ID获取
        /// </summary>
        public ModelComponents GetById(object val)
        {
            // Returns the first match, or null when no row has this ID; callers must check for
            // null, unlike GetComponentInfo, which returns an empty model.
            List<ModelComponents> list = GetByField("ID", val);
            return list.Count > 0 ? list[0] : null;
        }

        public List<ModelComponents> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // ComposeCondition gets the same parms list that is later handed to ExecuteDataReader,
            // so any parameters it adds for the conditions travel with the command.
            string whereStr = ComposeCondition(conditions, parms);
            strSql.Append("select ID, ComName, FloorID, ComType, Volume, ComParms, QddeData, VctorParms, ShowID, Bz, EditMode from Components where");
            strSql.Append(whereStr);

            // Sorting is optional; with null sortFields no ordering is appended and rows come back
            // in whatever order the database returns them.
            if (sortFields != null)//排序
            {
                strSql.Append(ComposeSort(sortFields));
            }

            DbDataReader dr = null;
            try
            {
                dr = ExecuteDataReader(strSql.ToString(), parms.ToArray());
                return ToEntity(dr);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Dispose();
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// 依据制定字段获取数量
        /// </summary>
        public int GetCount(string fieldName, object val)
        {
            // Wraps the single field/value pair in a dictionary so both overloads share one path
            // through ComposeCondition.
            return GetCount(new Dictionary<string, object>() { { fieldName, val } });
        }

        /// <summary>
        /// 依据条件获取数量
        /// </summary>
        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string whereStr = ComposeCondition(conditions, parms);
            strSql.Append("select count(1) from Components where");
            strSql.Append(whereStr);

            // count(1) yields one scalar; a null or DBNull result is treated as zero, and any
            // other value goes through Convert.ToInt32 because the provider may hand it back as a
            // wider numeric type.
            object count = ExecuteScalar(strSql.ToString(), parms.ToArray());
            if (count == null || count is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(count);
            }
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        public bool IsExist(object pId)
        {
            // Existence is just a count above zero, so several rows with the same ID still give
            // true.
            return GetCount("ID", pId) > 0;
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        public int Set(ModelComponents obj)
        {
            //设置Sql语句
            string strSql = @"update Components set ID=@ID , ComName=@ComName , FloorID=@FloorID , ComType=@ComType , Volume=@Volume , ComParms=@ComParms , QddeData=@QddeData , VctorParms=@VctorParms , ShowID=@ShowID , Bz=@Bz , EditMode=@EditMode where ID=@ID ";
            // SET and WHERE share the one @ID parameter, so the row is located by obj.ID and
            // ID=@ID writes back the same value; this overload cannot change a component's ID. It
            // returns what ExecuteNonQuery returns, which DelComponent documents as the affected
            // row count.
            return ExecuteNonQuery(strSql, GetParams(obj));
        }

        /// <summary>
        /// 修改
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // Conditions are composed before values and both append to the one parms list, so the
            // list sent to ExecuteNonQuery holds the condition parameters first, then the value
            // parameters.
            string conditionStr = ComposeCondition(conditions, parms);
            string valueStr = ComposeValue(values, parms);

            strSql.Append("update Components set ");
            strSql.Append(valueStr);
            strSql.Append(" where " + conditionStr);

            return ExecuteNonQuery(strSql.ToString(), parms.ToArray());
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        public int Del(string pId)
        {
            // The ID arrives as a string and is passed to GetParam2 as that string, without
            // conversion to an integer.
            return DelByField("ID", pId);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int DelByField(string fieldName, object val)
        {
            //组合SQL语句
            string strSql = string.Format("delete from Components where {0}=@{0}", fieldName);

            //设置参数
            DbParameter[] param = { _dbHelper.GetParam2("@" + fieldName, val) };

            // Deletes every row whose field equals val, not only the first.
            return ExecuteNonQuery(strSql, param);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // Same composition as in the read and count overloads: the condition text and its
            // parameters both come from ComposeCondition.
            string whereStr = ComposeCondition(conditions, parms);
            strSql.Append("delete from Components where ");
            strSql.Append(whereStr);

            return ExecuteNonQuery(strSql.ToString(), parms.ToArray());
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        public int Add(ModelComponents obj)
        {
            //设置Sql语句
            string strSql = @"insert into Components(ID, ComName, FloorID, ComType, Volume, ComParms, QddeData, VctorParms, ShowID, Bz, EditMode) values ( @ID , @ComName , @FloorID , @ComType , @Volume , @ComParms , @QddeData , @VctorParms , @ShowID , @Bz , @EditMode )";
            // Inserts with the explicit ID held in obj, so the caller must supply an unused key;
            // CopyFloorCom does this by reading the current maximum first.
            return ExecuteNonQuery(strSql, GetParams(obj));
        }
        #endregion

        #region 转换方法
        /// <summary>
        /// 转换实体
        /// </summary>
        public List<ModelComponents> ToEntity(DataSet ds)
        {
            List<ModelComponents> list = new List<ModelComponents>();

            // Reads only the first table of the set; a set with no tables, or a first table with
            // no rows, yields an empty list, never null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    //检查列存在情况
                    bool ID_exit = dt.Columns.Contains("ID");
                    // Column presence is checked once per table rather than per row; a column
                    // missing from the result leaves that property at its default in every model.
                    bool ComName_exit = dt.Columns.Contains("ComName");
                    bool FloorID_exit = dt.Columns.Contains("FloorID");
                    bool ComType_exit = dt.Columns.Contains("ComType");
                    bool Volume_exit = dt.Columns.Contains("Volume");
                    bool ComParms_exit = dt.Columns.Contains("ComParms");
                    bool QddeData_exit = dt.Columns.Contains("QddeData");
                    bool VctorParms_exit = dt.Columns.Contains("VctorParms");
                    bool ShowID_exit = dt.Columns.Contains("ShowID");
                    bool Bz_exit = dt.Columns.Contains("Bz");
                    bool EditMode_exit = dt.Columns.Contains("EditMode");

                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelComponents obj = new ModelComponents();

                        // Integer columns map SQL NULL to 0, so a loaded 0 can't be told apart
                        // from a stored NULL.
                        if (ID_exit)
                        {
                            obj.ID = dr["ID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ID"]);
                        }
                        if (ComName_exit)
                        {
                            // No DBNull test is needed here: Convert.ToString turns DBNull into an
                            // empty string, so a NULL ComName loads as "" rather than null.
                            obj.ComName = Convert.ToString(dr["ComName"]);
                        }
                        if (FloorID_exit)
                        {
                            obj.FloorID = dr["FloorID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FloorID"]);
                        }
                        if (ComType_exit)
                        {
                            obj.ComType = dr["ComType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ComType"]);
                        }
                        if (Volume_exit)
                        {
                            obj.Volume = dr["Volume"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Volume"]);
                        }
                        if (ComParms_exit)
                        {
                            // Binary columns map NULL to null; any other value is cast straight to
                            // byte[], which throws InvalidCastException if the column holds a
                            // non-binary type.
                            obj.ComParms = dr["ComParms"] == DBNull.Value ? null : (byte[])dr["ComParms"];
                        }
                        if (QddeData_exit)
                        {
                            obj.QddeData = dr["QddeData"] == DBNull.Value ? null : (byte[])dr["QddeData"];
                        }
                        if (VctorParms_exit)
                        {
                            obj.VctorParms = dr["VctorParms"] == DBNull.Value ? null : (byte[])dr["VctorParms"];
                        }
                        if (ShowID_exit)
                        {
                            obj.ShowID = dr["ShowID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ShowID"]);
                        }
                        if (Bz_exit)
                        {
                            obj.Bz = Convert.ToString(dr["Bz"]);
                        }
                        if (EditMode_exit)
                        {
                            obj.EditMode = dr["EditMode"] == DBNull.Value ? 0 : Convert.ToInt32(dr["EditMode"]);
                        }

                        list.Add(obj);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        public List<ModelComponents> ToEntity(DbDataReader dr)
        {
            List<ModelComponents> list = new List<ModelComponents>();

            try
            {
                // A null reader, or one with no rows, gives an empty list without Read ever being
                // called.
                if (dr != null && dr.HasRows)
                {
                    //检查列存在情况
                    bool ID_exit = IsExistColumn(dr, "ID");
                    bool ComName_exit = IsExistColumn(dr, "ComName");
                    bool FloorID_exit = IsExistColumn(dr, "FloorID");
                    bool ComType_exit = IsExistColumn(dr, "ComType");
                    bool Volume_exit = IsExistColumn(dr, "Volume");
                    bool ComParms_exit = IsExistColumn(dr, "ComParms");
                    bool QddeData_exit = IsExistColumn(dr, "QddeData");
                    bool VctorParms_exit = IsExistColumn(dr, "VctorParms");
                    bool ShowID_exit = IsExistColumn(dr, "ShowID");
                    bool Bz_exit = IsExistColumn(dr, "Bz");
                    bool EditMode_exit = IsExistColumn(dr, "EditMode");

                    // Reads forward to the end, so the reader can't be walked again afterwards;
                    // disposing it stays with the caller, as GetByField, Get and GetList do.
                    while (dr.Read())
                    {
                        ModelComponents obj = new ModelComponents();

                        if (ID_exit)
                        {
                            obj.ID = dr["ID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ID"]);
                        }
                        if (ComName_exit)
                        {
                            obj.ComName = Convert.ToString(dr["ComName"]);
                        }
                        if (FloorID_exit)
                        {
                            obj.FloorID = dr["FloorID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FloorID"]);
                        }
                        if (ComType_exit)
                        {
                            obj.ComType = dr["ComType"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ComType"]);
                        }
                        if (Volume_exit)
                        {
                            obj.Volume = dr["Volume"] == DBNull.Value ? 0 : Convert.ToInt32(dr["Volume"]);
                        }
                        if (ComParms_exit)
                        {
                            obj.ComParms = dr["ComParms"] == DBNull.Value ? null : (byte[])dr["ComParms"];
                        }
                        if (QddeData_exit)
                        {
                            obj.QddeData = dr["QddeData"] == DBNull.Value ? null : (byte[])dr["QddeData"];
                        }
                        if (VctorParms_exit)
                        {
                            obj.VctorParms = dr["VctorParms"] == DBNull.Value ? null : (byte[])dr["VctorParms"];
                        }
                        if (ShowID_exit)
                        {
                            obj.ShowID = dr["ShowID"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ShowID"]);
                        }
                        if (Bz_exit)
                        {
                            obj.Bz = Convert.ToString(dr["Bz"]);
                        }
                        if (EditMode_exit)
                        {
                            obj.EditMode = dr["EditMode"] == DBNull.Value ? 0 : Convert.ToInt32(dr["EditMode"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading reaches the caller, and no partial list is returned.
                throw ex;
            }

            return list;
        }
        #endregion
        #endregion

        /// <summary>
        /// 取部件列表
        /// </summary>
        /// <param name="limitNum">每页行数</param>
        /// <param name="offsetNum">跳转行数</param>
        /// <returns>结果列表</returns>
        public List<ModelComponents> GetList(int limitNum, int offsetNum)
        {
            //组合SQL语句
            string strSql = string.Format("select * from {0}  Order by {1} ASC limit {2} offset {3}", _tableName, _primaryKey, limitNum, offsetNum);

            //查询
            using (DbDataReader dr = ExecuteDataReader(strSql))
            {
                // ToEntity reads every row before the using block ends, so the reader can be
                // disposed while the list stays valid. Example: limitNum 20 and offsetNum 40
                // return the 41st to 60th rows in ascending primary-key order.
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 判断是否存在主键
        /// </summary>
        /// <param name="comName">部件名称</param>
        /// <param name="floorID">部件所属楼层</param>
        /// <param name="comType">部件类型</param>
        /// <returns>主键</returns>
        public object IsExistPrimaryKey(string comName, int floorID, int comType)
        {
            string strSql = "Select ID from Components where ComName=@ComName and FloorID=@FloorID and ComType=@ComType";

            DbParameter[] param = { _dbHelper.GetParam2("@ComName", comName), _dbHelper.GetParam2("@FloorID", floorID), _dbHelper.GetParam2("@ComType", comType) };

            // Returns the raw scalar, the ID of the first row matching name, floor and type; when
            // several rows match only one ID comes back, and the caller must handle whatever
            // ExecuteScalar yields when none match.
            return ExecuteScalar(strSql, param);
        }

        /// <summary>
        /// 取部件筛选列表
        /// </summary>
        /// <param name="limitNum">每页行数</param>
        /// <param name="offsetNum">跳转行数</param>
        /// <param name="text">部件类型代码（逗号分隔）</param>
        /// <returns>结果列表</returns>
        public List<ModelComponents> GetFilterList(int limitNum, int offsetNum, string text)
        {
            List<DbParameter> parms = new List<DbParameter>();
            List<string> names = new List<string>();
            // null text is treated as an empty string; each comma-separated item is trimmed of
            // spaces and then of single quotes, so "1, '2',,abc" gives "1", "2", "" and "abc", and
            // the empty item is skipped.
            foreach (string item in (text ?? string.Empty).Split(','))
            {
                string value = item.Trim().Trim('\'');
                if (value.Length == 0)
                {
                    continue;
                }
                int number;
                // The name is taken from names.Count before the Add, so skipped items leave no
                // gaps: for "1, '2',,abc" the names are @ComType0, @ComType1 and @ComType2.
                string name = "@ComType" + names.Count;
                names.Add(name);
                // Items that parse as int are bound as numbers, the rest as strings; in the
                // example above @ComType0=1, @ComType1=2 and @ComType2="abc".
                parms.Add(_dbHelper.GetParam2(name, int.TryParse(value, out number) ? (object)number : value));
            }

            string strSql = "select * from Components where ComType in ({0}) Order by ID ASC limit {1} offset {2} ";
            // Only the parameter names go inside in(), joined by commas, e.g. "ComType in
            // (@ComType0,@ComType1,@ComType2)"; limit and offset are formatted in from the two
            // integer arguments.
            strSql = string.Format(strSql, string.Join(",", names), limitNum, offsetNum);

            using (DbDataReader dr = ExecuteDataReader(strSql, parms.ToArray()))
            {
                return ToEntity(dr);
            }
        }

        #region [构件过滤类型]
        /// <summary>
        /// 取所有部件类型代码
        /// </summary>
        /// <returns>所有部件类型</returns>
        public List<ModelComponents> GetAllComType()
        {
            // The inner join keeps only components whose FloorID matches a row in floor, and
            // grouping by ComType gives one model per distinct type.
            string strSql = "select c.* from components c inner join floor f on c.floorid=f.id  group by c.ComType";
            DataSet dataSet = ExecuteDataSet(strSql);
            return ToEntity(dataSet);
        }
        #endregion

        /// <summary>
        /// 取楼层某类构件
        /// </summary>
        /// <param name="curfloorid">楼层ID</param>
        /// <param name="comType">构件类型</param>
        /// <returns>构件集合</returns>
        public List<ModelComponents> GetSegmentComponents(int curfloorid, int comType)
        {
            string strSql = "select * from components where FloorID=@FloorID and ComType=@ComType";

            DbParameter[] param = { _dbHelper.GetParam2("@FloorID", curfloorid), _dbHelper.GetParam2("@ComType", comType) };

            // Loads through a DataSet and the DataSet overload of ToEntity rather than through a
            // reader.
            DataSet dataSet = ExecuteDataSet(strSql, param);
            return ToEntity(dataSet);
        }

        /// <summary>
        /// 删除楼层某类构件
        /// </summary>
        /// <param name="floorid">楼层ID</param>
        /// <param name="comType">构件类型</param>
        /// <returns>受影响的行数</returns>
        public int DelComponent(int floorid, int comType)
        {
            // Removes every component of the given type on the given floor and returns the
            // ExecuteNonQuery result.
            string strSql = "delete from components where  FloorID=@FloorID and ComType=@ComType ";

            DbParameter[] param = { _dbHelper.GetParam2("@FloorID", floorid), _dbHelper.GetParam2("@ComType", comType) };

            return ExecuteNonQuery(strSql, param);
        }

        /// <summary>
        /// 复制构件
        /// </summary>
        /// <param name="component">构件</param>
        /// <param name="targetFloorID">目标楼层</param>
        /// <returns>复制后的ID</returns>
        public int CopyFloorCom(ModelComponents component, int targetFloorID)
        {
            // Changes the passed object in place: the new ID is one above the current maximum id
            // in components, so a maximum of 57 gives 58.
            component.ID = GetMaxNum("id", "components") + 1;
            // ShowID is set equal to the new ID rather than kept from the source component.
            component.ShowID = component.ID;
            component.FloorID = targetFloorID;
            // The result of Add is not checked; the new ID is returned either way, and the
            // caller's object now carries it and the target floor.
            Add(component);

            return component.ID;
        }

        /// <summary>
        /// 获取模型对应的构件
        /// </summary>
        /// <param name="objid">模型编号ID</param>
        /// <returns>构件对象</returns>
        public ModelComponents GetComponentInfo(int objid)
        {
            // objid is an int, so only digits are formatted into the text; the join selects the
            // component whose id equals the comid of the gjindexinfo row with that id.
            string strCmd = string.Format("select C.* from components c inner join gjindexinfo g on g.comid=c.id and g.id={0}", objid);
            DataSet ds = ExecuteDataSet(strCmd);
            List<ModelComponents> list = ToEntity(ds);
            if (list.Count > 0)
            {
                return list[0];
            }
            // When no row matches, a new empty model is returned instead of null, so callers see
            // default values such as ID 0 rather than needing a null check.
            return new ModelComponents();
        }
    }
}
