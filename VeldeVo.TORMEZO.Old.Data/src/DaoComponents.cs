/*
 * Reads and writes the Components table as ModelComponents objects. Statements are built as text,
 * their parameters come from the DbHelper given to the constructor, and rows become models through
 * ToEntity, from either a reader or a DataSet. The generic get, count, update, delete and insert
 * methods are keyed on ID. Further methods list rows page by page in ID order (optionally skipping
 * a set of ComType values), look up and delete by FloorID and ComType, and copy a component to
 * another floor under a new ID. Three columns hold raw byte arrays, which are bound as they stand
 * on write and come back as byte[] or null on read.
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
    public class DaoComponents : DaoBasic
    {
        /// <summary>
        /// The helper creates the parameter objects used by the queries below; ID is the key column
        /// that GetById, IsExist and Del work on.
        /// </summary>
        public DaoComponents(DbHelper dbHelper)
        {
            _dbHelper = dbHelper;
            _tableName = "Components";
            _primaryKey = "ID";
        }
        public System.Data.Common.DbParameter[] GetParams(ModelComponents obj)
        {
            // The eleven parameters match the placeholders in Set and Add by name, and their
            // values are assigned by index below, so any column change has to update both places.
            System.Data.Common.DbParameter[] dps=new System.Data.Common.DbParameter[] {
                _dbHelper.GetParam("@ID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@ComName", System.Data.DbType.String),
				_dbHelper.GetParam("@FloorID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@ComType", System.Data.DbType.Int32),
				_dbHelper.GetParam("@Volume", System.Data.DbType.Int32),
				_dbHelper.GetParam("@ComParms", System.Data.DbType.Binary),
				_dbHelper.GetParam("@QddeData", System.Data.DbType.Binary),
				_dbHelper.GetParam("@VctorParms", System.Data.DbType.Binary),
				_dbHelper.GetParam("@ShowID", System.Data.DbType.Int32),
				_dbHelper.GetParam("@Bz", System.Data.DbType.String),
				_dbHelper.GetParam("@EditMode", System.Data.DbType.Int32)};

            dps[0].Value = obj.ID;
			dps[1].Value = (object)obj.ComName ?? DBNull.Value;
			dps[2].Value = obj.FloorID;
			dps[3].Value = obj.ComType;
			dps[4].Value = obj.Volume;
			// ComParms, QddeData and VctorParms are bound directly to the model's byte arrays,
			// matching the Binary type declared for them above.
			dps[5].Value = obj.ComParms;
			dps[6].Value = obj.QddeData;
			dps[7].Value = obj.VctorParms;
			dps[8].Value = obj.ShowID;
			// A null Bz is stored as NULL through DBNull; ToEntity reads it back as an empty
			// string.
			dps[9].Value = (object)obj.Bz ?? DBNull.Value;
			dps[10].Value = obj.EditMode;
			return dps;
        }


        #region Read

        public List<ModelComponents> Get()
        {
            // The field name "1" turns into "where 1=@1" with @1 set to 1, which is true for every
            // row, so the whole table is returned.
            return GetByField("1", 1);

        }

        public List<ModelComponents> GetByField(string fieldName, object val)
        {
            // The field name is inlined as both the column and the parameter name; "FloorID", for
            // example, gives "where FloorID=@FloorID".
            string sql = String.Format("select ID, ComName, FloorID, ComType, Volume, ComParms, QddeData, VctorParms, ShowID, Bz, EditMode from Components where {0}=@{0}", fieldName);

            System.Data.Common.DbParameter[] p = new System.Data.Common.DbParameter[] { this._dbHelper.GetParam2("@" + fieldName, val) };

            using (System.Data.Common.DbDataReader dr = ExecuteDataReader(sql, p))
            {
                return ToEntity(dr);

            }

        }

        public ModelComponents GetById(object val)
        {
            List<ModelComponents> lst = GetByField("ID", val);

            // When several rows share the ID, only the first one read is returned; null means no
            // match.
            return  lst.Count > 0 ? lst[0] : null;
        }

        public List<ModelComponents> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps=new List<DbParameter>();

            // The parameter list is shared between ComposeCondition and the query, so the
            // condition's parameters are collected there before execution.
            string cdt = ComposeCondition(conditions, ps);

            sb.Append("select ID, ComName, FloorID, ComType, Volume, ComParms, QddeData, VctorParms, ShowID, Bz, EditMode from Components where");
            sb.Append(cdt);
            
           

            // Ordering is applied only when sortFields is not null.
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
            // One field and value become a single-entry dictionary so both GetCount overloads use
            // the same condition path.
            return GetCount(new Dictionary<string, object> { { fieldName, val } });
        }

        public int GetCount(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps = new List<DbParameter>();

            string cdt = ComposeCondition(conditions, ps);

            sb.Append("select count(1) from Components where");
            sb.Append(cdt);
           
            object dr = ExecuteScalar(sb.ToString(), ps.ToArray());
            // A null or DBNull scalar is reported as a count of zero.
            if (dr == null || dr is DBNull)
            {
                return 0;
            }

            return Convert.ToInt32(dr);
        }

        public bool IsExist(object pId)
        {
            // IsExist(12) is true when at least one row has ID 12.
            return GetCount("ID", pId) > 0;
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

        public int Set(ModelComponents obj)
        {
            // ID both selects the row and is written back unchanged, while the other ten columns
            // are replaced from the model.
            string sql="update Components set ID=@ID , ComName=@ComName , FloorID=@FloorID , ComType=@ComType , Volume=@Volume , ComParms=@ComParms , QddeData=@QddeData , VctorParms=@VctorParms , ShowID=@ShowID , Bz=@Bz , EditMode=@EditMode where ID=@ID ";
            return ExecuteNonQuery(sql, GetParams(obj));
        }
        public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps = new List<DbParameter>();

            // Condition parameters are added to ps before the value parameters, and the array
            // keeps that order when passed to ExecuteNonQuery.
            string cdt = ComposeCondition(conditions, ps);
            string vl = ComposeValue(values, ps);

            sb.Append("update Components set ");
            sb.Append(vl);

            sb.Append(" where " + cdt);
           
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        public int Del(string pId)
        {
            // The string id is bound as the value of @ID.
            return DelByField("ID", pId);
        }
        public int DelByField(string fieldName,object val)
        {
            string sql = string.Format("delete from Components where {0}=@{0}", fieldName);

            System.Data.Common.DbParameter[] p = new System.Data.Common.DbParameter[] { this._dbHelper.GetParam2("@" + fieldName, val) };

            return ExecuteNonQuery(sql, p);
        }
        public int Del(Dictionary<string, object> conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<System.Data.Common.DbParameter> ps = new List<DbParameter>();

            string cdt = ComposeCondition(conditions, ps);


            sb.Append("delete from Components where ");
            sb.Append(cdt);
            
            
            return ExecuteNonQuery(sb.ToString(), ps.ToArray());
        }
        public int Add(ModelComponents obj)
        {
            string sql = "insert into Components(ID, ComName, FloorID, ComType, Volume, ComParms, QddeData, VctorParms, ShowID, Bz, EditMode) values ( @ID , @ComName , @FloorID , @ComType , @Volume , @ComParms , @QddeData , @VctorParms , @ShowID , @Bz , @EditMode )";

           

            return ExecuteNonQuery(sql, GetParams(obj));
        }
        #endregion


        #region Transfer
        public List<ModelComponents> ToEntity(DataSet ds)
        {
            List<ModelComponents> lst = new List<ModelComponents>();

            // Only the first table is used; no tables or no rows give an empty list.
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];

                if (dt.Rows.Count > 0)
                {
                    // Each column's presence is tested once, and a missing column leaves that
                    // property at its default on every model.
                    bool containsID = dt.Columns.Contains("ID");
					bool containsComName = dt.Columns.Contains("ComName");
					bool containsFloorID = dt.Columns.Contains("FloorID");
					bool containsComType = dt.Columns.Contains("ComType");
					bool containsVolume = dt.Columns.Contains("Volume");
					bool containsComParms = dt.Columns.Contains("ComParms");
					bool containsQddeData = dt.Columns.Contains("QddeData");
					bool containsVctorParms = dt.Columns.Contains("VctorParms");
					bool containsShowID = dt.Columns.Contains("ShowID");
					bool containsBz = dt.Columns.Contains("Bz");
					bool containsEditMode = dt.Columns.Contains("EditMode");

                    foreach (DataRow dr in dt.Rows)
                    {

                        ModelComponents m = new ModelComponents();

                                    if (containsID)
                                    {
                                        m.ID = dr["ID"]==DBNull.Value?0:Convert.ToInt32(dr["ID"]);
                                    }
									if (containsComName)
                                    {
                                        m.ComName = Convert.ToString(dr["ComName"]);
                                    }
									if (containsFloorID)
                                    {
                                        m.FloorID = dr["FloorID"]==DBNull.Value?0:Convert.ToInt32(dr["FloorID"]);
                                    }
									if (containsComType)
                                    {
                                        m.ComType = dr["ComType"]==DBNull.Value?0:Convert.ToInt32(dr["ComType"]);
                                    }
									if (containsVolume)
                                    {
                                        m.Volume = dr["Volume"]==DBNull.Value?0:Convert.ToInt32(dr["Volume"]);
                                    }
									if (containsComParms)
                                    {
                                        // A NULL blob becomes null, and any other value is cast
                                        // straight to byte[], which throws InvalidCastException if
                                        // the column holds a different type.
                                        m.ComParms = dr["ComParms"]==DBNull.Value?null:(byte[])dr["ComParms"];
                                    }
									if (containsQddeData)
                                    {
                                        m.QddeData = dr["QddeData"]==DBNull.Value?null:(byte[])dr["QddeData"];
                                    }
									if (containsVctorParms)
                                    {
                                        m.VctorParms = dr["VctorParms"]==DBNull.Value?null:(byte[])dr["VctorParms"];
                                    }
									if (containsShowID)
                                    {
                                        m.ShowID = dr["ShowID"]==DBNull.Value?0:Convert.ToInt32(dr["ShowID"]);
                                    }
									if (containsBz)
                                    {
                                        // Convert.ToString maps DBNull to "", so a NULL Bz is read
                                        // as an empty string.
                                        m.Bz = Convert.ToString(dr["Bz"]);
                                    }
									if (containsEditMode)
                                    {
                                        m.EditMode = dr["EditMode"]==DBNull.Value?0:Convert.ToInt32(dr["EditMode"]);
                                    }
							
                        lst.Add(m);

                    }
                }
            }

            return lst;
        }

        public List<ModelComponents> ToEntity(DbDataReader dr)
        {
            List<ModelComponents> lst = new List<ModelComponents>();
            try
            {
                // A null reader or an empty result returns an empty list without reading.
                if (dr != null && dr.HasRows)
                {
                    bool containsID = this.IsExistColumn(dr, "ID");
					bool containsComName = this.IsExistColumn(dr, "ComName");
					bool containsFloorID = this.IsExistColumn(dr, "FloorID");
					bool containsComType = this.IsExistColumn(dr, "ComType");
					bool containsVolume = this.IsExistColumn(dr, "Volume");
					bool containsComParms = this.IsExistColumn(dr, "ComParms");
					bool containsQddeData = this.IsExistColumn(dr, "QddeData");
					bool containsVctorParms = this.IsExistColumn(dr, "VctorParms");
					bool containsShowID = this.IsExistColumn(dr, "ShowID");
					bool containsBz = this.IsExistColumn(dr, "Bz");
					bool containsEditMode = this.IsExistColumn(dr, "EditMode");

                    // The loop runs until Read returns false, consuming the forward-only reader.
                    while (dr.Read())
                    {
                        ModelComponents m = new ModelComponents();

                     
                                    if (containsID)
                                    {
                            			m.ID = dr["ID"]==DBNull.Value?0:Convert.ToInt32(dr["ID"]);
                                    }
									if (containsComName)
                                    {
                            			m.ComName = Convert.ToString(dr["ComName"]);
                                    }
									if (containsFloorID)
                                    {
                            			m.FloorID = dr["FloorID"]==DBNull.Value?0:Convert.ToInt32(dr["FloorID"]);
                                    }
									if (containsComType)
                                    {
                            			m.ComType = dr["ComType"]==DBNull.Value?0:Convert.ToInt32(dr["ComType"]);
                                    }
									if (containsVolume)
                                    {
                            			m.Volume = dr["Volume"]==DBNull.Value?0:Convert.ToInt32(dr["Volume"]);
                                    }
									if (containsComParms)
                                    {
                            			// As in the DataSet overload, NULL gives null and other
                            			// values are cast to byte[].
                            			m.ComParms = dr["ComParms"]==DBNull.Value?null:(byte[])dr["ComParms"];
                                    }
									if (containsQddeData)
                                    {
                            			m.QddeData = dr["QddeData"]==DBNull.Value?null:(byte[])dr["QddeData"];
                                    }
									if (containsVctorParms)
                                    {
                            			m.VctorParms = dr["VctorParms"]==DBNull.Value?null:(byte[])dr["VctorParms"];
                                    }
									if (containsShowID)
                                    {
                            			m.ShowID = dr["ShowID"]==DBNull.Value?0:Convert.ToInt32(dr["ShowID"]);
                                    }
									if (containsBz)
                                    {
                            			m.Bz = Convert.ToString(dr["Bz"]);
                                    }
									if (containsEditMode)
                                    {
                            			m.EditMode = dr["EditMode"]==DBNull.Value?0:Convert.ToInt32(dr["EditMode"]);
                                    }
							
                        lst.Add(m);

                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions raised while reading propagate to the caller.
                throw e;
            }

            return lst;
        }
        #endregion


        #region Advanced
        /// <summary>
        /// 分页获取表格
        /// </summary>
        /// <param name="limitNum">数据行数</param>
        /// <param name="offsetNum">偏移数</param>
        /// <returns></returns>
        public List<ModelComponents> GetList(int limitNum, int offsetNum)
        {

            // Limit and offset are formatted into the text and rows are ordered by ID, so limitNum
            // 20 with offsetNum 40 returns the 41st to 60th rows; select * works with ToEntity
            // because it finds columns by name and skips absent ones.
            string sql = string.Format("select * from Components  Order by ID ASC limit {0} offset {1}", limitNum, offsetNum);
            // This reader is wrapped in using, like the readers in GetByField and Get.
            using (DbDataReader dr = ExecuteDataReader(sql))
            {
                return this.ToEntity(dr);
            }
        }

        public Object IsExistPrimaryKey(string comName, int floorID, int comType)
        {
            // The name, floor and type are matched together, and the scalar from ExecuteScalar is
            // returned as is, so callers receive a matching ID boxed as an object and must handle
            // the no-match result themselves, as GetCount does by checking for null and DBNull.
            string sql = "Select ID from Components where ComName=@ComName and FloorID=@FloorID and ComType=@ComType";
            DbParameter[] param = new System.Data.Common.DbParameter[] {
                _dbHelper.GetParam2("@ComName", comName),
                _dbHelper.GetParam2("@FloorID", floorID),
                _dbHelper.GetParam2("@ComType",comType)};

            return this.ExecuteScalar(sql, param);
        }


        public List<ModelComponents> GetFilterList(int limitNum, int offsetNum,string text)
        {

            // Placeholder {0} takes the excluded ComType list, {1} the limit and {2} the offset.
            string sql = "select * from Components where ComType not in ({0}) ";
            sql += "Order by ID ASC limit {1} offset {2}";

            List<string> comTypes = new List<string>();
            // A null text is treated as empty, and the input is split on commas.
            foreach (string part in (text ?? string.Empty).Split(','))
            {
                int comType;
                // Each part is trimmed of spaces and then single quotes, and only parts that parse
                // as integers are kept; "'3', 5,x" gives 3 and 5, producing "not in (3,5)".
                if (int.TryParse(part.Trim().Trim('\''), out comType))
                {
                    comTypes.Add(comType.ToString());
                }
            }

            // When no part parses, the list is empty and the clause reads "not in ()", which
            // SQLite accepts as excluding nothing.
            sql = String.Format(sql, string.Join(",", comTypes), limitNum, offsetNum);

            using (DbDataReader dr = ExecuteDataReader(sql))
            {
                return this.ToEntity(dr);
            }
        }

        public List<ModelComponents> GetAllComType()
        {
            // The inner join keeps only components whose floorid matches a floor row, and grouping
            // by ComType with c.* yields one row per type, with SQLite taking the other columns
            // from one row of each group.
            string sql = "select c.* from components c inner join floor f on c.floorid=f.id  group by c.ComType";
            // The result is loaded into a DataSet and mapped through the DataSet overload of
            // ToEntity.
            DataSet ds = ExecuteDataSet(sql);
            return ToEntity(ds);
        }

        public List<ModelComponents> GetSegmentComponents(int curfloorid, int comType)
        {

            // Returns every component on the given floor with the given type, read through a
            // DataSet.
            string sql = "select * from components where FloorID=@FloorID and ComType=@ComType";
            DbParameter[] param = new System.Data.Common.DbParameter[]{
                _dbHelper.GetParam2("@FloorID",curfloorid),
                _dbHelper.GetParam2("@ComType",comType)
            };
            DataSet ds = ExecuteDataSet(sql, param);

            return ToEntity(ds);
        }

        public int DelComponent(int floorid, int comType)
        {
            // Removes all components on that floor with that type and returns the count that
            // ExecuteNonQuery reports.
            string sql = "delete from components where  FloorID=@FloorID and ComType=@ComType ";
            DbParameter[] param = new System.Data.Common.DbParameter[]{
                     _dbHelper.GetParam2("@FloorID" ,floorid),  _dbHelper.GetParam2("@ComType",comType)
                 };

            return ExecuteNonQuery(sql, param);
        }

        /// <summary>
        /// 复制构件到相应的楼层 返回构件的ID
        /// </summary>
        /// <param name="component">构件实体</param>
        /// <param name="targetFloorID">目标楼层ID</param>
        /// <returns>返回构件的ID</returns>
        public int CopyFloorCom(ModelComponents component, int targetFloorID)
        {
            // The new ID is one above what GetMaxNum returns for the id column, so 57 gives 58;
            // the passed object is changed in place, so the caller's model keeps the new ID,
            // ShowID and floor afterwards.
            component.ID = this.GetMaxNum("id", "components") + 1;
            // ShowID is set equal to the new ID.
            component.ShowID = component.ID;
            component.FloorID = targetFloorID;
            // The insert goes through Add, so all eleven columns, including the byte arrays, are
            // written as they stand on the model.
            this.Add(component);
            return component.ID;

        }
        #endregion

    }
}
