/*
 * Maps rows of the ComponentType table to ModelComponentType objects and back, using helpers
 * inherited from DaoBasic. Reads build a select or count statement and run it through
 * ExecuteDataReader or ExecuteScalar. A reader's rows are handed to ToEntity, which turns each row
 * into a model. Writes build update, delete or insert statements whose values come from GetParams
 * or from ComposeValue. The DbHelper given to the constructor creates the parameters for these
 * statements. ComType serves as the key for single-row lookups, existence checks, updates and
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.Common;
using VeldeVo.TORMEZO.Data;
using System.Data.SQLite;

namespace VeldeVo.TORMEZO.Old.Data
{
    public class DaoComponentType : DaoBasic
    {
        /// <summary>
        /// The helper stored here creates the parameter objects used in GetParams, GetByField and
        /// DelByField, so it has to be set before any of them run.
        /// </summary>
        public DaoComponentType(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            _tableName = "ComponentType";
            _primaryKey = "ComType";
        }
        public System.Data.Common.DbParameter[] GetParams(ModelComponentType obj)
        {
            // The parameters are created with the same names as the placeholders in Set and Add,
            // and their values are filled by index below, so adding a column means changing both
            // this list and the index assignments.
            System.Data.Common.DbParameter[] dps=new System.Data.Common.DbParameter[] {
                _dbHelper.GetParam("@ComType", System.Data.DbType.Int32),
				_dbHelper.GetParam("@ComName", System.Data.DbType.String),
				_dbHelper.GetParam("@CategoryID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@CategoryName", System.Data.DbType.String),
				_dbHelper.GetParam("@MajorType", System.Data.DbType.Int32)};

            dps[0].Value = obj.ComType;
			// A null ComName is sent as DBNull so the column is stored as NULL; ToEntity later
			// reads such a NULL back as an empty string rather than null.
			dps[1].Value = (object)obj.ComName ?? DBNull.Value;
			dps[2].Value = obj.CategoryID;
			dps[3].Value = (object)obj.CategoryName ?? DBNull.Value;
			dps[4].Value = obj.MajorType;
			return dps;
        }


        #region Read

        public List<ModelComponentType> Get()
        {
            // Passing the field name "1" makes GetByField build "where 1=@1" with @1 bound to 1, a
            // condition that holds for every row, so this returns the whole table.
            return GetByField("1", 1);

        }

        public List<ModelComponentType> GetByField(string fieldName, object val)
        {
            // The field name is placed into the SQL text both as the column and as the parameter
            // name, so it must be a bare column name; for "ComType" the text ends in "where
            // ComType=@ComType".
            string sql = String.Format("select ComType, ComName, CategoryID, CategoryName, MajorType from ComponentType where {0}=@{0}", fieldName);

            System.Data.Common.DbParameter[] p = new System.Data.Common.DbParameter[] { this._dbHelper.GetParam2("@" + fieldName, val) };

            // The reader is disposed when this block ends, after ToEntity has already read all of
            // its rows into the list.
            using (System.Data.Common.DbDataReader dr = ExecuteDataReader(sql, p))
            {
                return ToEntity(dr);

            }

        }

        public ModelComponentType GetById(object val)
        {
            List<ModelComponentType> lst = GetByField("ComType", val);

            // If several rows share the ComType, only the first one read is returned; null means
            // no row matched.
            return  lst.Count > 0 ? lst[0] : null;
        }

        public List<ModelComponentType> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps=new List<DbParameter>();

            // The same list ps is given to ComposeCondition and then to the query, so whatever
            // parameters the condition needs are gathered there before execution.
            string cdt = ComposeCondition(conditions, ps);

            sb.Append("select ComType, ComName, CategoryID, CategoryName, MajorType from ComponentType where");
            // No space is added after "where", so the condition text is appended directly and must
            // supply its own leading separator.
            sb.Append(cdt);
            
           

            // A sort clause is added only when a list is given; with null, the row order is left
            // to the database.
            if (sortFields != null)
            {
                sb.Append(ComposeSort(sortFields));

            }

            using (System.Data.Common.DbDataReader dr = ExecuteDataReader(sb.ToString(), ps.ToArray()))
            {
                return ToEntity(dr);

            }

        }

        public int GetCount(string fieldName, object val)
        {
            // A single field and value are wrapped in a one-entry dictionary so both overloads
            // share the condition building below.
            return GetCount(new Dictionary<string, object> { { fieldName, val } });
        }

        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps = new List<DbParameter>();

            string cdt = ComposeCondition(conditions, ps);

            sb.Append("select count(1) from ComponentType where");
            sb.Append(cdt);
           
            object dr = ExecuteScalar(sb.ToString(), ps.ToArray());
            // A missing or NULL scalar counts as zero instead of being passed to Convert.ToInt32.
            if (dr == null || dr is DBNull)
            {
                return 0;
            }

            return Convert.ToInt32(dr);
        }

        public bool IsExist(object pId)
        {
            // Existence is derived from the count, so IsExist(5) is true when one or more rows
            // have ComType 5.
            return GetCount("ComType", pId) > 0;
        }
        public bool IsExist(string fieldName, object val)
        {
            return GetCount(fieldName, val) > 0;
        }

        public bool IsExist(Dictionary<string, object> conditions)
        {
            return GetCount(conditions) > 0;
        }

        #endregion


        #region Write

        public int Set(ModelComponentType obj)
        {
            // The row is located by ComType and the same @ComType value is written back, so every
            // other column of that row is overwritten with the model's values.
            string sql="update ComponentType set ComType=@ComType , ComName=@ComName , CategoryID=@CategoryID , CategoryName=@CategoryName , MajorType=@MajorType where ComType=@ComType ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps = new List<DbParameter>();

            // The condition is composed first and the values second into the same list, so the
            // where-clause parameters come before the set-clause parameters in the array passed to
            // ExecuteNonQuery.
            string cdt = ComposeCondition(conditions, ps);
            string vl = ComposeValue(values, ps);

            sb.Append("update ComponentType set ");
            sb.Append(vl);

            sb.Append(" where " + cdt);
           
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        public int Del(string pId)
        {
            // The string id is bound as the value of @ComType, so this deletes the rows whose key
            // matches it.
            return DelByField("ComType", pId);
        }
        public int DelByField(string fieldName,object val)
        {
            string sql = string.Format("delete from ComponentType where {0}=@{0}", fieldName);

            System.Data.Common.DbParameter[] p = new System.Data.Common.DbParameter[] { this._dbHelper.GetParam2("@" + fieldName, val) };

            return ExecuteNonQuery(sql, p);
        }
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps = new List<DbParameter>();

            string cdt = ComposeCondition(conditions, ps);


            sb.Append("delete from ComponentType where ");
            sb.Append(cdt);
            
            
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        public int Add(ModelComponentType obj)
        {
            string sql = "insert into ComponentType(ComType, ComName, CategoryID, CategoryName, MajorType) values ( @ComType , @ComName , @CategoryID , @CategoryName , @MajorType )";

           

            return ExecuteNonQuery(sql, GetParams(obj));
        }
        #endregion


        #region Transfer
        public List<ModelComponentType> ToEntity(DataSet ds)
        {
            List<ModelComponentType> lst = new List<ModelComponentType>();

            // Only the first table of the DataSet is read; a DataSet with no tables, or a table
            // with no rows, yields an empty list.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    // Column presence is checked once before the loop, so a result that lacks a
                    // column leaves that property at its default on every model instead of
                    // throwing.
                    bool containsComType = dt.Columns.Contains("ComType");
					bool containsComName = dt.Columns.Contains("ComName");
					bool containsCategoryID = dt.Columns.Contains("CategoryID");
					bool containsCategoryName = dt.Columns.Contains("CategoryName");
					bool containsMajorType = dt.Columns.Contains("MajorType");

                    foreach (DataRow dr in dt.Rows)
                    {

                        ModelComponentType m = new ModelComponentType();

                                    if (containsComType)
                                    {
                                        // NULL integers become 0, so a stored NULL and a stored 0
                                        // read back the same.
                                        m.ComType = dr["ComType"]==DBNull.Value?0:Convert.ToInt32(dr["ComType"]);
                                    }
									if (containsComName)
                                    {
                                        // Convert.ToString turns DBNull into an empty string, so
                                        // NULL text columns come back as "" rather than null.
                                        m.ComName = Convert.ToString(dr["ComName"]);
                                    }
									if (containsCategoryID)
                                    {
                                        m.CategoryID = dr["CategoryID"]==DBNull.Value?0:Convert.ToInt32(dr["CategoryID"]);
                                    }
									if (containsCategoryName)
                                    {
                                        m.CategoryName = Convert.ToString(dr["CategoryName"]);
                                    }
									if (containsMajorType)
                                    {
                                        m.MajorType = dr["MajorType"]==DBNull.Value?0:Convert.ToInt32(dr["MajorType"]);
                                    }
							
                        lst.Add(m);

                    }
                }
            }

            return lst;
        }

        public List<ModelComponentType> ToEntity(DbDataReader dr)
        {
            List<ModelComponentType> lst = new List<ModelComponentType>();
            try
            {
                // A null reader, or one without rows, returns an empty list without calling Read.
                if (dr != null && dr.HasRows)
                {
                    // Each IsExistColumn lookup runs once before reading, so the per-row loop only
                    // reads fields.
                    bool containsComType = this.IsExistColumn(dr, "ComType");
					bool containsComName = this.IsExistColumn(dr, "ComName");
					bool containsCategoryID = this.IsExistColumn(dr, "CategoryID");
					bool containsCategoryName = this.IsExistColumn(dr, "CategoryName");
					bool containsMajorType = this.IsExistColumn(dr, "MajorType");

                    // Each Read advances to the next row, and the reader is forward-only, so once
                    // this loop ends it cannot be enumerated again.
                    while (dr.Read())
                    {
                        ModelComponentType m = new ModelComponentType();

                     
                                    if (containsComType)
                                    {
                            			m.ComType = dr["ComType"]==DBNull.Value?0:Convert.ToInt32(dr["ComType"]);
                                    }
									if (containsComName)
                                    {
                            			m.ComName = Convert.ToString(dr["ComName"]);
                                    }
									if (containsCategoryID)
                                    {
                            			m.CategoryID = dr["CategoryID"]==DBNull.Value?0:Convert.ToInt32(dr["CategoryID"]);
                                    }
									if (containsCategoryName)
                                    {
                            			m.CategoryName = Convert.ToString(dr["CategoryName"]);
                                    }
									if (containsMajorType)
                                    {
                            			m.MajorType = dr["MajorType"]==DBNull.Value?0:Convert.ToInt32(dr["MajorType"]);
                                    }
							
                        lst.Add(m);

                    }
                }
            }
            catch (Exception e)
            {
                // Any exception raised while reading goes to the caller, and the partly built list
                // is not returned.
                throw e;
            }

            return lst;
        }
        #endregion


    }
}
