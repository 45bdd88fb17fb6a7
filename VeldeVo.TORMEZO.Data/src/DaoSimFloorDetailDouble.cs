/*
 * Reads rows from one numbered pair of tables, SimFloor_Detail_N joined to
 * SimFloor_Detail_Double_N on ValueID, limited to Key values from 10001 to 20000, and maps them to
 * ModelSimFloorDetailDouble objects. Both GetList overloads build that SQL and pass the DataSet to
 * ToEntity. One overload filters by ObjID and the other pages through all matching rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoSimFloorDetailDouble : DaoBasic
    {
        /// <summary>
        /// Stores the helper in the inherited _dbHelper field, which GetList uses to build the
        /// ObjID parameter.
        /// </summary>
        public DaoSimFloorDetailDouble(DbHelper _helper)
        {
            _dbHelper = _helper;
        }

        /// <summary>
        /// Maps only the first table, row by row. A column absent from the result leaves the
        /// model's default, and DBNull gives 0 for the integer fields. A DataSet with no table or
        /// no rows yields an empty list, never null.
        /// </summary>
        public List<ModelSimFloorDetailDouble> ToEntity(DataSet ds)
        {
            List<ModelSimFloorDetailDouble> SimFloorDetailDouble = new List<ModelSimFloorDetailDouble>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorDetailDouble entFloorDoubleModel = new ModelSimFloorDetailDouble();

                        //ID
                        if (dt.Columns.Contains("ID"))
                        {
                            if (dr["ID"] == DBNull.Value)
                                entFloorDoubleModel.ID = 0;
                            else entFloorDoubleModel.ID = Convert.ToInt32(dr["ID"]);
                        }
                        //ObjID
                        if (dt.Columns.Contains("ObjID"))
                        {
                            if (dr["ObjID"] == DBNull.Value)
                                entFloorDoubleModel.ObjID = 0;
                            else entFloorDoubleModel.ObjID = Convert.ToInt32(dr["ObjID"]);
                        }
                        //Key
                        if (dt.Columns.Contains("Key"))
                        {
                            if (dr["Key"] == DBNull.Value)
                                entFloorDoubleModel.Key = 0;
                            else entFloorDoubleModel.Key = Convert.ToInt32(dr["Key"]);
                        }
                        //ValueID
                        if (dt.Columns.Contains("ValueID"))
                        {
                            if (dr["ValueID"] == DBNull.Value)
                                entFloorDoubleModel.ValueID = 0;
                            else entFloorDoubleModel.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        //DoubleValue
                        if (dt.Columns.Contains("DoubleValue"))
                        {

                                entFloorDoubleModel.DoubleValue = Convert.ToDouble(dr["DoubleValue"]);
                        }
                        SimFloorDetailDouble.Add(entFloorDoubleModel);

                    }
                }

            }
            return SimFloorDetailDouble;
        }

        /// <summary>
        /// 根据对象编号 和分表信息 获得模块信息
        /// </summary>
        /// <param add name="ObjID">构件编号</param>
        /// <param add name="tableKey">分表标志</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailDouble> GetList(int objID, int tableKey)
        {
            // tableKey selects the table pair by name; for example, 3 gives SimFloor_Detail_3
            // joined to SimFloor_Detail_Double_3. Only ObjID is sent as a parameter.
            string sql = @"Select * from SimFloor_Detail_" + tableKey + " inner join SimFloor_Detail_Double_" + tableKey;
            sql += " on SimFloor_Detail_" + tableKey + ".ValueID= SimFloor_Detail_Double_" + tableKey + ".ValueID";
            // With integer keys, key>10000 and key<=20000 keeps 10001 through 20000.
            sql += " where ObjID=@ObjID and key>10000 and key<=20000";

            DbParameter[] parameters = {
                     _dbHelper.GetParam2("@ObjID",objID),
                                       };
            DataSet ds = ExecuteDataSet(sql, parameters);
            return ToEntity(ds);
        }

        /// <summary>
        /// 根据限定数 偏移数 分表信息 获得模块信息
        /// </summary>
        /// <param add name="LimitNum">限定数</param>
        /// <param add name="OffsetNum">偏移数</param>
        /// <param add name="tableKey">分表标志</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailDouble> GetList(int limitNum, int offsetNum, int tableKey)
        {
            string sql = @"Select * from SimFloor_Detail_" + tableKey + " inner join SimFloor_Detail_Double_" + tableKey;
            sql += " on SimFloor_Detail_" + tableKey + ".ValueID= SimFloor_Detail_Double_" + tableKey + ".ValueID";
            // Ordering by ObjID and then ID gives a fixed order for paging. For example, limit 50
            // with offset 100 returns the 101st to 150th rows.
            sql += " where key>10000 and key<=20000  Order by ObjID,ID ASC Limit {0} Offset {1}";
            sql = string.Format(sql, limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sql);
            return ToEntity(ds);
        }

    }
}
