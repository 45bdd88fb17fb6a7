/*
 * Reads simulated-floor detail records from SQLite tables that are split per table key into
 * SimFloor_Detail_{n}, joined with SimFloor_Detail_Int_{n} for integer values or
 * SimFloor_Detail_XYZ_{n} for coordinate triples. Each record's key range picks its kind: integer
 * rows use keys 1 to 10000 plus keys above 60000, and coordinate rows use keys 20001 to 30000.
 * Each query method builds SQL with the table key spliced into the table names, runs it through
 * the inherited ExecuteDataSet, and hands the DataSet to ToEntity or ToIntValueList to turn rows
 * into models. GetMaxSimFloor combines a scalar query per table with GetListX to work out the next
 * free simulated-floor ObjID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;


namespace VeldeVo.TORMEZO.Data
{
    #region ModelSimFloorDetailInt
    /// <summary>
    /// Data access for the integer-valued detail rows, including the nested object IDs held in keys
    /// above 60000.
    /// </summary>
    public class DaoSimFloorDetailInt : DaoBasic
    {
        public DaoSimFloorDetailInt(DbHelper helper)
        {
            // Kept for the GetParam2 calls that bind @ObjID in the query methods below.
            _dbHelper = helper;
        }

        // 将数据集转换成实体集
        public List<ModelSimFloorDetailInt> ToEntity(DataSet ds)
        {
            // Only the first table of the DataSet is read, and an empty DataSet gives an empty
            // list. A column that is absent leaves the model's default, and a DB null becomes 0.
            List<ModelSimFloorDetailInt> results = new List<ModelSimFloorDetailInt>();
            if (ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        var m = new ModelSimFloorDetailInt();
                        if (dt.Columns.Contains("ID"))
                        {
                            if (Convert.IsDBNull(dr["ID"])) m.ID = 0; else m.ID = Convert.ToInt32(dr["ID"]);
                        }
                        if (dt.Columns.Contains("ObjID"))
                        {
                            if (Convert.IsDBNull(dr["ObjID"])) m.ObjID = 0; else m.ObjID = Convert.ToInt32(dr["ObjID"]);
                        }
                        if (dt.Columns.Contains("Key"))
                        {
                            if (Convert.IsDBNull(dr["Key"])) m.Key = 0; else m.Key = Convert.ToInt32(dr["Key"]);
                        }
                        if (dt.Columns.Contains("ValueID"))
                        {
                            if (Convert.IsDBNull(dr["ValueID"])) m.ValueID = 0; else m.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        if (dt.Columns.Contains("IntValue"))
                        {
                            if (Convert.IsDBNull(dr["IntValue"])) m.IntValue = 0; else m.IntValue = Convert.ToInt32(dr["IntValue"]);
                        }

                        results.Add(m);
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Returns the plain integer entries (keys 1 to 10000) of one object, read from the tables
        /// for tableKey.
        /// </summary>
        public List<ModelSimFloorDetailInt> GetList(int objID, int tableKey)
        {
            string sql = string.Format(@"Select * from SimFloor_Detail_{0} inner join SimFloor_Detail_Int_{0} on
              SimFloor_Detail_{0}.ValueID= SimFloor_Detail_Int_{0}.ValueID  where key>0 and key<=10000 and ObjID=@ObjID", tableKey);
            DbParameter[] parameters = { 
                _dbHelper.GetParam2("@ObjID",objID),
                                       };

            DataSet ds = this.ExecuteDataSet(sql, parameters);
            return this.ToEntity(ds);
        }

        /// <summary>
        /// Returns only the entries of one object whose key is above 60000, which GetMaxSimFloor
        /// counts.
        /// </summary>
        public List<ModelSimFloorDetailInt> GetListX(int objID, int tableKey)
        {
            string sql = string.Format(@"Select * from SimFloor_Detail_{0} inner join SimFloor_Detail_Int_{0}
             on SimFloor_Detail_{0}.ValueID= SimFloor_Detail_Int_{0}.ValueID where key>60000 and ObjID=@ObjID", tableKey);
            DbParameter[] parameters = { 
                _dbHelper.GetParam2("@ObjID",objID),
                                                                          };

            DataSet ds = this.ExecuteDataSet(sql, parameters);
            return this.ToEntity(ds);
        }

        public List<ModelSimFloorDetailInt> GetList(int limitNum, int offsetNum, int tableKey)
        {
            // AND binds tighter than OR in SQL, so rows match if key is 0 to 10000 or key is above
            // 60000. Sorting by ObjID, ID keeps page boundaries stable between calls.
            string sql = string.Format(@"Select * from SimFloor_Detail_{0} inner join SimFloor_Detail_Int_{0} 
             on SimFloor_Detail_{0}.ValueID= SimFloor_Detail_Int_{0}.ValueID
             where key>=0 and key<=10000 or key>60000  Order by ObjID,ID ASC Limit {1} Offset {2}", tableKey, limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sql, new DbParameter[] { });
            return ToEntity(ds);
        }

        /// <summary>
        /// The id argument is the table key. The method returns the IntValue of each row of the
        /// object with key above 60000.
        /// </summary>
        public List<int> GetNestedObjID(int objID, int id)
        {
            string sql = string.Format(@"select IntValue from SimFloor_Detail_{0} inner join SimFloor_Detail_Int_{0} 
              on SimFloor_Detail_{0}.valueID=SimFloor_Detail_Int_{0}.valueID where objID=@objID and key>60000", id);
            DbParameter[] parameters ={
                _dbHelper.GetParam2("@objID", objID),                                
            };

            DataSet ds = this.ExecuteDataSet(sql, parameters);
            return this.ToIntValueList(ds);
        }


        /// <summary>
        /// 转Int  专用于获取嵌套单体ID List<int>等列表
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public List<int> ToIntValueList(DataSet ds)
        {
            // One int per row, in row order. A null or missing IntValue column adds 0 rather than
            // skipping the row, so the count always equals the row count.
            List<int> results = new List<int>();
            if (ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        int IntValue = 0;
                        if (dt.Columns.Contains("IntValue"))
                        {
                            if (Convert.IsDBNull(dr["IntValue"])) IntValue = 0; else IntValue = Convert.ToInt32(dr["IntValue"]);
                        }

                        results.Add(IntValue);
                    }
                }
            }
            return results;
        }

        public int GetMaxSimFloor(List<int> listLocalFloor)
        {
            // Maps each table key to the highest ObjID in its SimFloor table. A table key listed
            // twice makes Dictionary.Add throw.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            foreach (var item in listLocalFloor)
            {
                string sql = string.Format("select max(ObjID) from SimFloor_{0}", item);
                object vMaxSubItemID = ExecuteScalar(sql, new DbParameter[] { });
                // An empty table makes max() return NULL, which is recorded as 0.
                if (vMaxSubItemID == null || vMaxSubItemID is DBNull)
                {
                    dic.Add(item, 0);
                }
                else
                {
                    dic.Add(item, Convert.ToInt32(vMaxSubItemID));
                }
            }
            // First() throws on an empty input list. On ties, OrderByDescending is stable, so the
            // earliest table key in the list wins.
            var objDic = dic.OrderByDescending(obj => obj.Value).First();
            int maxObjID = objDic.Value;  //取得最大SimFloor.ObjID
            int tableKey = objDic.Key;
            var listX = GetListX(maxObjID, tableKey);
            // The entries above 60000 of the highest object are each given their own ObjID right
            // after it, so they are skipped too.
            var count = listX.Count(); //生成楼层个数,正向 最后一层的 模拟楼层单体ID要再增加最后一层个数
            // Example: if the highest ObjID is 120 in table 5 and that object has 3 entries above
            // 60000, the result is 120 + 3 + 1 = 124.
            int nextSimFloorID = maxObjID + count + 1;
            return nextSimFloorID;
        }

    }
    #endregion



    #region ModelSimFloorDetailXYZ
    /// <summary>
    /// Data access for the coordinate rows, whose X, Y and Z values are stored as doubles.
    /// </summary>
    public class DaoSimFloorDetailXYZ : DaoBasic
    {
        public DaoSimFloorDetailXYZ(DbHelper _helper)
        {
            _dbHelper = _helper;
        }

        // 将数据集转换成实体集
        public List<ModelSimFloorDetailXYZ> ToEntity(DataSet ds)
        {
            List<ModelSimFloorDetailXYZ> results = new List<ModelSimFloorDetailXYZ>();
            if (ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        var m = new ModelSimFloorDetailXYZ();
                        if (dt.Columns.Contains("ID"))
                        {
                            if (Convert.IsDBNull(dr["ID"])) m.ID = 0; else m.ID = Convert.ToInt32(dr["ID"]);
                        }
                        if (dt.Columns.Contains("ObjID"))
                        {
                            if (Convert.IsDBNull(dr["ObjID"])) m.ObjID = 0; else m.ObjID = Convert.ToInt32(dr["ObjID"]);
                        }
                        if (dt.Columns.Contains("Key"))
                        {
                            if (Convert.IsDBNull(dr["Key"])) m.Key = 0; else m.Key = Convert.ToInt32(dr["Key"]);
                        }
                        if (dt.Columns.Contains("ValueID"))
                        {
                            if (Convert.IsDBNull(dr["ValueID"])) m.ValueID = 0; else m.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        if (dt.Columns.Contains("XValue"))
                        {
                            m.XValue = Convert.ToDouble(dr["XValue"]);
                        }
                        if (dt.Columns.Contains("YValue"))
                        {
                            m.YValue = Convert.ToDouble(dr["YValue"]);
                        }
                        if (dt.Columns.Contains("ZValue"))
                        {
                            m.ZValue = Convert.ToDouble(dr["ZValue"]);
                        }

                        results.Add(m);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the coordinate entries (keys 20001 to 30000) of one object from the tables for
        /// tableKey.
        /// </summary>
        public List<ModelSimFloorDetailXYZ> GetList(int objID, int tableKey)
        {
            string sql = "Select * from SimFloor_Detail_" + tableKey
                 + " inner join SimFloor_Detail_XYZ_" + tableKey;
            sql += " on SimFloor_Detail_" + tableKey + ".ValueID= SimFloor_Detail_XYZ_" + tableKey + ".ValueID";
            sql += " where key>20000 and key<=30000 and ObjID=@ObjID";
            DbParameter[] parameters = { 
                _dbHelper.GetParam2("@ObjID",objID),
                                       };

            DataSet ds = this.ExecuteDataSet(sql, parameters);
            return this.ToEntity(ds);
        }

        public List<ModelSimFloorDetailXYZ> GetList(int limitNum, int offsetNum, int tableKey)
        {
            string sql = "Select * from SimFloor_Detail_" + tableKey
                 + " inner join SimFloor_Detail_XYZ_" + tableKey;
            sql += " on SimFloor_Detail_" + tableKey + ".ValueID= SimFloor_Detail_XYZ_" + tableKey + ".ValueID";
            // The {0} and {1} placeholders are left in the text here and filled with limit and
            // offset by the Format call below. The table key was already concatenated, and the
            // table names contain no braces.
            sql += " where key>20000 and key<=30000 Order by ObjID,ID ASC Limit {0} Offset {1} ";
            sql = string.Format(sql, limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sql, new DbParameter[] { });
            return ToEntity(ds);
        }
    }
    #endregion
}
