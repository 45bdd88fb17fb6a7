// 构件类型表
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
    public class Daocomtypeinfo : DaoBasic
    {
        /// <summary>
        /// Points the shared DaoBasic fields at the comtypeinfo table with key "id", lowercase like
        /// the SQL text in this class.
        /// </summary>
        public Daocomtypeinfo(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            _tableName = "comtypeinfo";
            _primaryKey = "id";
        }

        #region 基础的方法

        /// <summary>
        /// Builds the four parameters in the column order used by Add and Set(Modelcomtypeinfo);
        /// the indexes below must keep matching that order.
        /// </summary>
        public DbParameter[] GetParams(Modelcomtypeinfo obj)
        {
            DbParameter[] pms = { 
                            _dbHelper.GetParam("@id",DbType.Int32)
                            , _dbHelper.GetParam("@comtype",DbType.Int32)
                            , _dbHelper.GetParam("@name",DbType.String)
                            , _dbHelper.GetParam("@level",DbType.Int32)
                          };
            pms[0].Value = obj.id;
            pms[1].Value = obj.comtype;
            // Only name can be null, so only it is swapped for DBNull; id, comtype and level are
            // always sent as integers.
            pms[2].Value = (object)obj.name ?? DBNull.Value;
            pms[3].Value = obj.level;

            return pms;
        }

        #region 读取
        /// <summary>
        /// 获取所有
        /// </summary>
        public List<Modelcomtypeinfo> Get()
        {
            // The field name "1" with value 1 yields "where 1=@1" with @1 bound to 1, which
            // matches every row, so the whole table is returned.
            return GetByField("1", 1);
        }

        /// <summary>
        /// 依据制定字段获取
        /// </summary>
        public List<Modelcomtypeinfo> GetByField(string fieldName, object val)
        {
            //组合SQL语句
            string strSql = string.Format("select id, comtype, name, level from comtypeinfo where {0}=@{0}", fieldName);

            //设置参数
            DbParameter[] param = { _dbHelper.GetParam2("@" + fieldName, val) };

            // The reader is released in finally after ToEntity has copied every row into the list,
            // so an exception while reading still frees it.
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
        public Modelcomtypeinfo GetById(object val)
        {
            // Returns the first match, or null when no row has that id.
            List<Modelcomtypeinfo> list = GetByField("id", val);
            return list.Count > 0 ? list[0] : null;
        }

        public List<Modelcomtypeinfo> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // ComposeCondition fills the same parms list that is later sent with the command.
            string whereStr = ComposeCondition(conditions, parms);
            strSql.Append("select id, comtype, name, level from comtypeinfo where");
            strSql.Append(whereStr);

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
            strSql.Append("select count(1) from comtypeinfo where");
            strSql.Append(whereStr);

            // A null or DBNull scalar counts as zero; any other value goes through Convert.ToInt32
            // whatever numeric type the provider returns.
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
            return GetCount("id", pId) > 0;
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
        public int Set(Modelcomtypeinfo obj)
        {
            //设置Sql语句
            string strSql = @"update comtypeinfo set id=@id , comtype=@comtype , name=@name , level=@level where id=@id ";
            // SET and WHERE share the one @id parameter, so the row is found by obj.id and its id
            // is written back unchanged.
            return ExecuteNonQuery(strSql, GetParams(obj));
        }

        /// <summary>
        /// 修改
        /// </summary>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            // Condition parameters go into parms before value parameters, and the combined list is
            // passed as is to ExecuteNonQuery.
            string conditionStr = ComposeCondition(conditions, parms);
            string valueStr = ComposeValue(values, parms);

            strSql.Append("update comtypeinfo set ");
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
            // The string id is bound as given, without conversion to an integer.
            return DelByField("id", pId);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int DelByField(string fieldName, object val)
        {
            //组合SQL语句
            string strSql = string.Format("delete from comtypeinfo where {0}=@{0}", fieldName);

            //设置参数
            DbParameter[] param = { _dbHelper.GetParam2("@" + fieldName, val) };

            // Deletes all rows whose field equals val and returns the ExecuteNonQuery result.
            return ExecuteNonQuery(strSql, param);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> parms = new List<DbParameter>();

            string whereStr = ComposeCondition(conditions, parms);
            strSql.Append("delete from comtypeinfo where ");
            strSql.Append(whereStr);

            return ExecuteNonQuery(strSql.ToString(), parms.ToArray());
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        public int Add(Modelcomtypeinfo obj)
        {
            //设置Sql语句
            string strSql = @"insert into comtypeinfo(id, comtype, name, level) values ( @id , @comtype , @name , @level )";
            // The caller supplies id explicitly; no key is generated here.
            return ExecuteNonQuery(strSql, GetParams(obj));
        }
        #endregion

        #region 转换方法
        /// <summary>
        /// 转换实体
        /// </summary>
        public List<Modelcomtypeinfo> ToEntity(DataSet ds)
        {
            List<Modelcomtypeinfo> list = new List<Modelcomtypeinfo>();

            // Only the first table is read; no tables or no rows gives an empty list, never null.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    //检查列存在情况
                    bool id_exit = dt.Columns.Contains("id");
                    bool comtype_exit = dt.Columns.Contains("comtype");
                    bool name_exit = dt.Columns.Contains("name");
                    bool level_exit = dt.Columns.Contains("level");

                    foreach (DataRow dr in dt.Rows)
                    {
                        Modelcomtypeinfo obj = new Modelcomtypeinfo();

                        // Integer columns turn NULL into 0; a column missing from the result
                        // leaves its property at the model's default in every row.
                        if (id_exit)
                        {
                            obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (comtype_exit)
                        {
                            obj.comtype = dr["comtype"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comtype"]);
                        }
                        if (name_exit)
                        {
                            // Convert.ToString maps DBNull to an empty string, so a NULL name
                            // loads as "" rather than null.
                            obj.name = Convert.ToString(dr["name"]);
                        }
                        if (level_exit)
                        {
                            obj.level = dr["level"] == DBNull.Value ? 0 : Convert.ToInt32(dr["level"]);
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
        public List<Modelcomtypeinfo> ToEntity(DbDataReader dr)
        {
            List<Modelcomtypeinfo> list = new List<Modelcomtypeinfo>();

            try
            {
                // A null or empty reader yields an empty list; otherwise the reader is read
                // forward to its end and left for the caller to dispose.
                if (dr != null && dr.HasRows)
                {
                    //检查列存在情况
                    bool id_exit = IsExistColumn(dr, "id");
                    bool comtype_exit = IsExistColumn(dr, "comtype");
                    bool name_exit = IsExistColumn(dr, "name");
                    bool level_exit = IsExistColumn(dr, "level");

                    while (dr.Read())
                    {
                        Modelcomtypeinfo obj = new Modelcomtypeinfo();

                        if (id_exit)
                        {
                            obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        }
                        if (comtype_exit)
                        {
                            obj.comtype = dr["comtype"] == DBNull.Value ? 0 : Convert.ToInt32(dr["comtype"]);
                        }
                        if (name_exit)
                        {
                            obj.name = Convert.ToString(dr["name"]);
                        }
                        if (level_exit)
                        {
                            obj.level = dr["level"] == DBNull.Value ? 0 : Convert.ToInt32(dr["level"]);
                        }
                        list.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors raised while reading reach the caller, and no partial list is returned.
                throw ex;
            }

            return list;
        }
        #endregion
        #endregion

        /// <param name="conn">附加数据库的DbConnection(必须为附加后的连接)</param>
        public List<Modelcomtypeinfo> GetList(DbConnection conn)
        {
            // Selects rows of the comtypeinfo table under the "BB" prefix whose comtype does not
            // appear in the unqualified comtypeinfo table, that is, types present in the attached
            // database but absent from this one.
            string strSql = "select * from BB.comtypeinfo  where comtype not in (select comtype from comtypeinfo) ";

            // Runs on the given connection through _dbHelper.ExecuteReader instead of the base
            // class helpers, so the attachment on conn is what makes the "BB" prefix resolve; the
            // using block disposes only the reader, and conn stays open for the caller.
            using (DbDataReader dr = _dbHelper.ExecuteReader(conn, CommandType.Text, strSql))
            {
                return ToEntity(dr);
            }
        }

    }
}
