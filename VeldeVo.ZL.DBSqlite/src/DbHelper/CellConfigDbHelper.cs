/*
 * Reads four SQLite configuration tables (CellPreConfigs, CellItemConfigs, CellAssConfigs,
 * CellDbVariables) and writes the VarValue column of CellDbVariables, all through one DbHelper
 * built from the database file path. Each table gets the same set of reads: a full SELECT mapped
 * row by row into entity objects, a lookup that keeps only the first matching row, and a MAX(Id)
 * scalar. Every row is mapped by ToObject, which uses reflection to match public property names to
 * column names, so an entity property is filled only when a column of exactly that name exists.
 * The DbHelper is created once in the constructor and shared by every query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbHelper
{
    public class CellConfigDbHelper
    {
        private DbHelper _dbHelper;

        public string DbFile { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CellConfigDbHelper(string dbFile)
        {
            // DbFile is a plain auto-property, so assigning it later does not rebuild _dbHelper,
            // which keeps the path given here.
            _dbHelper = new DbHelper(dbFile);
            DbFile = dbFile;
        }

        /// <summary>
        /// 获取所有灵敏度预配置
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbPreConfig> GetPreConfigs()
        {
            List<DbPreConfig> data = new List<DbPreConfig>();
            // string.Format with an empty argument array returns the text unchanged, so this is a
            // fixed query with no placeholders.
            string safeSql = string.Format("SELECT * FROM CellPreConfigs",
                                new object[] { });
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql);
            // A null DataSet, a DataSet with no tables, or an empty first table all produce an
            // empty list rather than null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row is mapped on its own; a property whose column is missing or NULL
                    // keeps the value the entity's constructor gave it.
                    DbPreConfig t = this.ToObject<DbPreConfig>(dr);
                    data.Add(t);
                }
            }
            return data;
        }

        /// <summary>
        /// 根据设备名称，获取灵敏度预配置
        /// </summary>
        /// <param name="itemName">设备名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbPreConfig GetPreConfigByItemName(string itemName)
        {
            List<DbPreConfig> data = new List<DbPreConfig>();
            // A null itemName is bound as an empty string, so it matches only rows whose ItemName
            // is empty text, never rows where ItemName is SQL NULL.
            string safeSql = "SELECT * FROM CellPreConfigs WHERE ItemName==@itemName";
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql,
                                new SQLiteParameter("@itemName", itemName ?? string.Empty));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbPreConfig t = this.ToObject<DbPreConfig>(dr);
                    data.Add(t);
                }
            }
            // Every matching row is mapped, but only the first in result order is returned; with
            // no match the result is the type's default, which is null for a reference type.
            return data.FirstOrDefault();
        }

        /// <summary>
        /// 获取灵敏度最大ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPreConfigMaxId()
        {
            // The scalar from DbHelper is converted to int; for example, ids 1, 4 and 9 in the
            // table give 9.
            return Convert.ToInt32(_dbHelper.ExecuteScalar("SELECT MAX(Id) FROM CellPreConfigs"));
        }

        /// <summary>
        /// 获取所有响应值配置
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbItemConfig> GetItemConfigs()
        {
            List<DbItemConfig> data = new List<DbItemConfig>();
            string safeSql = string.Format("SELECT * FROM CellItemConfigs",
                                new object[] { });
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbItemConfig t = this.ToObject<DbItemConfig>(dr);
                    data.Add(t);
                }
            }
            return data;
        }

        /// <summary>
        /// 根据设备名称，获取响应值配置
        /// </summary>
        /// <param name="itemName">设备名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbItemConfig GetItemConfigByItemName(string itemName)
        {
            List<DbItemConfig> data = new List<DbItemConfig>();
            string safeSql = "SELECT * FROM CellItemConfigs WHERE ItemName==@itemName";
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql,
                                new SQLiteParameter("@itemName", itemName ?? string.Empty));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbItemConfig t = this.ToObject<DbItemConfig>(dr);
                    data.Add(t);
                }
            }
            // As with the pre-configs, extra matches are mapped and then discarded, and no match
            // yields the type's default.
            return data.FirstOrDefault();
        }

        /// <summary>
        /// 获取响应值配置中最大ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetItemConfigMaxId()
        {
            return Convert.ToInt32(_dbHelper.ExecuteScalar("SELECT MAX(Id) FROM CellItemConfigs"));
        }

        /// <summary>
        /// 获取所有控制配置
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbAssConfig> GetAssConfigs()
        {
            List<DbAssConfig> data = new List<DbAssConfig>();
            string safeSql = string.Format("SELECT * FROM CellAssConfigs",
                                new object[] { });
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbAssConfig t = this.ToObject<DbAssConfig>(dr);
                    data.Add(t);
                }
            }
            return data;
        }

        /// <summary>
        /// 根据控制配置ID获取控制配置
        /// </summary>
        /// <param name="id">控制配置ID</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbAssConfig GetAssConfigById(int id)
        {
            List<DbAssConfig> data = new List<DbAssConfig>();
            // The integer id is written into the query text inside quotes, so id 7 gives WHERE
            // Id=='7', whereas the name lookups bind a parameter.
            string safeSql = string.Format("SELECT * FROM CellAssConfigs WHERE Id=='{0}'",
                                id);
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbAssConfig t = this.ToObject<DbAssConfig>(dr);
                    data.Add(t);
                }
            }
            // Only the first mapped row is returned; with no row for that id the type's default
            // comes back.
            return data.FirstOrDefault();
        }

        /// <summary>
        /// 获取控制配置中最大ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAssConfigMaxId()
        {
            return Convert.ToInt32(_dbHelper.ExecuteScalar("SELECT MAX(Id) FROM CellAssConfigs"));
        }

        /// <summary>
        /// 获取所有存储变量
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DbVarConfig> GetVarConfigs()
        {
            List<DbVarConfig> data = new List<DbVarConfig>();
            string safeSql = string.Format("SELECT * FROM CellDbVariables",
                                new object[] { });
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbVarConfig t = this.ToObject<DbVarConfig>(dr);
                    data.Add(t);
                }
            }
            return data;
        }

        /// <summary>
        /// 根据存储变量ID，获取存储变量
        /// </summary>
        /// <param name="id">存储变量ID</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbVarConfig GetVarConfigById(string id)
        {
            List<DbVarConfig> data = new List<DbVarConfig>();
            // Here the id arrives as a string and is bound as a parameter, with null sent as an
            // empty string.
            string safeSql = "SELECT * FROM CellDbVariables WHERE Id==@id";
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, safeSql,
                                new SQLiteParameter("@id", id ?? string.Empty));
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    DbVarConfig t = this.ToObject<DbVarConfig>(dr);
                    data.Add(t);
                }
            }
            return data.FirstOrDefault();
        }

        /// <summary>
        /// 获取存储变量中最大ID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetVarConfigMaxId()
        {
            // Same MAX(Id) pattern as the other tables, read from CellDbVariables.
            return Convert.ToInt32(_dbHelper.ExecuteScalar("SELECT MAX(Id) FROM CellDbVariables"));
        }

        /// <summary>
        /// 更新DBVariables表中的值
        /// </summary>
        /// <param name="value">所更新的项</param>
        /// <param name="id">需要更新的Id</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpdateVarConfig(string value, int id)
        {
            // Only the new value is bound as a parameter; the integer id is formatted straight
            // into the WHERE clause, so id 3 gives where Id=3.
            string sql = string.Format("update CellDbVariables set [VarValue]=@value where Id={0}", id);
            // A null value is bound as an empty string, so VarValue becomes empty text, not SQL
            // NULL; the result of ExecuteNonQuery is returned as an int.
            Int32 i = Convert.ToInt32(_dbHelper.ExecuteNonQuery(CommandType.Text, sql, (string)null,
                                new DbParameter[] { new SQLiteParameter("@value", value ?? string.Empty) }));
            return i;
        }


        /// <summary>
        /// 将数据行转换成对象
        /// </summary>
        /// <typeparam name="T">转换的对象类型</typeparam>
        /// <param name="dr">数据行</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ToObject<T>(DataRow dr)
        {
            Type type = typeof(T);
            // T needs a public parameterless constructor; without one GetConstructor returns null
            // and the Invoke call on the next line throws.
            ConstructorInfo dConstructor = type.GetConstructor(Type.EmptyTypes);
            T t = (T)dConstructor.Invoke(null);
            // GetProperties with no binding flags yields only public instance properties, so
            // non-public members are never filled.
            PropertyInfo[] pros = type.GetProperties();
            string colName = "";
            for (int i = 0; i < pros.Length; i++)
            {
                colName = pros[i].Name;   // 获取数据行对应的属性名称（列名）
                if (pros[i].CanRead)    // 判断属性是否有读权限
                {
                    // A property is set only when a column of the same name exists and its cell is
                    // not DBNull; otherwise it keeps its constructed value.
                    if (dr.Table.Columns.Contains(colName) && !Convert.IsDBNull(dr[colName]))
                    {
                        object o = new object();
                        // The conversion is chosen by the column's DataType name, not by the
                        // property's type, so the converted value must already be assignable to
                        // the property, because SetValue does no further conversion.
                        switch (dr.Table.Columns[colName].DataType.Name)
                        {
                            case "Boolean":
                                o = Convert.ToBoolean(dr[colName]);
                                break;
                            case "Byte":
                                o = Convert.ToByte(dr[colName]);
                                break;
                            case "Byte[]":
                                // The byte array is cast, not copied, so the property receives the
                                // same array instance that the DataRow holds.
                                o = (Byte[])dr[colName];
                                break;
                            case "DateTime":
                                o = Convert.ToDateTime(dr[colName]);
                                break;
                            case "Decimal":
                                o = Convert.ToDecimal(dr[colName]);
                                break;
                            case "Double":
                                o = Convert.ToDouble(dr[colName]);
                                break;
                            case "Int16":
                                o = Convert.ToInt16(dr[colName]);
                                break;
                            case "Int32":
                                o = Convert.ToInt32(dr[colName]);
                                break;
                            case "Int64":
                                o = Convert.ToInt32(dr[colName]);
                                break;
                            case "SByte":
                                o = Convert.ToSByte(dr[colName]);
                                break;
                            case "Single":
                                o = Convert.ToSingle(dr[colName]);
                                break;
                            case "String":
                                o = Convert.ToString(dr[colName]);
                                break;
                            case "UInt16":
                                o = Convert.ToUInt16(dr[colName]);
                                break;
                            case "UInt32":
                                o = Convert.ToUInt32(dr[colName]);
                                break;
                            case "UInt64":
                                o = Convert.ToUInt64(dr[colName]);
                                break;
                            case "uniqueidentifier":
                                o = new Guid(dr[colName].ToString());
                                break;
                        }

                        // With BindingFlags.SetProperty and a null binder, index and culture, this
                        // is a plain assignment of o to the property on t.
                        pros[i].SetValue(t, o, BindingFlags.SetProperty, null, null, null);
                    }
                }
            }
            return t;
        }
    }
}
