/*
 * Reads rows from one numbered pair of tables, SimFloor_Detail_N joined to SimFloor_Detail_Buf_N
 * on ValueID, limited to Key values from 30001 to 60000, and maps them to ModelSimFloorDetailBuf
 * objects. Both GetList overloads build that SQL and pass the resulting DataSet to ToEntity. One
 * overload filters by ObjID and the other pages through all matching rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoSimFloorDetailBuf:DaoBasic
    {

        /// <summary>
        /// Stores the helper in the inherited _dbHelper field, which GetList uses to build the
        /// ObjID parameter.
        /// </summary>
        public DaoSimFloorDetailBuf(DbHelper helper)
        {
            this._dbHelper = helper;
        }
        /// <summary>
        /// Maps only the first table, row by row. A column absent from the result leaves the
        /// model's default, and DBNull gives 0 for the integer fields and null for BufValue. A
        /// DataSet with no table or no rows yields an empty list, never null.
        /// </summary>
        public List<ModelSimFloorDetailBuf> ToEntity(DataSet ds)
        {
            List<ModelSimFloorDetailBuf> SimFloorDetailBuf = new List<ModelSimFloorDetailBuf>();
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ModelSimFloorDetailBuf entFloorBufModel = new ModelSimFloorDetailBuf();

                        //ID
                        if (dt.Columns.Contains("ID"))
                        {
                            if (dr["ID"] == DBNull.Value)
                                entFloorBufModel.ID = 0;
                            else entFloorBufModel.ID = Convert.ToInt32(dr["ID"]);
                        }
                        //ObjID
                        if (dt.Columns.Contains("ObjID"))
                        {
                            if (dr["ObjID"] == DBNull.Value)
                                entFloorBufModel.ObjID = 0;
                            else entFloorBufModel.ObjID = Convert.ToInt32(dr["ObjID"]);
                        }
                        //Key
                        if (dt.Columns.Contains("Key"))
                        {
                            if (dr["Key"] == DBNull.Value)
                                entFloorBufModel.Key =0;
                            else entFloorBufModel.Key = Convert.ToInt32(dr["Key"]);
                        }
                        //ValueID
                        if (dt.Columns.Contains("ValueID"))
                        {
                            if (dr["ValueID"] == DBNull.Value)
                                entFloorBufModel.ValueID = 0;
                            else entFloorBufModel.ValueID = Convert.ToInt32(dr["ValueID"]);
                        }
                        //BufValue
                        if (dt.Columns.Contains("BufValue"))
                        {

                            // A non-null BufValue is cast directly to byte[], so the column must
                            // come back as a blob.
                            if (dr["BufValue"] == DBNull.Value)
                                entFloorBufModel.BufValue = null;
                            else entFloorBufModel.BufValue = (byte[])(dr["BufValue"]);

                        }
                        SimFloorDetailBuf.Add(entFloorBufModel);

                    }
                }

            }
            return SimFloorDetailBuf;
        }

        /// <summary>
        /// 根据对象编号 和分表信息 获得模块信息
        /// </summary>
        /// <param add name="ObjID">构件编号</param>
        /// <param add name="tableKey">分表标志</param>
        /// <returns></returns>
        public List<ModelSimFloorDetailBuf> GetList(int objID, int tableKey)
        {
            // tableKey selects the table pair by name; for example, 3 gives SimFloor_Detail_3
            // joined to SimFloor_Detail_Buf_3. Only ObjID is sent as a parameter.
            string sql = @"Select * from SimFloor_Detail_" + tableKey + " inner join SimFloor_Detail_Buf_" + tableKey;
            sql += " on SimFloor_Detail_" + tableKey + ".ValueID= SimFloor_Detail_Buf_" + tableKey + ".ValueID";
            // With integer keys, key>30000 and key<=60000 keeps 30001 through 60000.
            sql += " where key>30000 and key<=60000 and ObjID=@ObjID";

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
        public List<ModelSimFloorDetailBuf> GetList(int limitNum, int offsetNum, int tableKey)
        {
            string sql = @"Select * from SimFloor_Detail_" + tableKey + " inner join SimFloor_Detail_Buf_" + tableKey;
            sql += " on SimFloor_Detail_" + tableKey + ".ValueID= SimFloor_Detail_Buf_" + tableKey + ".ValueID";
            // Ordering by ObjID and then ID gives a fixed order for paging. For example, limit 100
            // with offset 200 returns the 201st to 300th rows.
            sql += " where key>30000 and key<=60000  Order by ObjID,ID ASC Limit {0} Offset {1}";
            sql = string.Format(sql, limitNum, offsetNum);
            DataSet ds = ExecuteDataSet(sql);
            return ToEntity(ds);
        }



    }
}
