/*
 * Stores and reads model pins in the SQLite ModelPin table. CreateModelPinTable defines the
 * columns, AddModelPins inserts a batch inside one transaction, and the Get methods select all
 * rows, rows whose PinType is not 5, or a single row, turning each reader row into a ModelPinInfo
 * through ToEntity. ClearModelin deletes rows by PinType, and GetModelPinStatis returns per-floor
 * counts. Queries run through the inherited DaoBasic helpers, while parameters come from the
 * DbHelper passed to the constructor. PinType 5 is treated apart from types below 5 in deletion,
 * selection and statistics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoModelPin : DaoBasic
    {
        public DaoModelPin(DbHelper dbhepler)
        {
            // The helper is kept in the inherited _dbHelper field, and every method below uses it
            // to build its parameters.
            _dbHelper = dbhepler;
        }

        public void CreateModelPinTable()
        {
            // PinID is AUTOINCREMENT, so AddModelPins leaves it out of its column list and SQLite
            // assigns increasing ids that are not reused after deletes.
            string sql = @"
                                CREATE TABLE ModelPin (
                                    PinID        INTEGER PRIMARY KEY AUTOINCREMENT,
                                    PinName      TEXT,
                                    ComID        INT,
                                    handle       TEXT,
                                    Position     TEXT,
                                    PositionType INT,
                                    PinType      INT,
                                    Description  TEXT,
                                    PosiDesc     TEXT,
                                    adjuncts     TEXT,
                                    ViewPortPic  TEXT,
                                    Photos       TEXT,
                                    FloorName    TEXT,
                                    Status       INT,
                                    ProjectId    TEXT,
                                    SubProjectId TEXT
                                );";

            ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 模式0：全清、1：清除云构件、2：清除质安健
        /// </summary>
        /// <param name="mode"></param>
        public void ClearModelin(int mode)
        {
            string strSql = "";
            // Mode 1 removes rows whose PinType is exactly 5, and mode 2 removes rows below 5. A
            // row whose PinType is above 5 or NULL survives both and is removed only by mode 0.
            switch (mode)
            {
                case 0:
                    strSql = "delete from ModelPin";
                    break;
                case 1:
                    strSql = "delete from ModelPin where PinType=5 ";
                    break;
                case 2:
                    strSql = "delete from ModelPin where PinType<5 ";
                    break;

            }
            ExecuteNonQuery(strSql);
        }

        public void AddModelPins(List<ModelPinInfo> modelPins)
        {
            // CreateConnection returns an opened connection. The using block closes it once the
            // transaction block ends, so every insert shares this one connection.
            using (DbConnection conn = _dbHelper.CreateConnection())
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // The open connection and the transaction are handed to the base class through
                // DbConnection and DbTrans before any insert runs, because the base
                // ExecuteNonQuery used below takes no connection or transaction argument.
                this.DbConnection = conn;
                using (DbTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        this.DbTrans = trans;  //同一事务。
                        // An empty list still begins and commits a transaction, inserting nothing.
                        foreach (ModelPinInfo mPinInfo in modelPins)
                        {
                            string strSql = @"INSERT INTO ModelPin (
                                                                 PinName,
                                                                 ComID,
                                                                 handle,
                                                                 Position,
                                                                 PositionType,
                                                                 PinType,
                                                                 Description,
                                                                 PosiDesc,
                                                                 adjuncts,
                                                                 ViewPortPic,
                                                                 Photos,
                                                                 FloorName,
                                                                 Status,
                                                                 ProjectId,
                                                                 SubProjectId
                                                             )
                                                             VALUES (
                                                                 @PinName,
                                                                 @ComID,
                                                                 @handle,
                                                                 @Position,
                                                                 @PositionType,
                                                                 @PinType,
                                                                 @Description,
                                                                 @PosiDesc,
                                                                 @adjuncts,
                                                                 @ViewPortPic,
                                                                 @Photos,
                                                                 @FloorName,
                                                                 @Status,
                                                                 @ProjectId,
                                                                 @SubProjectId
                                                             );";

                            // Parameters bind by name, so @PosiDesc coming before @PinType here
                            // does not matter. A new array is built for each pin, giving each
                            // command its own parameter objects. PositionType, ModelPinType and
                            // Status are bound as Int32, and the rest as String.
                            var dParams = new System.Data.Common.DbParameter[]
                            {
                              _dbHelper.GetParam("@PinName",      System.Data.DbType.String ,mPinInfo.Name), 
                              _dbHelper.GetParam("@ComID",      System.Data.DbType.String ,mPinInfo.Comid), 
                              _dbHelper.GetParam("@handle",      System.Data.DbType.String ,mPinInfo.Handle), 
                              _dbHelper.GetParam("@Position",      System.Data.DbType.String ,mPinInfo.Position), 
                              _dbHelper.GetParam("@PositionType",      System.Data.DbType.Int32 ,mPinInfo.PositionType),
                              _dbHelper.GetParam("@PosiDesc",      System.Data.DbType.String ,mPinInfo.PartDesc), 
                              _dbHelper.GetParam("@PinType",      System.Data.DbType.Int32 ,mPinInfo.ModelPinType),
                              _dbHelper.GetParam("@Description",      System.Data.DbType.String ,mPinInfo.Description), 
                              _dbHelper.GetParam("@adjuncts",      System.Data.DbType.String ,mPinInfo.Adjuncts),
                              _dbHelper.GetParam("@ViewPortPic",  System.Data.DbType.String , mPinInfo.ViewPortPic),
                              _dbHelper.GetParam("@Photos",      System.Data.DbType.String ,mPinInfo.Photos), 
                              _dbHelper.GetParam("@FloorName",      System.Data.DbType.String ,mPinInfo.FloorName), 
                              _dbHelper.GetParam("@Status",         System.Data.DbType.Int32 , mPinInfo.Status),
                              _dbHelper.GetParam("@ProjectId", System.Data.DbType.String, mPinInfo.ProjectId), 
                              _dbHelper.GetParam("@SubProjectId",System.Data.DbType.String, mPinInfo.SubProjectId), 
                            };
                            ExecuteNonQuery(strSql, dParams);
                        }
                        // 提交事务
                        trans.Commit();
                    }
                    catch (Exception e)
                    {
                        // On any failure, every insert is rolled back and the exception is
                        // passed on to the caller.
                        trans.Rollback();
                        throw;
                    }
                }

            }
        }



        public List<ModelPinInfo> GetModelPins()
        {
            string sql = @"SELECT PinID,
                                   PinName,
                                   ComID,
                                   handle,
                                   Position,
                                   PositionType,
                                   PinType,
                                   Description,
                                   PosiDesc,
                                   adjuncts,
                                   ViewPortPic,
                                   Photos,
                                   FloorName,
                                   Status,
                                   ProjectId,
                                   SubProjectId
                              FROM ModelPin;";

            List<ModelPinInfo> pinInfos = new List<ModelPinInfo>();
            // The query has no ORDER BY, so rows come back in whatever order SQLite produces.
            var reader = ExecuteDataReader(sql);
            return ToEntity(reader);
        }

        public List<ModelPinInfo> GetCloudModelPins()
        {
            // PinType!=5 also drops rows whose PinType is NULL, because a comparison with NULL is
            // not true in SQL. Rows with PinType above 5 are kept.
            string sql = @"SELECT PinID,
                                   PinName,
                                   ComID,
                                   handle,
                                   Position,
                                   PositionType,
                                   PinType,
                                   Description,
                                   PosiDesc,
                                   adjuncts,
                                   ViewPortPic,
                                   Photos,
                                   FloorName,
                                   Status,
                                   ProjectId,
                                   SubProjectId
                              FROM ModelPin
                              WHERE PinType!=5;";

            List<ModelPinInfo> pinInfos = new List<ModelPinInfo>();
            var reader = ExecuteDataReader(sql);

            return ToEntity(reader);
        }

        /// <summary>
        /// 通过ID获取模型构件
        /// </summary>
        /// <returns></returns>
        public ModelPinInfo GetModelPin( int PinID)
        {
            string sql = @"SELECT PinID,
                                   PinName,
                                   ComID,
                                   handle,
                                   Position,
                                   PositionType,
                                   PinType,
                                   Description,
                                   PosiDesc,
                                   adjuncts,
                                   ViewPortPic,
                                   Photos,
                                   FloorName,
                                   Status,
                                   ProjectId,
                                   SubProjectId
                              FROM ModelPin
                              WHERE PinID=@PinID;";

            var dParams = new System.Data.Common.DbParameter[]
            {
                _dbHelper.GetParam2("@PinID",PinID)
            };

            var reader = ExecuteDataReader(sql, dParams);
            var list = ToEntity(reader);
            // When no row has this PinID, the method returns a new, unfilled ModelPinInfo instead
            // of null, so a caller cannot detect a miss with a null check.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return new ModelPinInfo();
        }

        /// <summary>
        /// 填充对象。
        /// </summary>
        /// <param name="read"></param>
        /// <returns></returns>
        private List<ModelPinInfo> ToEntity(IDataReader read)
        {
            // The reader is read to its end, producing one ModelPinInfo per row, and the result is
            // an empty list when nothing matched. NULL text columns become empty strings through
            // DBNull.ToString, while a NULL PinID, PositionType, PinType or Status makes
            // Convert.ToInt32 throw InvalidCastException.
            var pinInfos = new List<ModelPinInfo>();
            while (read.Read())
            {
                var pinInfo = new ModelPinInfo();
                pinInfo.Pinid = Convert.ToInt32(read["PinID"]);
                pinInfo.Name = read["PinName"].ToString();
                pinInfo.Comid = read["Comid"].ToString();
                pinInfo.Handle = read["Handle"].ToString();
                pinInfo.Position = read["Position"].ToString();
                pinInfo.PositionType = Convert.ToInt32(read["PositionType"]);
                // ModelPinType comes from the PinType column, the value that ClearModelin,
                // GetCloudModelPins and GetModelPinStatis filter on.
                pinInfo.ModelPinType = Convert.ToInt32(read["PinType"]);
                pinInfo.Description = read["Description"].ToString();
                // PartDesc maps to the PosiDesc column, matching the @PosiDesc binding in
                // AddModelPins.
                pinInfo.PartDesc = read["PosiDesc"].ToString();
                pinInfo.Adjuncts = read["Adjuncts"].ToString();
                pinInfo.ViewPortPic = read["ViewPortPic"].ToString();
                pinInfo.Photos = read["Photos"].ToString();
                pinInfo.FloorName = read["FloorName"].ToString();
                pinInfo.Status = Convert.ToInt32(read["Status"]);
                pinInfo.ProjectId = read["ProjectId"].ToString();
                pinInfo.SubProjectId = read["SubProjectId"].ToString();

                pinInfos.Add(pinInfo);
            }
            return pinInfos;
        }

        /// <summary>
        /// 按楼层统计问题
        /// </summary>
        /// <returns></returns>
        public DataTable GetModelPinStatis()
        {
            // The innermost select keeps PinType 1 to 4, labels 1 and 3 as '质量' and 2 and 4 as
            // '安全', and appends '层' to the floor name. t2 counts rows per floor and label, and the
            // outer query pivots those counts into one column per label. For example, floor 3
            // holding pins of types 1, 3 and 2 yields the row '3层' with 质量 2 and 安全 1. A floor
            // with no pins of one label gets NULL, not 0, in that column. Pins with a NULL floor
            // name group under a NULL floorname, and PinType 0 or below is counted under neither
            // label.
            string sql = @"SELECT  floorname,
                                   sum(CASE type WHEN '质量' THEN c END) AS 质量,
                                   sum(CASE type WHEN '安全' THEN c END) AS 安全
                              FROM (
                                       SELECT count(1) c,
                                              floorname,
                                              type
                                         FROM (
                                                  SELECT floorname || '层' floorname,
                                                         CASE pintype WHEN 1 THEN '质量' WHEN 2 THEN '安全' WHEN 3 THEN '质量' WHEN 4 THEN '安全' END type
                                                    FROM ModelPin
                                                   WHERE pintype < 5
                                              )
                                              [t1]
                                        GROUP BY floorname,
                                                 type
                                   )
                                   t2
                             GROUP BY floorname;
                            ";
            // The first result table is returned, or null when ExecuteDataSet yields no DataSet or
            // a DataSet with no tables.
            var dst = this.ExecuteDataSet(sql);
            if (dst != null && dst.Tables.Count > 0)
                return dst.Tables[0];
            return null;
        }
    }
}
