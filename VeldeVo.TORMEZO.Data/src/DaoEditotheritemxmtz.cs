/*
 * Maps rows of the editotheritem_xmtz table (an integer id and a string xmtz) to and from
 * Modeleditotheritemxmtz objects. It builds each SQL statement here and runs it through the
 * execute helpers inherited from DaoBasic. Single-field reads and deletes go through
 * CheckFieldName before the field name is put into the SQL text. Dictionary-based queries, counts,
 * updates and deletes leave their WHERE, SET and ORDER BY text to the inherited ComposeCondition,
 * ComposeValue and ComposeSort. Every read ends in one of the two ToEntity overloads, which turn a
 * DataSet or an open reader into a list of models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// Editotheritemxmtz [editotheritem_xmtz]Dao类
    /// </summary>
    public class Daoeditotheritemxmtz : DaoBasic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbHelper">DbHelper</param>
        public Daoeditotheritemxmtz(DbHelper dbHelper)
        {
            // These three assignments fill fields inherited from DaoBasic; the SQL strings in this
            // class still name the table and the id column directly.
            _dbHelper = dbHelper;
            _tableName = "editotheritem_xmtz";
            _primaryKey = "id";
        }

        public DbParameter[] GetParams(Modeleditotheritemxmtz obj)
        {
            DbParameter[] ps = {
                _dbHelper.GetParam("@id", DbType.Int32),
                _dbHelper.GetParam("@xmtz", DbType.String)};
            ps[0].Value = obj.id;
            ps[1].Value = obj.xmtz ?? (object)DBNull.Value;
            return ps;
        }

        /// <summary>
        /// Field names are spliced into the SQL text rather than bound, so only ASCII letters,
        /// digits and underscores pass; null, an empty string (the + needs at least one character)
        /// or "a b" throw ArgumentException before any SQL is built.
        /// </summary>
        private static void CheckFieldName(string fieldName)
        {
            if (fieldName == null || !Regex.IsMatch(fieldName, "^[A-Za-z0-9_]+$"))
            {
                throw new ArgumentException("Invalid field name", "fieldName");
            }
        }

        #region 简易查询方法
        /// <summary>
        /// 获取全部
        /// </summary>
        /// <returns>List Modeleditotheritemxmtz</returns>
        public List<Modeleditotheritemxmtz> Get()
        {
            // "1" passes CheckFieldName and gives "where 1=@1" with @1 bound to 1, a condition
            // true for every row, so the whole table comes back.
            return this.GetByField("1", 1);
        }

        /// <summary>
        /// 根据字段查询
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">值</param>
        /// <returns>List Modeleditotheritemxmtz</returns>
        public List<Modeleditotheritemxmtz> GetByField(string fieldName, Object val)
        {
            CheckFieldName(fieldName);
            // For example, fieldName "xmtz" yields "... where xmtz=@xmtz"; the same text serves as
            // both column name and parameter name.
            string sql = string.Format(@"select id, xmtz from editotheritem_xmtz where {0}=@{0}",fieldName);
            DbParameter[] ps = { _dbHelper.GetParam2("@" + fieldName, val) };
            // The reader is disposed when the using block ends, so ToEntity must read every row
            // before it returns; the list it returns stays usable afterwards.
            using (DbDataReader dr = ExecuteDataReader(sql, ps))
            {
                return ToEntity(dr);
            }
        }

        /// <summary>
        /// 根据主键查询
        /// </summary>
        /// <param name="val">val</param> 
        /// <returns>List Modeleditotheritemxmtz</returns>
        public Modeleditotheritemxmtz GetById(Object val)
        {
            // Only the first match is returned; an id with no row gives null rather than an
            // exception.
            List<Modeleditotheritemxmtz> lst = this.GetByField("id", val);
            return lst.Count > 0 ? lst[0] : null;
        }

        /// <summary>
        /// 根据 查询
        /// </summary>
        /// <param name="conditions">conditions</param> 
        /// <param name="sortFields">sortFields</param> 
        /// <returns>List Modeleditotheritemxmtz</returns>
        public List<Modeleditotheritemxmtz> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            // The condition is composed first so that ComposeCondition can add its parameters to
            // ps; its text is appended straight after "where" with no separator added here.
            var condition = this.ComposeCondition(conditions, ps);
            sb.Append("select id, xmtz from editotheritem_xmtz where");
            sb.Append(condition);
            // When sortFields is null, no sort text is added and the query fixes no row order.
            if (sortFields != null)
            {
                sb.Append(this.ComposeSort(sortFields));
            }
            using (DbDataReader dr = ExecuteDataReader(sb.ToString(), ps.ToArray()))
            {
                return ToEntity(dr);
            }
        }
        #endregion

        #region 检查
        /// <summary>
        /// 获得记录数
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="val">查询条件</param>
        /// <returns>记录数</returns>
        public int GetCount(string fieldName, Object val)
        {
            // Wraps the single pair in a one-entry dictionary; unlike GetByField, the name does
            // not go through CheckFieldName here but is handed to ComposeCondition.
            return this.GetCount(new Dictionary<string, object>
            {
                {fieldName, val}
            });
        }

        /// <summary>
        /// 获得记录数
        /// </summary>
        /// <param name="conditions">查询条件</param>
        /// <returns>记录数</returns>
        public int GetCount(Dictionary<string, object> conditions)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            var condition = this.ComposeCondition(conditions, ps);
            sb.Append("select count(1) from editotheritem_xmtz where");
            sb.Append(condition);
            var result = ExecuteScalar(sb.ToString(), ps.ToArray());
            // A null or DBNull scalar is reported as a count of 0 instead of being converted.
            if (result == null || result is DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// 数据是否存在
        /// </summary>
        /// <param name="pId">pId</param>
        /// <returns>是否存在</returns>
        public bool IsExist(Object pId)
        {
            return this.GetCount("id", pId) > 0;
        }

        /// <summary>
        /// 数据是否存在
        /// </summary>
        /// <param name="fieldName">fieldName</param>
        /// <param name="val">val</param>
        /// <returns>是否存在</returns>
        public bool IsExist(string fieldName, Object val)
        {
            return this.GetCount(fieldName, val) > 0;
        }

        /// <summary>
        /// 数据是否存在
        /// </summary>
        /// <param name="conditions">conditions</param> 
        /// <returns>是否存在</returns>
        public bool IsExist(Dictionary<string, object> conditions)
        {
            return this.GetCount(conditions) > 0;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 设置
        /// </summary>
        /// <returns>受影响行数</returns>
        public int Set(Modeleditotheritemxmtz obj)
        {
            // The same @id parameter appears in both SET and WHERE, so the row is found by obj.id
            // and its id is written back unchanged; if no row has that id, nothing is updated and
            // 0 is returned.
            string sql = @"update editotheritem_xmtz set id=@id , xmtz=@xmtz where id=@id ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="values">values</param>
        /// <param name="conditions">conditions</param>
        /// <returns>受影响行数</returns>
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            // Both composers add to the same ps list, the condition first and then the values, so
            // one array carries the parameters of both clauses.
            var condition = this.ComposeCondition(conditions, ps);
            var value = this.ComposeValue(values, ps);

            sb.Append("update editotheritem_xmtz set ");
            sb.Append(value);
            sb.Append(" where " + condition);
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pId">pId</param>
        /// <returns>受影响行数</returns>
        public int Del(string pId)
        {
            // The string pId is passed as the value compared with the id column.
            return this.DelByField("id", pId);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="fieldName">fieldName</param> 
        /// <param name="val">val</param> 
        /// <returns>受影响行数</returns>
        public int DelByField(string fieldName, Object val)
        {
            CheckFieldName(fieldName);
            // For example, DelByField("xmtz", "a") runs "delete from editotheritem_xmtz where
            // xmtz=@xmtz" and returns the number of rows removed, 0 when none match.
            string sql = string.Format(@"delete from editotheritem_xmtz where {0}=@{0}", fieldName);
            DbParameter[] ps = { _dbHelper.GetParam2("@" + fieldName, val) };
            return ExecuteNonQuery(sql, ps);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="conditions">conditions</param>
        /// <returns>受影响行数</returns>
        public int Del(Dictionary<string, object> conditions)
        {
            var sb = new StringBuilder();
            var ps = new List<DbParameter>();
            var condition = this.ComposeCondition(conditions, ps);
            sb.Append("delete from editotheritem_xmtz where ");
            sb.Append(condition);
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        #endregion

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns>受影响行数</returns>
        public int Add(Modeleditotheritemxmtz obj)
        {
            string sql = @"insert into editotheritem_xmtz(id, xmtz) values ( @id , @xmtz )";
            return ExecuteNonQuery(sql, GetParams(obj));
        }

        /// <summary>
        /// 转化为实体数组
        /// </summary>
        /// <param name="ds">实体数据集</param>
        /// <returns>实体数组</returns>
        public List<Modeleditotheritemxmtz> ToEntity(DataSet ds)
        {
            // Only the first table of the set is read; a set with no tables or no rows gives an
            // empty list, never null.
            List<Modeleditotheritemxmtz> lst = new List<Modeleditotheritemxmtz>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once for the table, so a result without a column
                    // leaves that property at its default on every model.
                    bool fContainsid = (dt.Columns.Contains("id"));
                    bool fContainsxmtz = (dt.Columns.Contains("xmtz"));
                    foreach (DataRow dr in dt.Rows)
                    {
                        var model = new Modeleditotheritemxmtz();
                            
                        // A NULL id becomes 0.
                        if (fContainsid) model.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        if (fContainsxmtz)
                        {
                            // Convert.ToString turns DBNull into an empty string, so a NULL xmtz
                            // reads back as "", even though GetParams writes a null xmtz as NULL.
                            model.xmtz = Convert.ToString(dr["xmtz"]);
                        }
                        lst.Add(model);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// 转化为实体
        /// </summary>
        /// <param name="dr">实体集</param>
        /// <returns>实体数组</returns>
        public List<Modeleditotheritemxmtz> ToEntity(DbDataReader dr)
        {
            List<Modeleditotheritemxmtz> lst = new List<Modeleditotheritemxmtz>();
            try
            {
                // A null reader or one with no rows gives an empty list.
                if(dr != null && dr.HasRows)
                {
                    bool fContainsid = IsExistColumn(dr, "id");
                    bool fContainsxmtz = IsExistColumn(dr, "xmtz");
                    while(dr.Read())
                    {
                        var model = new Modeleditotheritemxmtz();
                            
                        if (fContainsid) model.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);
                        if (fContainsxmtz)
                        {
                            model.xmtz = Convert.ToString(dr["xmtz"]);
                        }
                        lst.Add(model);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception raised while reading goes to the caller, so a partly filled list
                // is never returned.
                throw ex;
            }
            return lst;
        }
    }
}
