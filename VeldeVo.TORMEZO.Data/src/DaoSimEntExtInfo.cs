/*
 * Builds and queries a per-object table of construction progress in SQLite. Each row ties a
 * component object (ObjID) to its floor, major type, work segments, planned and actual dates and
 * computed statuses. The build runs in stages on one connection, after CreateSimEntExtInfoTable
 * has created the table. First CreateCompnonentTmpTable loads the component-type filter into a
 * temp table. Then GenSimEntExtInfoWorkSegData inserts objects that have flag-2 quantity rows,
 * CompleSimEntExtInfo adds the remaining objects with segment 0 and indexes the table, and
 * UpdateEntDate rewrites each row with dates and statuses. That SQL uses attached schemas named
 * extend and model and calls the nested SQLiteFunction classes by their attribute names, so those
 * functions must be registered on the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    ///施工智能图形统计数据,简称ExtendData模块
    /// </summary>
    public class DaoSimEntExtInfo :DaoBasic
    {
        /// <summary>
        /// Keeps the helper in the inherited _dbHelper field; the methods here call its GetParam2
        /// to build command parameters.
        /// </summary>
        public DaoSimEntExtInfo(DbHelper dbhepler)
        {
            this._dbHelper = dbhepler;
        }

        /// <summary>
        /// Creates the temp table ComponentTypeTmp and inserts one row per component type. The
        /// WorkSeg and completion steps inner-join this table, so only component types listed here
        /// reach SimEntExtInfo. It must exist on the same connection before those steps run.
        /// </summary>
        public void CreateCompnonentTmpTable(List<ModelComponentTmpType> components)
        {
            // A temp table lasts only as long as its connection. This create has no IF NOT EXISTS,
            // so a second call on the same connection raises an error here, before any rows are
            // inserted.
            var sqldelete = "create temp  table ComponentTypeTmp(MajorType int ,ComType int ,ComName text,DefaultCalcItem text,DefaultCalcItemID text)";
            this.ExecuteNonQuery(sqldelete);
            var insertsql = "insert into ComponentTypeTmp(MajorType,ComType,ComName,DefaultCalcItem,DefaultCalcItemID) values (@MajorType,@ComType,@ComName,@DefaultCalcItem,@DefaultCalcItemID)";

            // Inserts one row per item, each with its own statement. A null DefaultCalcItem or
            // DefaultCalcItemID is stored as an empty string, so such a type matches only a
            // calculation item whose name is also empty in the WorkSeg query.
            components.ForEach(item => {
                DbParameter[] dbpara = {
                                           _dbHelper.GetParam2("@MajorType",item.MajorType),
                                           _dbHelper.GetParam2("@ComType", item.ComType),
                                           _dbHelper.GetParam2("@ComName",item.ComName),
                                           _dbHelper.GetParam2("@DefaultCalcItem",item.DefaultCalcItem??""),
                                           _dbHelper.GetParam2("@DefaultCalcItemID",item.DefaultCalcItemID??"")
                                       };
                this.ExecuteNonQuery(insertsql,dbpara);
            });

        }

        /// <summary>
        /// 创建整体数据表结构
        /// </summary>
        public void CreateSimEntExtInfoTable()
        {
            // ObjID is the primary key, which lets the REPLACE in UpdateEntDate overwrite each row
            // in place. The other columns start out NULL: WorkSegmentIDs is filled by the two
            // insert steps, and Status, AnmStatus, AnmColor and the four dates by UpdateEntDate.
            string sqldelete =
                    @"CREATE TABLE SimEntExtInfo (
                                    ObjID            INT  PRIMARY KEY,
                                    ComID            INT,
                                    handle           TEXT,
                                    EntityID         TEXT,
                                    MajorType        INT,
                                    FloorID          INT,
                                    FloorIDMask      INT,
                                    WorkSegmentIDs   TEXT,
                                    ComType          INT,
                                    Status           INT,
                                    AnmStatus        INT,
                                    AnmColor         TEXT,
                                    StartDate        TEXT,
                                    FinishDate       TEXT,
                                    ActualStartDate  TEXT,
                                    ActualFinishDate TEXT
                                );";
            this.ExecuteNonQuery(sqldelete);

        }

        /// <summary>
        /// 生成施工智能数据WorkSeg数据
        /// </summary>
        /// <param name="subProjSeq">子项号</param>
        public void GenSimEntExtInfoWorkSegData(int subProjSeq)
        {
           // Selects the flag-2 quantity detail rows of the given subproject, skipping ComType
           // 809. It keeps only rows whose calculation item name equals the DefaultCalcItem listed
           // for the component's type in ComponentTypeTmp. The left join resolves each row's work
           // segment. Basement entities get a major type from their component type (5001 to 3, 818
           // to 1, others 0) and are matched to WorkSegmentInfo by that major type and name. They
           // are then matched to the detail row by segment ID and floor index; a row with no match
           // gets segment 0.
           var sql = string.Format(@"
                         INSERT INTO extend.SimEntExtInfo (
                                                            MajorType,
                                                            FloorID,
                                                            ObjID,
                                                            ComID,
                                                            Handle,
                                                            EntityID,
                                                            Comtype,
                                                            WorkSegmentIDs
                                                        )
                            SELECT 
                                   MajorType,
                                   FloorIndex,
                                   ObjID,
                                   ComID,
                                   Handle,
                                   EntityID,
                                   Comtype,
                                   replace(group_concat(distinct worksegID),',','_') WorkSegments 
                              FROM (
                                       SELECT ce.ObjId,
                                              ce.ComID,
                                              ce.Handle,
                                              ce.EntityID,
                                              ce.Comtype,
                                              ct.MajorType,
                                              eqd.CalItemID,
                                              eqd.CalItemName,
                                              fi.floorid,
                                              fi.FloorIndex,
                                              ifnull(wsi.ID,0) AS worksegID
                                         FROM EntityQuantityDetail eqd
                                              INNER JOIN
                                              ComponentEntity ce ON eqd.EntityID = ce.entityID
                                              INNER JOIN
                                              floorInfo fi ON ce.floorid = fi.FloorID and ce.SubProjectSeq=fi.SubProjectSeq
                                              inner JOIN
                                              ComponentTypeTmp ct ON ct.DefaultCalcItem = eqd.CalItemName AND 
                                                                     ct.ComType = ce.ComType
                                              left JOIN
                                              (
                                                  SELECT baseEnt.ID,
                                                         w.MajorType,
                                                         w.WorkSegmentID,
                                                         w.WorkSegmentName,
                                                         baseEnt.FloorID
                                                    FROM WorkSegmentInfo w
                                                         INNER JOIN
                                                         (
                                                             SELECT b.ID,
                                                                    b.ComName,
                                                                    b.FloorID,
                                                                    (CASE c.ComType WHEN 5001 THEN 3 WHEN 818 THEN 1 ELSE 0 END) AS MajorType
                                                               FROM model.BasementEnt_X b
                                                                    INNER JOIN
                                                                    model.Components c ON b.ComID = c.ID
                                                         )
                                                         baseEnt ON w.MajorType = baseEnt.MajorType AND 
                                                                    w.WorkSegmentName = baseEnt.ComName
                                              )
                                              wsi ON wsi.WorkSegmentID = eqd.WorkSegmentName AND 
                                                     wsi.FloorID = fi.FloorIndex
                                        WHERE eqd.SubProjectSeq = {0} AND 
                                              eqd.Flag = 2 AND 
                                              ce.ComType <> 809
                                   )
                                   tempT
                             GROUP BY tempT.MajorType,tempT.FloorIndex, tempT.ObjID;", subProjSeq);

            // Rows are grouped per major type, floor index and ObjID, giving one output row per
            // group. Its distinct segment IDs are comma-joined by group_concat and then turned
            // into an underscore list. For example, segments 4 and 7 give "4_7" or "7_4", since
            // group_concat order is not fixed, and unmatched rows give "0". The FloorID column
            // receives FloorIndex, and the other bare columns come from one row of the group.
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 补全没有内容量的构件
        /// </summary>
        /// <param name="subProjSeq"></param>
        public void CompleSimEntExtInfo(int subProjSeq)
        {

           // Adds each component entity of the subproject that has a positive ComType listed in
           // ComponentTypeTmp and an ObjID not yet in the table. Its WorkSegmentIDs is 0, stored
           // as "0" in the TEXT column. The NOT IN check keeps objects already inserted by
           // GenSimEntExtInfoWorkSegData from being added twice, so this step belongs after that
           // one. ComType 809 objects, skipped by the WorkSeg step, arrive here if their type is
           // listed.
           var sql = string.Format(
                                @"INSERT INTO extend.SimEntExtInfo (
                                     MajorType,
                                     FloorID,
                                     ObjID,
                                     ComID,
                                     Handle,
                                     EntityID,
                                     ComType,
                                     WorkSegmentIDs
                                 )
                                 SELECT ct.majortype,
                                        fi.floorindex,
                                        ce.objid,
                                        ce.ComID,
                                        ce.Handle,
                                        ce.EntityID,
                                        ce.ComType,
                                        0
                                   FROM ComponentEntity ce
                                        INNER JOIN
                                        ComponentTypeTmp ct ON ce.ComType = ct.comtype
                                        INNER JOIN
                                        FloorInfo fi ON fi.floorid = ce.floorid and fi.SubProjectSeq = ce.SubProjectSeq
                                  WHERE ce.SubProjectSeq = {0} AND 
                                        ce.comtype > 0 AND 
                                        objid NOT IN (
                                            SELECT objid
                                              FROM extend.SimEntExtInfo
                                        );
                                CREATE INDEX extend.SimEntExtInfoIndex ON SimEntExtInfo (
                                    FloorID,
                                    ObjID
                                );", subProjSeq);

            // Both statements run in one command, so the index on FloorID and ObjID is built after
            // this step's insert. The CREATE INDEX has no existence check, so this method runs
            // once per database.
            this.ExecuteNonQuery(sql);
            
        }

        /// <summary>
        /// 更新一去能统计表中工期日期的专业构件
        /// </summary>
        /// <param name="subProjSeq"></param>
        public void UpdateEntDate(int subProjSeq)
        {
          // The inner query collapses each ObjID's flag-2 quantity rows of the subproject into one
          // span from PlanInfo: earliest planned start, latest planned finish, earliest actual
          // start and latest actual finish. A detail row with no matching plan contributes NULLs,
          // which min and max ignore.
          var  sql = string.Format(
                                        @"REPLACE INTO SimEntExtInfo (
	                                                        ObjID,
                                                            ComID,
                                                            Handle,
                                                            EntityID,
	                                                        FloorID,
	                                                        MajorType,
                                                            Comtype,
	                                                        FloorIDMask,
	                                                        WorkSegmentIDs,
	                                                        Status,
                                                            AnmStatus,
                                                            AnmColor,
	                                                        StartDate,
	                                                        FinishDate,
	                                                        ActualStartDate,
	                                                        ActualFinishDate
                                                        ) SELECT
	                                                        see.objid,
                                                            see.ComID,
                                                            see.Handle,
                                                            see.EntityID,
	                                                        see.FloorID,
	                                                        see.MajorType,
                                                            see.Comtype,
	                                                        see.FloorIDMask,
	                                                        see.WorkSegmentIDs,
	                                                        GetEntStatus(ent.StartDate,ent.FinishDate,ent.ActualStartDate,  ent.ActualFinishDate,1),
                                                            GetEntStatus(ent.StartDate,ent.FinishDate,ent.ActualStartDate,  ent.ActualFinishDate,0),
	                                                        GetEntAnmColor(ent.StartDate,ent.FinishDate,ent.ActualStartDate,  ent.ActualFinishDate),
                                                            GetEntDate(ent.StartDate),
	                                                        GetEntDate(ent.FinishDate),
	                                                        GetEntDate(ent.ActualStartDate),
	                                                        GetEntDate(ent.ActualFinishDate)
                                                        FROM
	                                                        (
		                                                        SELECT
			                                                        ce.ObjID ObjID,
			                                                        min(pinfo.TaskStart) StartDate,
			                                                        max(pinfo.TaskFinish) FinishDate,
			                                                        min(pinfo.TaskActualStart) ActualStartDate,
			                                                        max(pinfo.TaskActualFinish) ActualFinishDate
		                                                        FROM
			                                                        ComponentEntity ce
		                                                        INNER JOIN EntityQuantityDetail eqd ON eqd.subProjectSeq = ce.SubProjectSeq
		                                                        AND eqd.EntityID = ce.EntityID
		                                                        LEFT JOIN PlanInfo pinfo ON eqd.PlanID = pinfo.PlanID
		                                                        WHERE
			                                                        eqd.flag = 2
		                                                        AND ce.SubProjectSeq = {0}
		                                                        GROUP BY
			                                                        ce.ObjId
	                                                        ) ent
                                                        INNER JOIN SimEntExtInfo see ON ent.ObjId = see.objid;", subProjSeq);

          // REPLACE deletes and reinserts the row with the same ObjID primary key, so every listed
          // column is rewritten. The identity columns are copied from the existing row, Status
          // comes from GetEntStatus mode 1 and AnmStatus from mode 0, and the dates pass through
          // GetEntDate. The inner join limits this to objects already in the table, so objects
          // without flag-2 detail rows keep NULL statuses and dates.
          this.ExecuteNonQuery(sql);

        }

        /// <summary>
        /// 获取施工智能ExtData库中的整体日期范围
        /// </summary>
        /// <returns></returns>
        public Tuple<DateTime,DateTime> GetDateRange()
        {
            // Pools the planned and actual columns. Each branch of the union yields one row with
            // its own min and max, and the outer query takes the earlier start and the later
            // finish. For example, a planned span of days 5 to 40 and an actual span of days 3 to
            // 38 give days 3 to 40. NULL dates, including those cleared by GetEntDate, are
            // ignored.
            var sql = @"select  min(StartDate)StartDate ,max(FinishDate) FinishDate from 
                           (select min(StartDate) StartDate,max(FinishDate) FinishDate from SimEntExtInfo
                            union all
                           select min(ActualStartDate) StartDate,max(ActualFinishDate) FinishDate from SimEntExtInfo) date";

            var dataset = this.ExecuteDataSet(sql);
            Tuple<DateTime, DateTime> dateRange = null;
            if (dataset != null && dataset.Tables.Count> 0 && dataset.Tables[0].Rows.Count > 0)
            {
                // An aggregate over an empty table or all-NULL columns still returns one row of
                // NULLs. Each NULL is replaced by the fixed fallback date on its own, so a pair
                // can mix a real start with a fallback finish.
                var startdate = dataset.Tables[0].Rows[0]["StartDate"] == System.DBNull.Value ? DateTime.Parse("1970-01-01") : Convert.ToDateTime(dataset.Tables[0].Rows[0]["StartDate"]);
                var finishdate = dataset.Tables[0].Rows[0]["FinishDate"] == System.DBNull.Value ? DateTime.Parse("1970-01-01") : Convert.ToDateTime(dataset.Tables[0].Rows[0]["FinishDate"]);
                dateRange = new Tuple<DateTime, DateTime>(startdate, finishdate);
            }
            else
            {
                // Reached only if ExecuteDataSet gives no table or no row; callers still get a
                // non-null pair of fallback dates.
                dateRange = new Tuple<DateTime, DateTime>(DateTime.Parse("1970-01-01"), DateTime.Parse("1970-01-01"));
            }
            return dateRange;

        }

        /// <summary>
        /// 获取施工智能ExtData库中的整体日期范围
        /// </summary>
        /// <returns></returns>
        public Tuple<DateTime, DateTime> GetDateRange(int type)
        {

            var sql = "";
            // Type 1 reads the planned columns and type 2 the actual ones. Both alias them as
            // StartDate and FinishDate, so the parsing below works for either.
            switch (type)
            {
                case 1:
                    sql = @"select min(StartDate) StartDate,max(FinishDate) FinishDate from SimEntExtInfo ";
                    break;
                case 2:
                    sql = @"select min(ActualStartDate) StartDate,max(ActualFinishDate) FinishDate from SimEntExtInfo ";
                    break;
            }
            
            var dataset = this.ExecuteDataSet(sql);
            Tuple<DateTime, DateTime> dateRange = null;
            // Same NULL handling as the parameterless overload: the start and the finish each fall
            // back to the fixed date independently.
            if (dataset != null && dataset.Tables.Count > 0 && dataset.Tables[0].Rows.Count > 0)
            {
                var startdate = dataset.Tables[0].Rows[0]["StartDate"] == System.DBNull.Value ? DateTime.Parse("1970-01-01") : Convert.ToDateTime(dataset.Tables[0].Rows[0]["StartDate"]);
                var finishdate = dataset.Tables[0].Rows[0]["FinishDate"] == System.DBNull.Value ? DateTime.Parse("1970-01-01") : Convert.ToDateTime(dataset.Tables[0].Rows[0]["FinishDate"]);
                dateRange = new Tuple<DateTime, DateTime>(startdate, finishdate);
            }
            else
            {
                dateRange = new Tuple<DateTime, DateTime>(DateTime.Parse("1970-01-01"), DateTime.Parse("1970-01-01"));
            }
            return dateRange;

        }

        /// <summary>
        /// Returns the SimEntExtInfo rows, joined to their ComTypes row, whose floor, status,
        /// component type and work segments all fall within the given lists. A row passes the
        /// segment test if any one of its IDs is listed. An empty comtypes or worksegmentIDs list
        /// yields no rows, and the method returns null only when ExecuteDataSet gives no table.
        /// </summary>
        public DataTable GetEntities(IEnumerable<int> status, IEnumerable<int> comtypes,IEnumerable<int> floorids, IEnumerable<int> worksegmentIDs)
        {
            // Both helpers recreate their temp tables, so this method can be called more than
            // once per connection.
            CreateWorkSegmentIDTbl(worksegmentIDs);
            CreateComTypesTbl(comtypes);

            // Floor IDs and statuses are inlined, so an empty list produces "in ()". The match
            // compares whole IDs within the "_"-joined IDs.
            var sql = string.Format("select * from SimEntExtInfo see inner join  ComTypes ct on  ct.ComTypeID=see.comType where see.FloorID in ({0}) and see.Status in ({1}) and exists (select 1 from WorkSegIDs where instr('_'||see.WorkSegmentIDs||'_', '_'||WorkSegIDs.WorkSegID||'_') > 0)", string.Join(",", floorids), string.Join(",", status));

            // Example of the segment test: WorkSegmentIDs "4_17" becomes "_4_17_", which contains
            // "_17_" for ID 17 but not "_7_" for ID 7. A row stored as "0" matches only when 0 is
            // in the list.
            var dataset = this.ExecuteDataSet(sql);

            if (dataset != null && dataset.Tables.Count > 0)
            {
                return dataset.Tables[0];
            }
            else
            {
                return null;
            }
            

        }

        /// <summary>
        /// Drops and rebuilds temp.WorkSegIDs with one row per ID, each inserted by its own
        /// statement. Duplicate IDs give duplicate rows, which the EXISTS test in GetEntities
        /// ignores.
        /// </summary>
        public void CreateWorkSegmentIDTbl(IEnumerable<int> worksegmentIDs)
        {

            this.ExecuteNonQuery("drop table if exists temp.WorkSegIDs");
            var dropsql = "create temp  table WorkSegIDs(WorkSegID int)";
            this.ExecuteNonQuery(dropsql);

            foreach (var ws in worksegmentIDs)
            {
                var insertsql = string.Format("insert into WorkSegIDs (WorkSegID) select {0}", ws);
                this.ExecuteNonQuery(insertsql);
            }
        }

        /// <summary>
        /// Looks up the object by ComID and Handle together; the conversion of the result and the
        /// no-match case are left to ExecuteIntScalar.
        /// </summary>
        public int GetObjIDByHandle(int ComId,string Handle)
        {
           var sql= "select objid from SimEntExtInfo where comid=@comid and Handle=@Handle";
            DbParameter[] dbgps = {
                                                     _dbHelper.GetParam2("@comid",ComId),
                                                       _dbHelper.GetParam2("@Handle",Handle)
                                                 };
            return this.ExecuteIntScalar(sql,dbgps);

        }

        /// <summary>
        /// Rebuilds temp.ComTypes the same way as the segment table. Here duplicates matter:
        /// GetEntities inner-joins this table, so a ComType listed twice returns each matching row
        /// twice.
        /// </summary>
        public void CreateComTypesTbl(IEnumerable<int> comTypes)
        {

            this.ExecuteNonQuery("drop table if exists temp.ComTypes");
            var dropsql = "create temp  table ComTypes(ComTypeID int)";
            this.ExecuteNonQuery(dropsql);

            foreach (var ws in comTypes)
            {
                var insertsql = string.Format("insert into ComTypes (ComTypeID) values( {0})", ws);
                DbParameter[] gp = {
                                       _dbHelper.GetParam2("@comtype",ws)
                                   };
                this.ExecuteNonQuery(insertsql,gp);
            }
        }

        /// <summary>
        /// 获取构件安装状态的SQLite函数
        /// </summary>
        [SQLiteFunction(Name = "GetEntStatus", Arguments = 5, FuncType = FunctionType.Scalar)]
        public class GetEntStatus : SQLiteFunction
        {
            /// <summary>
            /// The arguments are planned start, planned finish, actual start, actual finish and a
            /// mode. Each date that is null, DBNull or empty stays DateTime.MinValue, which the
            /// comparisons below treat as not set and which is earlier than any real date.
            /// </summary>
            public override object Invoke(object[] args)
            {
                DateTime startDate = DateTime.MinValue, finishDate = DateTime.MinValue, actstartDate = DateTime.MinValue, actfinishDate = DateTime.MinValue;
                // UpdateEntDate passes mode 1 for the Status column and mode 0 for AnmStatus. Any
                // other mode falls through both branches and returns 0.
                var status = Convert.ToInt32(args[4]);
                int taskstatus = 0;
                if (args[0] != null && !(args[0] is DBNull) && !string.IsNullOrEmpty(args[0].ToString()))
                {
                    startDate = Convert.ToDateTime(args[0]);
                }

                if (args[1] != null && !(args[1] is DBNull) && !string.IsNullOrEmpty(args[1].ToString()))
                {
                    finishDate = Convert.ToDateTime(args[1]);
                }

                if (args[2] != null && !(args[2] is DBNull) && !string.IsNullOrEmpty(args[2].ToString()))
                {
                    actstartDate = Convert.ToDateTime(args[2]);
                }

                if (args[3] != null && !(args[3] is DBNull) && !string.IsNullOrEmpty(args[3].ToString()))
                {
                    actfinishDate = Convert.ToDateTime(args[3]);
                }

                // Mode 0 grades progress against the plan. A missing actual start gives 6. With no
                // actual finish, an actual start later than planned gives 5 and an earlier or
                // equal one gives 4.
                if (status == 0)
                {
                    if (actstartDate == DateTime.MinValue)
                    {
                        taskstatus = 6;
                    }
                    else if (actfinishDate == DateTime.MinValue && actstartDate > startDate)
                    {
                        // A missing planned start is MinValue, so any recorded actual start
                        // compares as later and gives 5.
                        taskstatus = 5;
                    }
                    else if (actfinishDate == DateTime.MinValue && actstartDate <= startDate)
                    {
                        taskstatus = 4;
                    }
                    else if (actfinishDate < startDate)
                    {
                        // Reached only when both actual dates are set. An actual finish before the
                        // planned start gives 3, one after the planned finish gives 2, and
                        // anything else gives 1. For example, planned days 10 to 20 with an actual
                        // finish on day 20 give 1, and on day 21 give 2.
                        taskstatus = 3;
                    }
                    else if (actfinishDate > finishDate)
                    {
                        taskstatus = 2;
                    }
                    else if (actfinishDate <= finishDate)
                    {
                        taskstatus = 1;
                    }
                }
                else if (status == 1)
                {
                    // Mode 1 compares against the local clock at the time of the call, so the
                    // stored Status reflects when UpdateEntDate ran. An actual finish that is
                    // missing or still in the future counts as not done: a planned finish still
                    // ahead gives 1, and one already passed gives 2.
                    if (finishDate > DateTime.Now && (actfinishDate == DateTime.MinValue || actfinishDate > DateTime.Now))
                    {
                        taskstatus = 1;
                    }
                    else if (finishDate <= DateTime.Now && (actfinishDate == DateTime.MinValue || actfinishDate > DateTime.Now))
                    {
                        taskstatus = 2;
                    }
                    else if (finishDate <= DateTime.Now && (actfinishDate != DateTime.MinValue || actfinishDate <= DateTime.Now))
                    {
                        // By this point the actual finish is set and not after now. This branch
                        // therefore catches every finished task whose planned finish has passed
                        // (3), and the next branch every finished task whose planned finish is
                        // still ahead (4), so mode 1 always yields 1 to 4.
                        taskstatus = 3;
                    }
                    else if (finishDate > DateTime.Now && (actfinishDate != DateTime.MinValue || actfinishDate <= DateTime.Now))
                    {
                        taskstatus = 4;
                    }
                }
                return taskstatus;
            }
        } 

        /// <summary>
        /// 根据计划时间和实际时间获取构件颜色
        /// </summary>
        [SQLiteFunction(Name = "GetEntAnmColor", Arguments = 4, FuncType = FunctionType.Scalar)]
        public class GetEntAnmColor : SQLiteFunction
        {
            /// <summary>
            /// Takes the same four dates as GetEntStatus and flags lateness. If the actual start is
            /// after the planned start, or the actual finish after the planned finish, it returns
            /// the fixed string "255_204_0"; otherwise it returns an empty string.
            /// </summary>
            public override object Invoke(object[] args)
            {
                DateTime startDate = DateTime.MinValue, finishDate = DateTime.MinValue, actstartDate = DateTime.MinValue, actfinishDate = DateTime.MinValue;
                if (args[0] != null && !(args[0] is DBNull) && !string.IsNullOrEmpty(args[0].ToString()))
                {
                    startDate = Convert.ToDateTime(args[0]);
                }

                if (args[1] != null && !(args[1] is DBNull) && !string.IsNullOrEmpty(args[1].ToString()))
                {
                    finishDate = Convert.ToDateTime(args[1]);
                }

                if (args[2] != null && !(args[2] is DBNull) && !string.IsNullOrEmpty(args[2].ToString()))
                {
                    actstartDate = Convert.ToDateTime(args[2]);
                }

                if (args[3] != null && !(args[3] is DBNull) && !string.IsNullOrEmpty(args[3].ToString()))
                {
                    actfinishDate = Convert.ToDateTime(args[3]);
                }

                // A missing actual date is MinValue and never counts as late. A missing planned
                // date is MinValue too, so any recorded actual date set against it counts as late;
                // for example, an unset planned start with a set actual start returns the flag.
                if (actstartDate > startDate || actfinishDate > finishDate)
                {
                    return "255_204_0";
                }
                return "";
            }
        }

        /// <summary>
        /// 该函数用于处理库中sqllite默认的时间格式与c#时间格式不等问题
        /// </summary>
        [SQLiteFunction(Name = "GetEntDate", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class GetEntDate : SQLiteFunction
        {

            /// <summary>
            /// Returns the argument's original text rather than a reformatted DateTime, so stored
            /// dates keep their source format; the parse only decides whether the value is kept.
            /// </summary>
            public override object Invoke(object[] args)
            {
                DateTime dateTime = DateTime.MinValue;
                if (args[0] != null && !(args[0] is DBNull) && !string.IsNullOrEmpty(args[0].ToString()))
                {
                    try
                    {
                        dateTime = Convert.ToDateTime(args[0]);
                        // Dates on or before the fixed cutoff parsed here become NULL, which keeps
                        // them out of the min and max in GetDateRange.
                        if (dateTime <= DateTime.Parse("1970-01-01"))
                        {
                            return DBNull.Value;
                        }
                    }
                    catch (Exception)
                    {
                        // A value that Convert.ToDateTime cannot parse becomes NULL instead of
                        // raising an error inside the SQL statement.
                        return DBNull.Value;
                    }

                    return args[0].ToString();

                }
                else
                    return DBNull.Value;
            }
        }

        /// <summary>
        /// 处理传入的含有通配符的like格式的字符串匹配
        /// </summary>
        [SQLiteFunction(Name = "ChackCharsContain", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class ChackCharsContain : SQLiteFunction
        {

            /// <summary>
            /// Returns true only when both arguments are non-empty and the first, which must be a
            /// string, contains the second. A null or non-string first argument, or a null or empty
            /// second argument, gives false.
            /// </summary>
            public override object Invoke(object[] args)
            {
                if (args[1] == null)
                {
                    return false;
                }
                var str0 = args[0] as string;
                var cmpstr = args[1].ToString();
                if (string.IsNullOrEmpty(str0))
                {
                    return false;
                }
                else if (string.IsNullOrEmpty(cmpstr))
                {
                    return false;
                }
                // string.Contains is an ordinal, case-sensitive substring test, so % and _ in the
                // second argument are matched literally, not as LIKE wildcards.
                return str0.Contains(cmpstr);
            }
        }
    }


}
